/*
 * Plays reward pop-ups on a persistent overlay. CurrencyAnimation scales in a background and a
 * coin with its amount text, then flies the coin along a curved path to a target button and
 * shrinks it on the way. Once the sequence ends it bounces the target, calls the caller's callback
 * and resets the view. ItemAnimationFrom grows an item sprite in place and ItemAnimationTo then
 * moves and resizes it onto an Image. All of these build a DOTween sequence into rewardSequence,
 * and ResetCurrent puts MainObject back at the position and size captured in Awake, so Awake must
 * run before any animation or reset.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity adds a CurrencySymbol to the GameObject when this component is added; CSymbol is still
/// assigned on its own and is the one the animations configure.
/// </summary>
[RequireComponent(typeof(CurrencySymbol))]
public class RewardAnimator : MonoBehaviour
{
    public RectTransform Background;
    /// <summary>
    /// Looked up in Awake as a direct child named "Container"; Show and Hide only toggle this
    /// child, so the component itself stays active.
    /// </summary>
    private RectTransform Container;
    public RectTransform MainObject;
    public RectTransform RotateObject;
    public CurrencySymbol CSymbol;
    public RectTransform TextObjectContainer;
    private Image TextObjectContainerImage;
    public TMPro.TextMeshProUGUI TextObject;

	/// <summary>
	/// The shape of the curve DOPath draws through the three waypoints built in CurrencyAnimation:
	/// start, peak and target.
	/// </summary>
	public PathType pathType = PathType.CatmullRom;
    public Ease backgroundEaseIn = Ease.OutQuad;
    public Ease backgroundEaseOut = Ease.OutQuad;
    public Ease mainObjectScalingEaseIn = Ease.OutQuad;
    public Ease textObjectContainerScaleEaseIn = Ease.OutQuad;
    public Ease textObjectContainerImageColorEaseIn = Ease.OutQuad;
    public Ease textObjectColorEaseIn = Ease.OutQuad;
    public Ease pathingEase = Ease.OutQuad;
    public Ease rotateObjectEaseIn = Ease.OutQuad;
    public Ease mainObjectScalingEaseOut = Ease.OutQuad;
    public Ease textObjectColorEaseOut = Ease.OutQuad;
    public Ease textObjectContainerImageColorEaseOut = Ease.OutQuad;
    public Ease textObjectContainerScaleEaseOut = Ease.OutQuad;
    /// <summary>
    /// Eases for the target's short bounce: shrink by 0.1 over 0.1s, then grow back by 0.1 over
    /// 0.5s.
    /// </summary>
    public Ease targetEaseIn = Ease.InQuad;
    public Ease targetEaseOut = Ease.OutQuad;

    public float scaleMainObjectDuration = .2f;
    public float scaleBGDuration = .2f;

    public int rotationTweenDegrees = 720;
    public float rotationTweenDuration = 4f;

    /// <summary>
    /// Time within the sequence at which the path tween, the main object's shrink and the text
    /// fade-out are inserted, counted from the sequence start.
    /// </summary>
    public float startPathTweenAfter = .4f;
    public float pathTweenDelay = .4f;
    public float pathTweenDuration = 4f;

    /// <summary>
    /// ResetCurrent leaves the text container at 1 + this, for example 1.1; the intro tweens it
    /// down to 1 and the outro back up to 1.1.
    /// </summary>
    public float textTweenScaleBy = .1f;

    Color SynevoColor = Color.black;
    /// <summary>
    /// Text colour for the non-Synevo currency; the Synevo amount is drawn in black.
    /// </summary>
    Color ChipsColor = ColorX.FromHex("#FFCD00FF");

    /// <summary>
    /// Rebuilt on each CurrencyAnimation call from the stored start position, the computed peak and
    /// the target's world position.
    /// </summary>
    Vector3[] waypoints;
    /// <summary>
    /// World position and size of MainObject at Awake. DOPath, DOMove and DOSizeDelta change them,
    /// and ResetCurrent restores them from here.
    /// </summary>
    Vector2 _mainObjectStartingPos;
    Vector2 _mainObjectSizeDelta;
    long _value;
    private Canvas _canvas;

    /// <summary>
    /// Static hook invoked after a currency animation outside the game and lobby scenes, and by
    /// StartOver; nothing happens while it is null.
    /// </summary>
    private static Action StartOverTowards;
    /// <summary>
    /// The sequence most recently built. StopAnimations kills it, and CurrencyAnimation compares
    /// against it to learn whether a newer animation has replaced its own.
    /// </summary>
    Sequence rewardSequence;

	public float mainObjectScaleDelay;
	public float backgroundScaleDelay;
	public float rotationTweenDelay;
	public float backgroundScaleBackDelay;
	public float mainObjectScaleBackDelay;

    public long Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
            // Plain concatenation, so 1000 shows as "1000" with no separators.
            TextObject.text = string.Empty + _value;
        }
    }

    public Canvas Canvas
    {
        get
        {
            // Cached on first read from a Canvas on this same GameObject; Awake depends on one
            // being there.
            if (_canvas == null)
            {
                _canvas = GetComponent<Canvas>();
            }
            return _canvas;
        }
        set
        {
            _canvas = value;
        }
    }

    void Awake()
    {
        // Keeps the animator alive across scene loads, so one instance can serve every scene.
        DontDestroyOnLoad(this);
        Container = transform.Find("Container") as RectTransform;
        Canvas.sortingOrder = 9;
        TextObjectContainerImage = TextObjectContainer.GetComponent<Image>();

        // Captured before any tween moves the object; every reset returns to these values.
        _mainObjectStartingPos = MainObject.position;
        _mainObjectSizeDelta = MainObject.sizeDelta;
    }

	void Start ()
	{
        //resets main object
        rewardSequence = DOTween.Sequence();
        // Hides the container and zeroes the scales, so the first animation starts from an
        // invisible, collapsed state.
        ResetCurrent();
        CSymbol.RequireBig = true;
	}

    public void Hide()
    {
        Container.gameObject.SetActive(false);
    }

    public void CurrencyAnimation(RectTransform target, bool isSynevo, long value, Action OnComplete = null)
    {
        // Raises the frame rate before the tweens start.
        Overlord.Instance.FrameRateManager.SetFrameRateToMax();

        CSymbol.IsSynevo = isSynevo;
        // Colour must be set before the sequence is built: the fade tweens below copy its RGB when
        // they are created.
        TextObject.color = isSynevo ? SynevoColor : ChipsColor;

        Value = value;
        Show();

        Log("MainObject Pos: " + MainObject.position);
        Log("target Pos: " + target.position);

        // Mirrors the target horizontally about the main object and puts the peak midway in
        // height. Example: main (100, 200), target (300, 600) gives x = 100 + (100 - 300) = -100
        // and y = 600 + (200 - 600) / 2 = 400, so the coin first swings away from the target.
        var x = MainObject.position.x + (MainObject.position.x - target.position.x);
        var y = target.position.y + (MainObject.position.y - target.position.y) / 2f;

        var peakPos = new Vector2(x, y);

        Log("peak Pos: " + peakPos);

        //set waypoints
        waypoints = new Vector3[]
        {
            _mainObjectStartingPos,
            peakPos,
            target.position
        };

        //reset
        Sequence sequence = rewardSequence = DOTween.Sequence();

        //scale up background image
        //scale up main object image
        rewardSequence
            .Append(Background.DOScale(Vector3.one, scaleBGDuration).SetDelay(backgroundScaleDelay).SetEase(backgroundEaseIn))
            .Append(MainObject.DOScale(Vector3.one, scaleMainObjectDuration).SetDelay(mainObjectScaleDelay).SetEase(mainObjectScalingEaseIn))
            .Join(TextObjectContainer.DOScale(Vector3.one, scaleMainObjectDuration).SetEase(textObjectContainerScaleEaseIn).OnComplete(() =>
               {
                    // Plays when the text container's scale-in ends, which marks the start of the
                    // bonus.
                    LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.BonusStartSoundKey);
               }))
            .Join(TextObjectContainerImage.DOColor(new Color(TextObjectContainerImage.color.r, TextObjectContainerImage.color.g, TextObjectContainerImage.color.b, 1f), scaleMainObjectDuration).SetEase(textObjectContainerImageColorEaseIn))
            .Join(TextObject.DOColor(new Color(TextObject.color.r, TextObject.color.g, TextObject.color.b, 1f), scaleMainObjectDuration).SetEase(textObjectColorEaseIn))
            .Join(RotateObject.DORotate(Vector3.forward * (float)rotationTweenDegrees, rotationTweenDuration, RotateMode.FastBeyond360).SetDelay(rotationTweenDelay).SetEase(rotateObjectEaseIn))
            .Insert(startPathTweenAfter, MainObject.DOPath(waypoints, pathTweenDuration, pathType: pathType).SetDelay(pathTweenDelay).SetEase(pathingEase))
            .Join(Background.DOScale(Vector3.zero, scaleBGDuration).SetDelay(backgroundScaleBackDelay).SetEase(backgroundEaseOut))
            .Insert(startPathTweenAfter, MainObject.DOScale(Vector3.zero, pathTweenDuration).SetDelay(mainObjectScaleBackDelay).SetEase(mainObjectScalingEaseOut))
            .Join(TextObject.DOColor(new Color(TextObject.color.r, TextObject.color.g, TextObject.color.b, 0f), scaleMainObjectDuration).SetEase(textObjectColorEaseOut))
            .Join(TextObjectContainerImage.DOColor(new Color(TextObjectContainerImage.color.r, TextObjectContainerImage.color.g, TextObjectContainerImage.color.b, 0f), scaleMainObjectDuration).SetEase(textObjectContainerImageColorEaseOut))
            .Join(TextObjectContainer.DOScale(Vector3.one + Vector3.one * textTweenScaleBy, scaleMainObjectDuration).SetEase(textObjectContainerScaleEaseOut))
            .InsertCallback(pathTweenDuration + startPathTweenAfter, new TweenCallback(() =>
             {
                 // Logs only, at the moment the path's nominal duration has elapsed.
                 Log("Insert callback");
             }))
            .AppendCallback(() =>
            {
                Log("Sequence Done!");
                // Runs once every tween in the sequence is done. The target bounce is a separate
                // tween, so it still runs after the sequence is killed below, and the caller's
                // callback only fires when the shrink step completes.
                target.DOBlendableScaleBy(-Vector3.one * 0.1f, .1f).SetEase(targetEaseIn).OnComplete(() => 
                {
                    LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.BonusEndSoundKey);
                    target.DOBlendableScaleBy(Vector3.one * 0.1f, .5f).SetEase(targetEaseOut);

                    if (OnComplete != null)
                    {
                        OnComplete();
                    }
                    // Resetting after OnComplete means the callback still sees the final animated
                    // state. A newer animation started meanwhile keeps the view and resets it itself.
                    if (rewardSequence == sequence) ResetCurrent();

                    // Outside the game and lobby scenes, a finished reward can chain into whatever
                    // StartOverTowards starts.
                    if (!Overlord.IsGameScene() && !Overlord.IsLobbyScene() && StartOverTowards != null) StartOverTowards();
                });
                // Kill(false) stops the sequence without jumping to its end, so its own final
                // state is not reapplied over the reset that follows. Its own sequence, not the
                // field, which a newer animation may hold.
                sequence.Kill(false);
            });
    }

	public void ItemAnimationFrom(int itemID, Action OnComplete = null)
	{
        Sprite itemSprite;
        // The sprite key is the item prefix plus the id; if no asset matches, the container keeps
        // the sprite it already had.
        if (Overlord.AssetDictionary.TryGetValue(DataValues.ITEM_KEY + itemID, out itemSprite))
        {
            CSymbol.Contaier.sprite = itemSprite;
        }
        Show();

        // Does not reset or hide at the end: MainObject stays shown at full scale so
        // ItemAnimationTo can carry it from there.
        rewardSequence = DOTween.Sequence();
        rewardSequence
            .AppendCallback(() =>
            {
                LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.BuyItemStartSoundKey);
            })
            .Append(MainObject.DOScale(Vector3.one, 0.5f).SetEase(Ease.InOutBack))
            .AppendCallback(()=>
					{
						Log("ItemAnimationFrom complete! item: " + itemID);
						if (OnComplete != null)
						{
							OnComplete();
						}
					});
    }

	public void ItemAnimationTo(Image imageObject, Action OnComplete = null)
    {
        rewardSequence = DOTween.Sequence();
        // Waits 1s, then moves for 0.5s while resizing for 1s. The callback is appended after the
        // longer of the two, so it fires at 2s.
        rewardSequence
            .AppendInterval(1f)
            .Append(MainObject.DOMove(imageObject.transform.position, 0.5f).SetEase(Ease.InOutSine))
            .Join(MainObject.DOSizeDelta(imageObject.rectTransform.sizeDelta, 1f).SetEase(Ease.InOutBack))
            .AppendCallback(() =>
                {
                    LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.BuyItemEndSoundKey);

                    Log("ItemAnimationTo complete!");
                    // The pop-up is hidden and the caller notified before the destination image is
                    // shown, and the reset comes last.
                    Hide();
                    if (OnComplete != null)
                    {
                        OnComplete();
                    }
                    Util.ShowObject(imageObject.gameObject);
                    ResetCurrent();
                });
    }

    private void Log(object message)
    {
        // Prefixes every message so this component's output can be told apart in the shared log.
        Util.Log("Reward Currency Splash: " + message);
    }

    IEnumerator StartOver()
    {
        yield return new WaitForSeconds(1f);
        if (StartOverTowards != null)
        {
            StartOverTowards();
        }
    }

    public void ResetCurrent()
    {
        // Text and its container go to alpha 0 and the container to 1 + textTweenScaleBy;
        // MainObject returns to its stored position and size at scale zero; the background
        // collapses; then the container is hidden.
        TextObjectContainer.localScale = Vector3.one + Vector3.one * textTweenScaleBy;
        TextObject.color = new Color(TextObjectContainerImage.color.r, TextObjectContainerImage.color.g, TextObjectContainerImage.color.b, 0f);
        TextObjectContainerImage.color = new Color(TextObjectContainerImage.color.r, TextObjectContainerImage.color.g, TextObjectContainerImage.color.b, 0f);

        MainObject.position = _mainObjectStartingPos;
        MainObject.sizeDelta = _mainObjectSizeDelta;
        MainObject.localScale = Vector3.zero;

        Background.localScale = Vector2.zero;

        Hide();
    }

    public void Show()
	{
		Container.gameObject.SetActive(true);
	}

    /// <summary>
    /// Starts the animation towards desired currency button.
    /// </summary>
    /// <param name="btnType">Button ButtonCallback to search for when instantiating within scene.</param>
    public static void StartAnimationTowards(ButtonScript.ButtonCallbacks btnType)
    {
        // Takes the first ButtonScript of the requested type in the array FindObjectsOfType
        // returns; the coin flies to that button's RectTransform.
        var buttonCollection = FindObjectsOfType<ButtonScript>();

        RectTransform targetRect = null;

        for (int i = 0; i < buttonCollection.Length; i++)
        {
            if (buttonCollection[i].ButtonType == btnType)
            {
                targetRect = buttonCollection[i].GetComponent<RectTransform>();
                break;
            }
        }

        // If no button of that type is in the scene, no animation is started.
        if (targetRect != null)
        {
            
                switch (btnType)
                {
                    // The CREDIT_SYNEVO button gets the Synevo currency; every other type passes
                    // isSynevo false. The amount is always 1000.
                    case ButtonScript.ButtonCallbacks.CREDIT_SYNEVO:
                        FindObjectOfType<RewardAnimator>().CurrencyAnimation(targetRect, true, 1000);
                        break;
                    default:
                    	FindObjectOfType<RewardAnimator>().CurrencyAnimation(targetRect, false, 1000);
                        break;
                }

        }
    }

    public void StopAnimations()
    {
        Log("Stop Animations...");
        // Kill(false) leaves the tweened values where they stopped, so the reset that follows sets
        // the resting state. A target bounce that has already begun is a separate tween and is not
        // stopped here.
        rewardSequence.Kill(false);

        ResetCurrent();
    }

}
