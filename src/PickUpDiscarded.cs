/*
 * Turns a pointer click on its object into a call of the OnClick delegate, passing the stored
 * PieceScript, after logging the request. Both the piece and the callback are assigned from
 * outside.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class PickUpDiscarded : MonoBehaviour, IPointerClickHandler
{
    #region Variables

    /// <summary>
    /// Hidden from the inspector; it is not read or written within this class.
    /// </summary>
    [HideInInspector] public bool PointerDown;
    
    PieceScript _pieceScript;

    public Action<PieceScript> OnClick;

    #endregion
    
    #region Properties

    public PieceScript PieceScript
    {
        get
        {
            return _pieceScript;
        }
        set
        {
            _pieceScript = value;
        }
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
    
    public void OnPointerClick(PointerEventData eventData)
    {
        Util.Log("Wants To Break!");

        // When no callback is set, the click is only logged. PieceScript is passed even if it is
        // still null.
        OnClick?.Invoke(PieceScript);
    }
}
