using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A seat's laid-down melds, one MeldLine each. MeldLineList keeps them in the order they were
/// laid down, which is the meld index the server's steals refer to.
/// </summary>
public class MeldZone : MonoBehaviour {

    /// <summary>
    /// The meld line prefab: a MeldLine with its Image, ScrollRect, LayoutElement and content.
    /// </summary>
    public GameObject MeldLinePrefab;

    private List<MeldLine> _meldLineList = new List<MeldLine> ();

    public List<MeldLine> MeldLineList {
        get { return _meldLineList; }
    }

    /// <summary>
    /// The seat this zone belongs to; set by the seat, and handed to each new line.
    /// </summary>
    public UserHolder UserHolder { get; set; }

    /// <summary>
    /// Lays down one meld: a new line at the end of the zone holding the given card codes in order.
    /// </summary>
    public MeldLine PopulateMeldZone ( ArrayList meld ) {
        MeldLine meldLine = Instantiate ( MeldLinePrefab, transform ).GetComponent<MeldLine> ();
        meldLine.gameObject.SetActive ( true );
        meldLine.transform.localScale = Vector3.one;
        meldLine.UserHolder = UserHolder;

        if ( meld != null ) {
            for ( int i = 0 ; i < meld.Count ; i++ ) {
                meldLine.Populate ( Convert.ToInt32 ( meld[ i ] ) );
            }
        }
        meldLine.Resize ();

        MeldLineList.Add ( meldLine );
        return meldLine;
    }

    /// <summary>
    /// Removes the line and destroys it with any pieces still in it.
    /// </summary>
    public void RemoveMeldLine ( MeldLine meldLine ) {
        MeldLineList.Remove ( meldLine );
        if ( meldLine ) {
            Destroy ( meldLine.gameObject );
        }
    }

    public void Clear () {
        for ( int i = 0 ; i < MeldLineList.Count ; i++ ) {
            if ( MeldLineList[ i ] ) {
                Destroy ( MeldLineList[ i ].gameObject );
            }
        }
        MeldLineList.Clear ();
    }
}
