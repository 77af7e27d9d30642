/*
 * Builds the tutorial pages, one subscreen for each entry in TutorialConfig.TutorialStrings,
 * optionally led by a Welcome subscreen. Init instantiates the subscreens under the scroll content
 * and wires each one's next and previous buttons to the ScrollSnap. Setting TutorialType on a
 * subscreen loads its title, image and texts. The Welcome subscreen is inserted as the first child
 * and destroyed on ExitViewport. Several overrides here only forward to ScreenUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class TutorialScreenUI : ScreenUI
{
	public enum Tutorials
	{
		Welcome,
		Combinations,
		Melds,
		Breaks,
		Exchanges,
		Points,
		Steals,
		Closing
	}

	public ScrollRect SubScreensContainer;

	/// <summary>
	/// Fetched lazily from SubScreensContainer through ContainerScrollSnap.
	/// </summary>
	private ScrollSnap _contaierScrollSnap;

	/// <summary>
	/// True while a Welcome subscreen sits as the first content child; DestroyWelcomeScreen relies
	/// on that position.
	/// </summary>
	private bool _hasWelcomeSubscreen;

	public Dictionary<Tutorials, TutorialTextIstructions> TutorialTexts;

	private TutorialSubscreenView[] _tutorialSubScreens;

	public ScrollSnap ContainerScrollSnap
	{
		get
		{
			if (_contaierScrollSnap == null)
			{
				_contaierScrollSnap = SubScreensContainer.GetComponent<ScrollSnap>();
			}
			return _contaierScrollSnap;
		}
		set
		{
			_contaierScrollSnap = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		ContainerScrollSnap.onPageChange += OnPageChange;
	}

	private void OnPageChange(int page)
	{
	}

	protected override void SoundSetup()
	{
		base.SoundSetup();
		AnimateIn_SoundKey = Overlord.AudioData.TutorialScreen_AnimateIn_SoundKey;
		AnimateOut_SoundKey = Overlord.AudioData.TutorialScreen_AnimateOut_SoundKey;
	}

	public void Init(bool withWelcome = false)
	{
		Util.Log("Tutorial Screen Init ", Color.red);
		// The array length equals the config count, and index i holds the tutorial keyed i + 1 in
		// TutorialStrings.
		_tutorialSubScreens = new TutorialSubscreenView[TutorialConfig.TutorialStrings.Count];
		for (int i = 0; i < _tutorialSubScreens.Length; i++)
		{
			_tutorialSubScreens[i] = SRInstantiate.Instantiate(Overlord.PrefabData.TutorialSubscreen).GetComponent<TutorialSubscreenView>();
			_tutorialSubScreens[i].transform.SetParent(SubScreensContainer.content);
			_tutorialSubScreens[i].transform.localScale = Vector3.one;
			_tutorialSubScreens[i].NextSlideButton.onClick.AddListener(ContainerScrollSnap.NextScreen);
			_tutorialSubScreens[i].PreviousSlideButton.onClick.AddListener(ContainerScrollSnap.PreviousScreen);
			Tutorials value;
			// Keys are one-based; a missing key leaves value at default(Tutorials), which is
			// Welcome.
			TutorialConfig.TutorialStrings.TryGetValue(i + 1, out value);
			_tutorialSubScreens[i].TutorialType = value;
			_tutorialSubScreens[i].name = Overlord.PrefabData.TutorialSubscreen.name + "_" + value;
		}
		if (withWelcome)
		{
			AddWelcomeSubscreen();
		}
	}

	/// <summary>
	/// The Welcome page is not stored in _tutorialSubScreens, so it does not shift the indices used
	/// by GetTutorialSubscreenImage.
	/// </summary>
	private void AddWelcomeSubscreen()
	{
		RectTransform welcome = SRInstantiate.Instantiate(Overlord.PrefabData.TutorialSubscreen).GetComponent<RectTransform>();
		welcome.SetParent(SubScreensContainer.content);
		TutorialSubscreenView welcomeView = welcome.GetComponent<TutorialSubscreenView>();
		welcomeView.NextSlideButton.onClick.AddListener(ContainerScrollSnap.NextScreen);
		welcomeView.PreviousSlideButton.onClick.AddListener(ContainerScrollSnap.PreviousScreen);
		welcome.localScale = Vector3.one;
		welcome.GetComponent<TutorialSubscreenView>().TutorialType = Tutorials.Welcome;
		// Moving it to the first sibling makes it the first page and child 0, which
		// DestroyWelcomeScreen removes.
		welcome.SetAsFirstSibling();
		_hasWelcomeSubscreen = true;
	}

	private void Update()
	{
	}

	public override void EnterViewport(Action completeAction = null)
	{
		base.EnterViewport(completeAction);
	}

	public override void AnimateIn(Action completeAction = null)
	{
		base.AnimateIn(completeAction);
	}

	public override void PlaySound(string soundKey)
	{
		base.PlaySound(soundKey);
	}

	public override void OnComplete(Action completeAction)
	{
		base.OnComplete(completeAction);
	}

	public override void ExitViewport(Action completeAction = null)
	{
		base.ExitViewport(completeAction);
		// This runs after base.ExitViewport, so the Welcome page is removed each time the screen
		// is left and must be added again through Init.
		DestroyWelcomeScreen();
	}

	private void DestroyWelcomeScreen()
	{
		if (_hasWelcomeSubscreen)
		{
			Util.Log("Destroy welcome");
			// Unity's Destroy takes effect at the end of the frame, so the child remains until
			// then.
			UnityEngine.Object.Destroy(SubScreensContainer.content.transform.GetChild(0).gameObject);
			_hasWelcomeSubscreen = false;
		}
	}

	public override void AnimateOut(Action completeAction = null)
	{
		base.AnimateOut(completeAction);
	}

	public override void Hide()
	{
		base.Hide();
	}

	public override void Show()
	{
		base.Show();
	}

	public override void HandleBack()
	{
		base.HandleBack();
	}

	/// <summary>
	/// The key is one-based, matching the TutorialStrings keys: key 1 returns the first subscreen.
	/// </summary>
	public Image GetTutorialSubscreenImage(int key)
	{
		return _tutorialSubScreens[key - 1].SubscreenImage;
	}
}
