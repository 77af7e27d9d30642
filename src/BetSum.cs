using TMPro;
using UnityEngine;

/// <summary>
/// An amount of chips on the table: the pot in the middle, or a seat's stake (UserHolder.UserBetS).
/// </summary>
public class BetSum : MonoBehaviour {

    public TextMeshProUGUI BetDisplay;

    private RectTransform _rectTransform;
    private long _bet;

    public RectTransform RectTransform {
        get {
            if ( _rectTransform == null ) {
                _rectTransform = GetComponent<RectTransform> ();
            }
            return _rectTransform;
        }
    }

    public long Bet {
        get { return _bet; }
        set {
            _bet = value;
            BetDisplay.text = DataValues.DOLLAR_SYMBOL + Util.NumeralCommaSplit ( _bet );
        }
    }

    public void Show () {
        Util.ShowObject ( gameObject );
    }

    public void Hide () {
        Util.HideObject ( gameObject );
    }
}
