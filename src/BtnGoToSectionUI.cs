/*
 * Wraps a Button with a TextMeshPro title. The Button, RectTransform and title text are looked up
 * lazily and cached on first access. Setting BtnTitleText stores the string and writes it to the
 * title display when one is found.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BtnGoToSectionUI : MonoBehaviour
{
	private string _btnTitleText;
    private TextMeshProUGUI _btnTitleDisplay;

	private Button _buttonComponent;
    private RectTransform _rectTransform;

    public Button ButtonComponent
    {
        get
        {
			if(_buttonComponent == null)
			{
				_buttonComponent = GetComponent<Button>();
			}

			return _buttonComponent;
        }
        set
        {
			_buttonComponent = value;
        }
    }

    public RectTransform RectTransform
    {
        get
        {
			if(_rectTransform == null)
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

    public TextMeshProUGUI BtnTitleDisplay
    {
        get
        {
			if(_btnTitleDisplay == null)
			{
				// GetComponentInChildren also checks this object, so the first TextMeshProUGUI on
				// it or below is used.
				_btnTitleDisplay = transform.GetComponentInChildren<TextMeshProUGUI>();
			}

			return _btnTitleDisplay;
        }
        set
        {
			_btnTitleDisplay = value;
        }
    }

    public string BtnTitleText
    {
        get
        {
            return _btnTitleText;
        }
        set
        {
			_btnTitleText = value;
            // With no display found the title is only stored; a display found later does not pick
            // it up until the title is set again.
            if(BtnTitleDisplay != null)
            {
				BtnTitleDisplay.text = _btnTitleText;
            }
        }
    }

	void Awake()
    {
    }

    void Start ()
    {
	}

    void Update ()
    {
    }
}
