/*
 * Holds a tutorial type tag plus lazily created handles to its own RectTransform and to a list of
 * TextMeshPro texts; each getter fetches or creates the value on first access, and each setter
 * replaces the cached one.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TutorialTextIstructions : MonoBehaviour
{
	public TutorialScreenUI.Tutorials Type = TutorialScreenUI.Tutorials.Exchanges;

	private List<TextMeshProUGUI> _textsCollection;

	private RectTransform _rectTransform;

	public RectTransform RectTransform
	{
		get
		{
			if (_rectTransform == null)
			{
				_rectTransform = GetComponent<RectTransform>();
			}
			return _rectTransform;
		}
		set
		{
			_rectTransform = value;
		}
	}

	/// <summary>
	/// The list starts empty, and nothing in this class fills it.
	/// </summary>
	public List<TextMeshProUGUI> TextsCollection
	{
		get
		{
			if (_textsCollection == null)
			{
				_textsCollection = new List<TextMeshProUGUI>();
			}
			return _textsCollection;
		}
		set
		{
			_textsCollection = value;
		}
	}
}
