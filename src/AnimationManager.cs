/*
 * Keeps pools of hidden, non-clickable pieces and item images under one shared UI container, and
 * moves them between screen positions as throwaway copies for discard, swap and image-flight
 * animations. Awake creates the lists and Start fills each pool with three objects. Each animation
 * takes an object from the available list into the used list, sets its code, scale or sprite, runs
 * the caller's Init and hands it to Util.AnimatePiece or Util.AnimateImage. Their start callback
 * shows the copy; their completion callback runs the caller's action, hides the copy and puts it
 * back in the available list. A separate list collects StackedPieces so they can be destroyed
 * together later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AnimationManager : MonoBehaviour
{
    //current available animating pieces and their cache
    private List<PieceScript> AvailableAnimatingPieces;
    /// <summary>
    /// Pieces currently lent out to an animation; GetAvailableAnimatingPiece adds to it and
    /// RecyclePiece takes them out again.
    /// </summary>
    private List<PieceScript> UsedAnimatingPieces;

    //current available animating images and their cache
    private List<Image> AvailableAnimatingImages;
    /// <summary>
    /// Images taken from the available list are recorded here until RecycleImage moves them back.
    /// </summary>
    private List<Image> UsedAnimatingImages;

    /// <summary>
    /// Parent for every created piece and image, resolved lazily through Container.
    /// </summary>
    private RectTransform _container;

    /// <summary>
    /// Stays null until the first CacheStackedPieces call creates it.
    /// </summary>
    private List<StackedPieces> cachedStackedPieces;

    private static AnimationManager _instance;

    public static AnimationManager Instance
    {

        get
        {
            if (_instance == null)
            {
                // If no AnimationManager is found, _instance stays null and the search runs again
                // on the next access.
                _instance = GameObject.FindObjectOfType<AnimationManager>(); //find object only works if disabled object are visible to them
            }

            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public RectTransform Container
    {
        get
        {
            if (_container == null)
            {
                // Looks up the object named "_Dynamic" on first use; GameObject.Find only returns
                // active objects, and if none matches the GetComponent call throws.
                _container = GameObject.Find("_Dynamic").GetComponent<RectTransform>();
            }
            return _container;
        }

        set
        {
            _container = value;
        }
    }

    /// <summary>
    /// Awake runs before Start on the same object, so the lists exist before Start fills them.
    /// </summary>
    private void Awake()
    {
        UsedAnimatingPieces = new List<PieceScript>();
        AvailableAnimatingPieces = new List<PieceScript>();

        UsedAnimatingImages = new List<Image>();
        AvailableAnimatingImages = new List<Image>();
    }

    private void Start()
    {
        // Pre-creates three images and three pieces, named with suffixes 0 to 2; more are created
        // on demand when a pool runs dry.
        for (int i = 0; i < 3; i++)
        {
            AvailableAnimatingImages.Add(CreateAnimatingImage(i));
            AvailableAnimatingPieces.Add(CreateAnimatingPiece(i));
        }
    }

    private Image CreateAnimatingImage(int i = 0)
    {
        Image animatingImage = null;
        GameObject go = Instantiate(Overlord.PrefabData.ItemImagePrefab);
        go.name = "AnimatingImage_" + i;

        animatingImage = go.GetComponent<Image>();
        // With raycastTarget off, the flying image does not block clicks on the UI beneath it.
        animatingImage.raycastTarget = false;
        animatingImage.transform.SetParent(Container);

        // Stays inactive until the start callback in AnimateImage turns it on.
        animatingImage.gameObject.SetActive(false);
        return animatingImage;
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Creates a hidden, non-draggable piece that is in neither list; GetAvailableAnimatingPiece
    /// records it as used. With the default index, every piece created after Start is named
    /// AnimatingPiece_0.
    /// </summary>
    public PieceScript CreateAnimatingPiece(int i = 0)
    {
        PieceScript animatingPiece = null;
        GameObject go = Instantiate(Overlord.PrefabData.PiecePrefab);
        go.name = "AnimatingPiece_" + i;
        animatingPiece = go.GetComponent<PieceScript>();

        // Turning off raycasts and dragging keeps the copy from reacting to input while it flies
        // over the board.
        animatingPiece.ImageComponent.raycastTarget = false;
        animatingPiece.RectTransform.transform.SetParent(Container);
        animatingPiece.IsDraggable = false;

        animatingPiece.Hide();

        return animatingPiece;

    }

    //getter
    public PieceScript GetAvailableAnimatingPiece()
    {
        Log("GetAvailableAnimatingPiece...");
        PieceScript availableAnimatingPiece = null;

        if (AvailableAnimatingPieces.Count > 0)
        {
            Log("Use existing OLD Animating Piece in cache....");
            // Takes the last element, so the most recently recycled piece is reused first.
            availableAnimatingPiece = AvailableAnimatingPieces[AvailableAnimatingPieces.Count - 1];

            AvailableAnimatingPieces.Remove(availableAnimatingPiece);
            UsedAnimatingPieces.Add(availableAnimatingPiece);
        }
        else
        {
            Log("Creating NEW Animating Piece in cache....");
            // The pool is empty, so a new piece is made; the pool grows to the largest number of
            // pieces animating at once and never shrinks.
            availableAnimatingPiece = CreateAnimatingPiece();

            UsedAnimatingPieces.Add(availableAnimatingPiece);
        }

        return availableAnimatingPiece;
    }


    /// <summary>
    /// Must be called once per piece taken from the pool; recycling the same piece twice would put
    /// it in the available list twice, so two later animations could get the same object.
    /// </summary>
    public void RecyclePiece(PieceScript animatingPiece)
    {
        animatingPiece.ResetValue();

        Log("Cache piece: " + Util.LogCardNumberAndColor(animatingPiece.PieceCode));
        UsedAnimatingPieces.Remove(animatingPiece);
        AvailableAnimatingPieces.Add(animatingPiece);
    }

    private void Log(System.Object obj)
    {
        Util.Log("AnimationManager " + obj);
    }

    /// <summary>
    /// Runs the enumerator as a coroutine on this component, so it stops if this object is disabled
    /// or destroyed.
    /// </summary>
    public void Animate(IEnumerator animateEnumerator)
    {
        StartCoroutine(animateEnumerator);
    }

    /// <summary>
    /// Only runs when started, for example through Animate. A piececode of -1 copies the code from
    /// pieceScript; any other value, for example 12, is shown instead.
    /// </summary>
    public IEnumerator StartAnimateDiscard(PieceScript pieceScript, Vector3 scale, Vector3 startPosition, Vector3 endPosition, float delay, Action Init = null, Action onStart = null, Action onComplete = null, int piececode = -1)
    {
        Overlord.Instance.FrameRateManager.SetFrameRateToMax();

        // With a null pieceScript no piece is taken and none of the callbacks run.
        if (pieceScript != null)
        {
            PieceScript AnimatingPiece = GetAvailableAnimatingPiece();

            

            //for marketplace set corresponding code
            if (piececode == -1)
            {
                AnimatingPiece.PieceCode = pieceScript.PieceCode;
            }
            else
            {
                AnimatingPiece.PieceCode = piececode;
            }

            AnimatingPiece.RectTransform.localScale = scale;
            // Kept hidden through Init and the delay; it only appears in the start callback of the
            // movement.
            AnimatingPiece.Hide();

            if(Init != null)
            {
                Init();
            }

            // Waits for delay seconds of scaled time before the move begins.
            yield return new WaitForSeconds(delay);
            Util.AnimatePiece(AnimatingPiece, startPosition, endPosition, DataValues.PIECE_ANIM_SPEED, 0, () =>
            {
                AnimatingPiece.Show();

                if(onStart != null)
                {
                    onStart();
                }


            }, () =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }

                // onComplete runs before the piece is hidden and returned to the pool.
                AnimatingPiece.Hide();

                RecyclePiece(AnimatingPiece);
            });
        }
    }

    /// <summary>
    /// Same as the coroutine version but with no delay and no override code. An exception thrown by
    /// OnComplete is caught and dropped, so the piece is still hidden and recycled.
    /// </summary>
    public void StartAnimateDiscard(PieceScript pieceScript, Vector3 scale, Vector3 startPosition, Vector3 endPosition, Action Init = null, Action OnStart = null, Action OnComplete = null)
    {
        Overlord.Instance.FrameRateManager.SetFrameRateToMax();

        if (pieceScript != null)
        {
            PieceScript AnimatingPiece = GetAvailableAnimatingPiece();
            AnimatingPiece.PieceCode = pieceScript.PieceCode;

            AnimatingPiece.RectTransform.localScale = scale;
            AnimatingPiece.Hide();

            if (Init != null)
            {
                Init();
            }

            Util.AnimatePiece(AnimatingPiece, startPosition, endPosition, DataValues.PIECE_ANIM_SPEED, 0, () =>
            {
                AnimatingPiece.Show();

                if (OnStart != null)
                {
                    OnStart();
                }


            }, () =>
            {
                try
                {
                    if (OnComplete != null)
                    {
                        OnComplete();
                    }
                }catch (Exception)
                {
                }

                AnimatingPiece.Hide();

                RecyclePiece(AnimatingPiece);
            });
        }
    }

    /// <summary>
    /// Lifts a copy of pieceScript showing ownedPieceValue up by the piece's preferred height while
    /// fading it out, then fades it back in and lowers it showing exchangedPieceValue.
    /// </summary>
    public void AnimateSwap(PieceScript pieceScript,int ownedPieceValue,int exchangedPieceValue, Action Init = null,Action OnStart = null, Action OnComplete = null)
    {
        Overlord.Instance.FrameRateManager.SetFrameRateToMax();

        if (pieceScript != null)
        {
            PieceScript AnimatingPiece = GetAvailableAnimatingPiece();
            AnimatingPiece.PieceCode = ownedPieceValue;

            AnimatingPiece.RectTransform.localScale = Vector3.one;
            AnimatingPiece.Hide();
            // Placed over the source piece before Init runs, so Init can change the source without
            // moving the copy.
            AnimatingPiece.RectTransform.position = pieceScript.RectTransform.position;

            if (Init != null)
            {
                Init();
            }

            //fadeOut frontPiece
            AnimatingPiece.ImageComponent.DOColor(new Color(AnimatingPiece.ImageComponent.color.r, AnimatingPiece.ImageComponent.color.g, AnimatingPiece.ImageComponent.color.b, 0), 0.5f);
            // Image and text fade over 0.5 seconds alongside the upward move; only alpha changes
            // and the RGB values are kept.
            AnimatingPiece.TextDisplay.DOColor(new Color(AnimatingPiece.TextDisplay.color.r, AnimatingPiece.TextDisplay.color.g, AnimatingPiece.TextDisplay.color.b, 0), 0.5f);

            // Example: a source at (0, 0, 0) with preferredHeight 100 moves to (0, 100, 0) and
            // later back, in world position units.
            Util.AnimatePiece(AnimatingPiece, //move to the top of the pile
                pieceScript.RectTransform.position,
                pieceScript.RectTransform.position + pieceScript.LayoutElement.preferredHeight * Vector3.up, 
                DataValues.PIECE_ANIM_SPEED, 0, () =>
            {
                AnimatingPiece.Show();

                if (OnStart != null)
                {
                    OnStart();
                }


            }, () =>
            {
                //fadein
                AnimatingPiece.ImageComponent.DOColor(new Color(AnimatingPiece.ImageComponent.color.r, AnimatingPiece.ImageComponent.color.g, AnimatingPiece.ImageComponent.color.b, 1), 0.5f).SetDelay(0.2f);
                // Both fade-ins are delayed by 0.2 seconds, the same value passed to the downward
                // AnimatePiece call below.
                AnimatingPiece.TextDisplay.DOColor(new Color(AnimatingPiece.TextDisplay.color.r, AnimatingPiece.TextDisplay.color.g, AnimatingPiece.TextDisplay.color.b, 1), 0.5f).SetDelay(0.2f);

                Util.AnimatePiece(AnimatingPiece, //move down
                    pieceScript.RectTransform.position + pieceScript.LayoutElement.preferredHeight * Vector3.up,
                    pieceScript.RectTransform.position, 
                    DataValues.PIECE_ANIM_SPEED, 0.2f,
                    () =>
                    {
                        // The shown code changes when the downward move begins, as the delayed
                        // fade-in is just starting.
                        AnimatingPiece.PieceCode = exchangedPieceValue;
                    },
                    () =>
                    {
                        try
                        {
                            if (OnComplete != null)
                            {
                                OnComplete();
                            }
                        }
                        catch (Exception)
                        {
                        }

                        AnimatingPiece.Hide();

                        RecyclePiece(AnimatingPiece);
                    });

            });
        }
    }

    public void AnimateImage(Vector3 startPosition, Vector3 endPosition, Sprite sprite,int indexInArray, Action onInitAction = null, Action onStartAction = null, Action onCompleteAction = null)
    {
        Image availableImage = GetAvailableImage();
        availableImage.sprite = sprite;

        // Inactive until the start callback, so Init runs while the image is not yet visible.
        availableImage.gameObject.SetActive(false);

        if(onInitAction != null)
        {
            onInitAction();
        }

        // Unlike pieces, images get no delay argument and move at IMAGE_ANIM_SPEED.
        Util.AnimateImage(availableImage, startPosition, endPosition, DataValues.IMAGE_ANIM_SPEED ,() =>
        {
            //onstart
            availableImage.gameObject.SetActive(true);


            if(onStartAction != null)
            {
                onStartAction();
            }


        }, () =>
        {
            //oncomplete
            try
            {
                if (onCompleteAction != null)
                {
                    onCompleteAction();
                }
            }
            catch (Exception)
            {
            }

            // The completion action runs first, then the image is hidden and returned to the pool.
            availableImage.gameObject.SetActive(false);
            RecycleImage(availableImage);
        });
    }

    private void RecycleImage(Image availableImage)
    {
        // Clearing the sprite means a pooled image does not keep showing the last item if it is
        // turned on before its next sprite is set.
        availableImage.sprite = null;
        Log("Cache image: " + availableImage);
        UsedAnimatingImages.Remove(availableImage);
        AvailableAnimatingImages.Add(availableImage);
    }

    private Image GetAvailableImage()
    {
        Image availableImage = null;

        if(AvailableAnimatingImages.Count > 0)
        {
            Log("Existing OLD Animating Image in stack....");
            // Takes the last element, so the most recently recycled image is reused first.
            availableImage = AvailableAnimatingImages[AvailableAnimatingImages.Count - 1];
            AvailableAnimatingImages.Remove(availableImage);
            UsedAnimatingImages.Add(availableImage);
        }
        else
        {
            Log("Creating NEW Animating Image in stack....");
            // The pool is empty, so a new image named AnimatingImage_0 is created; RecycleImage
            // later adds it to the available list.
            availableImage = CreateAnimatingImage();
        }

        return availableImage;
    }

    /// <summary>
    /// Creates the list on first use, then appends the stack; the same stack added twice is kept
    /// twice.
    /// </summary>
    public void CacheStackedPieces(StackedPieces sp)
    {
        if(cachedStackedPieces == null)
        {
            cachedStackedPieces = new List<StackedPieces>();
        }

        cachedStackedPieces.Add(sp);
    }
    /// <summary>
    /// Destroys every cached stack that was registered through CacheStackedPieces and forgets them.
    /// Nothing happens when none were cached.
    /// </summary>
    public void ResetCachedStackedPieces()
    {
        if(cachedStackedPieces != null  && cachedStackedPieces.Count > 0)
        {
            for(int i = 0; i < cachedStackedPieces.Count; i++)
            {
                cachedStackedPieces[i].DestroyItself();
            }
            // The list object is cleared and kept, so later CacheStackedPieces calls reuse it.
            cachedStackedPieces.Clear();
        }
    }
}
