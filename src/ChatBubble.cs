/*
 * Shows a chat message as a bubble that fades and scales in, stays for a set time, then fades out
 * and hides itself. UpdateMessage only starts the work when the bubble is not already visible. The
 * UpdateText coroutine sizes the text box from the message length, sets the text, and waits a
 * frame before it shows the bubble. A DOTween sequence stored in _sequence times the fade-out and
 * the Hide call. Show and Hide keep _visible in step with the object's shown state. A click on the
 * bubble hands off to the game GUI's chat button action.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using RektTransform;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ChatBubble : MonoBehaviour, IPointerClickHandler
{
    public Image BackgroundImage;
    public TextMeshProUGUI MessageDisplay;
    /// <summary>
    /// Filled on first read of MessageDisplayContentSizeFitter from the component on
    /// MessageDisplay's object.
    /// </summary>
    ContentSizeFitter _contentSizeFitter;

    string _message;
    public string Message
    {
        get
        {
            return _message;
        }
        set
        {
            _message = value;
            // Shown literally, as in the chat window: each "<" is wrapped in noparse.
            MessageDisplay.text = _message.Replace("<", "<noparse><</noparse>");
        }
    }

    /// <summary>
    /// Use for MessageDisplay
    /// </summary>
    public ContentSizeFitter MessageDisplayContentSizeFitter
    {
        get { if (_contentSizeFitter == null) { _contentSizeFitter = MessageDisplay.GetComponent<ContentSizeFitter>(); } return _contentSizeFitter; }
        set { _contentSizeFitter = value; }
    }

    /// <summary>
    /// True from Show until the fade-out starts, and UpdateMessage ignores new text while it is
    /// true.
    /// </summary>
    bool _visible;

    /// <summary>
    /// The one pending fade-out timeline, which is replaced on each new message.
    /// </summary>
    Sequence _sequence;

    private void Awake()
    {
        // A duration of 0 makes both graphics transparent at once, so the first fade-in starts
        // from zero alpha.
        Util.FadeColor(BackgroundImage, 0, 0);
        Util.FadeColor(MessageDisplay, 0, 0);
        Hide();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Editor context-menu preview; both sample texts are 16 characters or longer, so both take the
    /// fixed-width branch of UpdateText.
    /// </summary>
    [ContextMenu("UpdateText1")]
    public void UpdateText_1()
    {
        UpdateMessage("Bacon ipsum dolor amet spare ribs tea tea tea tea tea tea tea tea tea tea tea t tea tea tea tea tea tea");
    }

    [ContextMenu("UpdateText2")]
    public void UpdateText_2()
    {
        UpdateMessage("Bacon ipsum dolor amet spare ribs !");
    }

    public void UpdateMessage(string rawMessage)
    {
        // The `this` test is Unity's destroyed-object check, so a destroyed bubble does nothing.
        if (this && !_visible)
        {
            // The coroutine is hosted by Overlord.Instance rather than this component, so it does
            // not depend on the bubble's own active state.
            Overlord.Instance.StartCoroutine(UpdateText(rawMessage));
        }
    }

    public IEnumerator UpdateText(string rawMessage)
    {
        // Starts the background at zero scale so the DOScale below pops it in over 0.1 seconds.
        BackgroundImage.transform.localScale = Vector3.zero;

        Log("UpdateText: " + rawMessage);

        // From 16 characters the width is fixed at 215 and the text wraps, so a 35-character
        // message gets width 215; shorter text sizes to its preferred width.
        if (rawMessage.Length >= 16)
        {
            MessageDisplayContentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            MessageDisplay.rectTransform.SetWidth(215);
        }
        else
        {
            MessageDisplayContentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        }

        // At or above the configured maximum length, the height is fixed at 140 instead of growing
        // with the text.
        if (rawMessage.Length >= DataValues.CHAT_RAW_MESSAGE_MAX_LENGTH)
        {
            MessageDisplayContentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            MessageDisplay.rectTransform.SetHeight(140);
        }
        else
        {
            MessageDisplayContentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        }

        Message = rawMessage;
        // Waits one frame before showing, so the new text and fitter settings are in place when
        // the bubble appears.
        yield return null;

        Show();

        Util.FadeColor(BackgroundImage, 1, 0.5f);
        Util.FadeColor(MessageDisplay, 1, 0.5f);

        BackgroundImage.transform.DOScale(Vector3.one, 0.1f);

        // The last bubble's sequence would hide this one when its fade out ends.
        _sequence.Kill();
        _sequence = DOTween.Sequence();
        // Waits the display time, fades both graphics out over 0.5 seconds, then hides after the
        // same 0.5 seconds.
        _sequence
            .AppendInterval(DataValues.CHAT_BUBBLE_DISPLAY_TIME)
            .AppendCallback(() =>
            {
                Util.FadeColor(BackgroundImage, 0, 0.5f);
                Util.FadeColor(MessageDisplay, 0, 0.5f);

                // Cleared when the fade starts, not at Hide, so a new message is accepted during
                // the fade-out.
                _visible = false;
            })
            .AppendInterval(0.5f)
            .AppendCallback(Hide);
    }

    public void Show()
    {
        if (!this) {
            return;
        }
        
        Util.ShowObject(gameObject);
        _visible = true;
    }

    public void Hide()
    {
        if (!this)
        {
            return;
        }
        Util.HideObject(gameObject);
        _visible = false;
    }

    void Log(object _obj)
    {
        Util.Log("Chat Bubble: " + _obj);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        GameGUI.Instance.ChatButtonAction();
    }
}
