/*
 * A UI button that, on click, asks GameGUI to expand or shrink the board and plays a tap sound.
 * RotateDownward and RotateUpward turn its arrow image to match. It keeps pressed and dragging
 * flags, but among its pointer and drag handlers only OnBeginDrag changes state, by setting
 * Dragging.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ExpandBoardButtonScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerClickHandler
{
    #region Variables

    public Image ButtonArrowImage;
    
    private bool _pressed;
    private bool _dragging;
    private RectTransform _rect;

    #endregion


    #region Properties

    public bool Pressed
    {
        get { return _pressed; }
        set { _pressed = value; }
    }


    public bool Dragging
    {
        get { return _dragging; }
        set
        {
            // Any write to Dragging, true or false, also clears Pressed.
            _dragging = value; 
            Pressed = false;
        }
    }

    public RectTransform RectTransform
    {
        get
        {
            // The RectTransform is looked up once and then cached; a value assigned through the
            // setter is returned instead of a lookup.
            if (_rect == null)
            {
                _rect = GetComponent<RectTransform>();
            }

            return _rect;
        }
        set => _rect = value;
    }

    #endregion

    #region MonoCallbacks
    // Use this for initialization
    void Start ()
    {
       
        

	}
	
	// Update is called once per frame
	void Update ()
	{

    }
    #endregion

    public void OnBeginDrag(PointerEventData eventData)
    {
        Dragging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        
    }

    private RectTransform GetBoardRectTransform()
    {
        return GameGUI.Instance.GetBoardRectTransform();
    }

   

    public void OnDrag(PointerEventData eventData)
    {
	    
	    
        
        
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    // RELEASE
    public void OnPointerUp(PointerEventData eventData)
    {
        
    }

    private void Log(object obj)
    {
        Util.Log($"ExpandBoardButton: {obj}");
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        
        // The click alone switches the board, so a drag that ends as a click still toggles it.
        GameGUI.Instance.DragExpandShrink();
        
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.Tap_SoundKey);
    }


    public void RotateDownward()
    {
        // A rotation of -180 degrees on z turns the arrow upside down, and RotateUpward sets it
        // back to zero.
        Util.Rotate(ButtonArrowImage.transform, new Vector3(0,0,-180));
        
    }
    
    public void RotateUpward()
    {
        Util.Rotate(ButtonArrowImage.transform, new Vector3(0,0,0));
    }
}
