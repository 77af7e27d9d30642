/*
 * Runs the in-game chat panel. On the game-scene init event it subscribes to "MSG_CHAT" server
 * messages and appends each one to a running history shown in the chat window. Text typed by the
 * player is sent through Overlord, whether it comes from the Enter key, the send button or a
 * mobile soft keyboard polled in Update. Opening the panel first slides the scene chat button away
 * and then shows the screen. Closing it slides the button back and turns the unread-message badge
 * on again. Start must run before any message arrives, because it creates the history buffer; it
 * then closes the panel by setting WebGlChatToggle to false.
 */
using com.renredex.goxlib.messages.rummyboard;
using DG.Tweening;
using RektTransform;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ChatScreenUI : ScreenUI
{
    private MobileChat _mobileChat;
    private WebGlChat _webGlChat;

    public Button Scene_ChatButton;
    /// <summary>
    /// True only while the panel is closed, and only then does the badge show a count.
    /// </summary>
    private bool _canHaveNewMessages = false;
    /// <summary>
    /// Counts messages since the panel was last closed; the count still rises while the panel is
    /// open but is not shown.
    /// </summary>
    private int _newMessagesCounter = 0;
    public TextMeshProUGUI NewMessagesCounterDisplay;

    /// <summary>
    /// Non-null from OpenKeyboard until a send succeeds; Update polls it while it is set.
    /// </summary>
    private TouchScreenKeyboard MobileSoftKeyboard;

    bool _webGLChatToggle = false;

    /// <summary>
    /// Holds every message received this session, and the whole text is reassigned to the container
    /// on each message.
    /// </summary>
    private StringBuilder ChatHistoryText;

    /// <summary>
    /// The setter runs even when the value does not change, so setting false in Start runs
    /// ExitViewport once.
    /// </summary>
    public bool WebGlChatToggle
    {
        get
        {
            return _webGLChatToggle;
        }
        set
        {
            _webGLChatToggle = value;

            if (_webGLChatToggle == true)
            {
                EnterViewport();
            }
            else
            {
                ExitViewport();
            }
        }
    }

    public RectTransform Container
    {
        get { return ChatWindow.RectTransform; }
    }

    /// <summary>
    /// Always resolves to MobileChat, so every chat-window property below reads that component's
    /// references.
    /// </summary>
    public ChatWindow ChatWindow
    {
        get
        {
            return MobileChat;
        }
    }

    public TextMeshProUGUI ChatTextContainer
    {
        get { return ChatWindow.ChatTextContainer; }
    }

    public RectTransform ChatRectTransform
    {
        get { return ChatWindow.ChatTextRectTransform; }
    }

    public InputField InputField
    {
        get
        {
            return ChatWindow.InputField;
        }
    }

    public ScrollRect ChatScrollRect
    {
        get { return ChatWindow.ScrollRect; }
    }

    public Button SendButton
    {
        get { return ChatWindow.SendButton; }
    }

    /// <summary>
    /// Found with FindObjectOfType on first access and then cached; assigning a value replaces the
    /// cached one.
    /// </summary>
    public MobileChat MobileChat
    {
        get
        {
            if (_mobileChat == null)
            {
                _mobileChat = FindObjectOfType<MobileChat>();
            }
            return _mobileChat;
        }
        set { _mobileChat = value; }
    }

    public WebGlChat WebGLChat
    {
        get
        {
            if (_webGlChat == null)
            {
                _webGlChat = FindObjectOfType<WebGlChat>();
            }
            return _webGlChat;
        }
        set { _webGlChat = value; }
    }

    /// <summary>
    /// Setting true resets the counter before showing the badge; since the flag is already true by
    /// then, the badge text is cleared to empty.
    /// </summary>
    public bool CanHaveNewMessages
    {
        get { return _canHaveNewMessages; }
        set
        {
            _canHaveNewMessages = value;

            if (_canHaveNewMessages == true)
            {
                NewMessagesCounter = 0;
                Util.ShowObject(NewMessagesCounterDisplay.gameObject);
            }
            else
            {
                Util.HideObject(NewMessagesCounterDisplay.gameObject);
            }
        }
    }

    /// <summary>
    /// Badge text is empty for zero or less, shows the number from 1 to 99, and is capped at "99"
    /// above that (150 shows "99"); while the flag is false the text is empty, whatever the count.
    /// </summary>
    public int NewMessagesCounter
    {
        get { return _newMessagesCounter; }
        set
        {
            _newMessagesCounter = value;

            if (CanHaveNewMessages == true)
            {
                if (_newMessagesCounter > 0)
                {
                    if (_newMessagesCounter > 99)
                    {
                        NewMessagesCounterDisplay.text = "99";
                    }
                    else
                    {
                        NewMessagesCounterDisplay.text = _newMessagesCounter + string.Empty;
                    }
                }
                else
                {
                    NewMessagesCounterDisplay.text = string.Empty;
                }
            }
            else
            {
                NewMessagesCounterDisplay.text = string.Empty;
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Applies the input character limit before any input is handled.
        ChatWindow.Init();

        EventManager.AddEventListener(EventManager.INIT_GAME_SCENE, OnInitGameScene);
        // onEndEdit also fires when focus is lost, so the key check limits sending to Return or
        // KeypadEnter.
        InputField.onEndEdit.AddListener((val) =>
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                Util.Log("End edit on enter");

                OnSendPressed();
            }
        });

        ChatTextContainer.text = string.Empty;

        // The chat button stays active only for a profile with a non-negative uid that is not
        // chat-banned; with no profile, it keeps its scene state.
        if (LocalUserData.UserPublicProfile != null)
        {
            Scene_ChatButton.gameObject.SetActive(LocalUserData.UserPublicProfile.uid >= 0 &&
                                                        LocalUserData.IsChatBanned == false);
        }
    }

    protected override void SoundSetup()
    {
        base.SoundSetup();
        AnimateIn_SoundKey = Overlord.AudioData.ChatScreen_AnimateIn_SoundKey;
        AnimateOut_SoundKey = Overlord.AudioData.ChatScreen_AnimateOut_SoundKey;
    }

    private void OnInitGameScene(object arg0)
    {
        SetUpPlatform();

        ShowChatButton();
    }

    private void SetUpPlatform()
    {
        SFSEventManager.AddEventListener("MSG_CHAT", OnMessageReceived);
    }

    /// <summary>
    /// Each message adds one line such as "&lt;color=C&gt;name&lt;/color&gt;: text", where C comes
    /// from the sender's uid.
    /// </summary>
    private void OnMessageReceived(object arg0)
    {
        NewMessagesCounter += 1;

        CMessageChat chatMessage = (CMessageChat)arg0;
        // Each "<" of the message is wrapped in noparse, so TextMeshPro shows the player's text
        // literally instead of reading it as markup.
        ChatHistoryText.Append("<color=" + Util.GetPlayerUIDColor(chatMessage.uid) + ">" + chatMessage.username + "</color>" + ": " + chatMessage.raw_message.Replace("<", "<noparse><</noparse>"));
        ChatHistoryText.AppendLine();

        ChatTextContainer.text = ChatHistoryText.ToString();
        ChatScrollRect.verticalNormalizedPosition = 0.0f; //This will force the scroll to the bottom to show the latest message

        // Grows the text rect by a fixed offset per message, however many lines the message wraps
        // to, so the scroll content keeps room for the new line.
        float height = ChatRectTransform.GetHeight();

        ChatRectTransform.SetHeight(height + DataValues.CHAT_HEIGHT_OFFSET);
    }

    /// <summary>
    /// Prefills the OS keyboard with the current input text; Update sends once the keyboard reports
    /// done.
    /// </summary>
    public void OpenKeyboard()
    {
        Log("Open Keyboard");

        MobileSoftKeyboard = TouchScreenKeyboard.Open(InputField.text,
                                                        TouchScreenKeyboardType.ASCIICapable);
    }

    private void Log(object obj)
    {
        Util.Log("Chat Screen: " + obj);
    }

    private void Start()
    {
        ChatHistoryText = new StringBuilder();

        SendButton.onClick.AddListener(OnSendPressed);
        Scene_ChatButton.onClick.AddListener(GameGUI.Instance.ChatButtonAction);

        WebGlChatToggle = false;
    }

    /// <summary>
    /// Empty input is ignored. After a send, the field is cleared and the keyboard reference is
    /// dropped, so Update stops resending.
    /// </summary>
    private void OnSendPressed()
    {
        if (string.IsNullOrEmpty(InputField.text) == false)
        {
            Overlord.Instance.SendRequestChat(InputField.text);

            InputField.text = string.Empty;
            MobileSoftKeyboard = null;
        }
    }

    private void Update()
    {
        if (MobileSoftKeyboard != null)
        {
            if (MobileSoftKeyboard.done == true)
            {
                InputField.text = MobileSoftKeyboard.text;
                OnSendPressed();
            }
        }
    }

    /// <summary>
    /// Badge counting stops at once. The screen is shown only after the 0.1 s button tween ends,
    /// and completeAction runs after base.EnterViewport.
    /// </summary>
    public override void EnterViewport(System.Action completeAction = null)
    {
        CanHaveNewMessages = false;

        HideChatButton(() =>
        {
            AnimateIn_HandlePlatform();

            if (completeAction != null)
            {
                completeAction();
            }
        });
    }

    /// <summary>
    /// Moves the button right by its own width over 0.1 s, and calls onComplete when the tween
    /// finishes.
    /// </summary>
    private void HideChatButton(System.Action onComplete = null)
    {
        Util.Log("HideChatButton", Color.red);

        (Scene_ChatButton.transform as RectTransform).DOAnchorPos(new Vector3((Scene_ChatButton.transform as RectTransform).GetWidth(), 0), 0.1f)
                                                            .SetEase(Ease.InOutQuint)
                                                            .OnComplete(() =>
                                                            {
                                                                if (onComplete != null)
                                                                {
                                                                    onComplete();
                                                                }
                                                            });
    }

    private void AnimateIn_HandlePlatform()
    {
        Show();
        base.EnterViewport();
    }

    private void AnimateIn_WebGL()
    {
        Container.DOAnchorPosX(0, 0.5f).SetEase(Ease.InOutQuint)
            .OnComplete(() =>
            {
                InputField.ActivateInputField();
                InputField.Select();
            });
    }

    /// <summary>
    /// The button slides back to anchor (0, 0) at once, without waiting for the base exit to
    /// complete.
    /// </summary>
    public override void ExitViewport(System.Action completeAction = null)
    {
        CanHaveNewMessages = true;

        base.ExitViewport(completeAction);
        ShowChatButton();
    }

    private void ShowChatButton()
    {
        (Scene_ChatButton.transform as RectTransform).DOAnchorPos(new Vector3(0, 0), 0.1f)
                                                            .SetEase(Ease.InOutQuint);
    }

    private void AnimateOut_WebGL()
    {
        Container.DOAnchorPosX(Container.GetWidth(), 0.5f).SetEase(Ease.InOutQuint)
            .OnComplete(() =>
            {
                ShowChatButton();

                ChatWindow.Hide();
            });
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void OnComplete(System.Action completeAction)
    {
        base.OnComplete(completeAction);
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
    /// Each call flips the toggle, and through its setter opens or closes the panel.
    /// </summary>
    public void ChatToggle()
    {
        if (WebGlChatToggle == true)
        {
            WebGlChatToggle = false;
        }
        else
        {
            WebGlChatToggle = true;
        }
    }
}
