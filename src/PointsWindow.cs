/*
 * A Unity UI panel that shows a title, a points total and a pieces count, with each setter
 * rewriting its label. Awake hides the pieces label by setting -1, restores the default white
 * title and deactivates the panel. AnimateWinner shows a yellow winner title and starts a scale
 * pulse that runs until Hide kills the tweens on the RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using I2.Loc;

public class PointsWindow : MonoBehaviour {
	public TextMeshProUGUI		TitleDisplay;
	public TextMeshProUGUI		PointsDisplay;
	public TextMeshProUGUI		RemainingPiecesDisplay;

	private RectTransform		_rectTransform;
	private LanguageText		_languageText;
	private Localize			_localizeText;

	private int					_points;
	private int					_remainingPieces;

	public int Points {
		get {
			return _points;
		}
		set {
			_points = value;
			if (PointsDisplay != null) {
				PointsDisplay.text = _points + " pts.";
			}
		}
	}

	public RectTransform RectTransform {
		get {
			if (_rectTransform == null) {
				_rectTransform = GetComponent<RectTransform>();
			}
			return _rectTransform;
		}
		set => _rectTransform = value;
	}

	public int RemainingPieces {
		get {
			return _remainingPieces;
		}
		set {
			_remainingPieces = value;
			if (RemainingPiecesDisplay) {
				// Zero or negative counts, such as the -1 set in Awake, hide the label instead of
				// showing text.
				if (_remainingPieces > 0) {
					Util.ShowObject(RemainingPiecesDisplay.gameObject);
					if (_remainingPieces == 1) {
						RemainingPiecesDisplay.text = _remainingPieces + " " + ScriptLocalization.Get("Piece");
					} else {
						RemainingPiecesDisplay.text = _remainingPieces + " " + ScriptLocalization.Get("Pieces");
					}
				} else {
					Util.HideObject(RemainingPiecesDisplay.gameObject);
				}
			}
		}
	}

	private void Awake() {
		Points = 0;
		RemainingPieces = -1;
		Reset();
		Hide();
	}

	public void Show() {
		gameObject.SetActive(true);
	}

	public void Hide() {
		KillTween();
		gameObject.SetActive(false);
	}

	private void KillTween() {
		DOTween.Kill(RectTransform, false);
	}

	public void AnimateWinner() {
		TitleDisplay.text = ScriptLocalization.STR_WINNER_TAG;
		TitleDisplay.color = Color.yellow;
		DoTweenScale(1f);
	}

	private void DoTweenScale(float value = 1f) {
		// Each 0.5 s tween adds 0.1 times value to the scale, then calls itself with the sign
		// flipped. Starting from 1 this gives +0.1, then -0.1, and so on without end.
		RectTransform.DOBlendableScaleBy(new Vector3(0.1f * value, 0.1f * value, 0f), 0.5f).OnComplete(() => { DoTweenScale(value * -1); });
	}

	public void Reset() {
		if (TitleDisplay) {
			TitleDisplay.text = ScriptLocalization.Points;
			TitleDisplay.color = Color.white;
		}
	}
}
