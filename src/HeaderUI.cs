using UnityEngine;
using RektTransform;

// ======================================== //
// SyneVo Lobby Row UI (HeaderUI.cs)
// -------------------------------------------
// Row Cell Header UI
// ======================================== //

public class HeaderUI : MonoBehaviour
{

    private RectTransform _rectTransform;

    public RectTransform rectTransform
    {
        // Null until Awake runs, so GoTo must not be called before then.
        get { return _rectTransform; }
    }


    // Use this for initialization
    void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GoTo(Vector3 newPosition)
    {
        // Sets the world position, not the anchored position.
        rectTransform.position = newPosition;
        Util.Log("Selected Overlay Repositioned! -- to: "+newPosition);
    }

}
