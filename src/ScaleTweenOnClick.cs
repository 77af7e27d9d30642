/*
 * Gives a pressed UI element a scale pulse. Pressing adds ScaleBy to the scale over Duration. The
 * first release or exit takes it away again. The tweens are additive, so a new press that overlaps
 * an unfinished return adds to it instead of replacing it, and the scale ends back where it
 * started.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ScaleTweenOnClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    private Transform _transform;
    /// <summary>
    /// True between a scaling press and its undo, so only one of release or exit takes the scale
    /// back per press.
    /// </summary>
    private bool _animIn;

    public Transform Transform
    {
        get
        {
            if (_transform == null) _transform = GetComponent<Transform>();
            return _transform;
        }
        set
        {
            _transform = value;
        }
    }

    public Vector3 ScaleBy = new Vector3(0.1f, 0.1f, 0.1f);
    public float Duration = 1f;

    public Ease EaseIn = Ease.OutQuad;
    public Ease EaseOut = Ease.InQuad;

    private bool _interactable = true;

    /// <summary>
    /// Blocks new presses only; a press made while interactable is still undone on release.
    /// </summary>
    public bool Interactable
    {
        get
        {
            return _interactable;
        }
        set
        {
            _interactable = value;
        }
    }

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!Interactable)
        {
            return;
        }
        _animIn = true;
        // Example: scale 1 with ScaleBy 0.1 goes to 1.1, and the matching release tween brings it
        // back to 1.
        Transform.DOBlendableScaleBy(ScaleBy, Duration).SetEase(EaseIn);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (_animIn)
        {
            _animIn = false;
            Transform.DOBlendableScaleBy(-ScaleBy, Duration).SetEase(EaseOut);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (_animIn)
        {
            _animIn = false;
            Transform.DOBlendableScaleBy(-ScaleBy, Duration).SetEase(EaseOut);
        }
    }
}
