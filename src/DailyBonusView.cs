/*
 * Shows and hides a daily bonus button and its text container as one unit. Start hides both, so
 * the view stays hidden until Show is called. The RequireComponent attributes make sure the lazy
 * getters always find a Button and a ScaleTweenOnClick on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

// ======================================== //
// SyneVo Daily Bonus Timer View (DailyBonusView.cs)
// -------------------------------------------
// Daily Bonus Timer ... 
// ======================================== //

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(ScaleTweenOnClick))]
public class DailyBonusView : MonoBehaviour {

	public RectTransform TextsContainer;

	private Button _buttonComponent;

	private ScaleTweenOnClick _scaleTween;

	// Use this for initialization
	void Start () {
		Hide ();
	}

	// Update is called once per frame
	void Update () {
		
	}

	public Button ButtonComponent {
		get {
			// Unity's overloaded bool test also treats a destroyed component as missing, so the
			// component is looked up again in that case.
			if (!_buttonComponent) {
				_buttonComponent = GetComponent<Button> ();
			}
			return _buttonComponent;
		}

		set {
			_buttonComponent = value;
		}
	}

	public ScaleTweenOnClick ScaleTween {
		get {
			if (!_scaleTween) {
				_scaleTween = GetComponent<ScaleTweenOnClick> ();
			}
			return _scaleTween;
		}

		set {
			_scaleTween = value;
		}
	}

	public void Hide ()
	{
		// Hide and Show always change both objects together, so the button and its texts are never
		// left in different states.
		Util.HideObject (ButtonComponent.gameObject);
		Util.HideObject (TextsContainer.gameObject);
	}

	public void Show ()
	{
		Util.ShowObject (ButtonComponent.gameObject);
		Util.ShowObject (TextsContainer.gameObject);
	}
}
