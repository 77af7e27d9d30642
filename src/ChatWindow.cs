/*
 * Holds the scene references of a chat panel (scroll view, text, its RectTransform, send button,
 * input field), which ChatScreenUI reads through its properties. Init caps the input length, and
 * Show and Hide switch the panel's root object; subclasses may override both.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using com.renredex.rummyroyale;

public class ChatWindow : MonoBehaviour, IChat
{
    public ScrollRect ScrollRect;
    public RectTransform RectTransform;
    public RectTransform ChatTextRectTransform;
    public TextMeshProUGUI ChatTextContainer;
    public Button SendButton;
    public InputField InputField;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void Init()
    {
        InputField.characterLimit = DataValues.INPUT_CHARACTER_LIMIT;
    }

    public virtual void Show()
    {
        Util.ShowObject(RectTransform.gameObject);
    }

    public virtual void Hide()
    {
        Util.HideObject(RectTransform.gameObject);
    }
}
