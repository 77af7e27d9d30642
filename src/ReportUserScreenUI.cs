/*
 * Collects a free-text reason for reporting another player and sends it, with screenshot bytes,
 * both uids and Overlord's last joined room, through Util.SendScreenshotRequest, run as a
 * coroutine on Overlord. On iPhone and Android the text comes from a TouchScreenKeyboard that
 * Update copies into TextDisplay once it is done; in the editors and WebGL it comes from
 * InputField_WebGL. ReportedProfile must be set before submitting, and setting it puts the
 * placeholder text back. Both request callbacks can end in the success path, which closes the UI
 * and shows a popup.
 */
using System;
using com.renredex.goxlib.model.rummyboard;
using I2.Loc;
using SimpleJSON;
using SRF;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ReportUserScreenUI : ScreenUI
{
    [HideInInspector]
    public byte[] ScreenShotBytes;
    
    public ScrollRect ScrollRect_Mobile;

    public InputField InputField_WebGL;
    /// <summary>
    /// Null until OpenKeyboard runs; OnSubmit sets it back to null on mobile.
    /// </summary>
    private TouchScreenKeyboard MobileSoftKeyboard;

    public TextMeshProUGUI TextDisplay;
    public Button SubmitButton;

    private CUserProfilePublicS _reportedProfile;
    public CUserProfilePublicS ReportedProfile
    {
        get
        {
            return _reportedProfile;
        }
        // Resets both text fields to the localized placeholder, so a new report starts from the
        // prompt.
        set
        {
            _reportedProfile = value;
            TextDisplay.text = InputField_WebGL.text = ScriptLocalization.Get("REPORT_USER_WRITE_HERE");
        }
    }

    protected override void Awake()
    {
        base.Awake();
        TextDisplay.text = ScriptLocalization.Get("REPORT_USER_WRITE_HERE");
        InputField_WebGL.text = ScriptLocalization.Get("REPORT_USER_WRITE_HERE");
        SubmitButton.onClick.AddListener(OnSubmit);
        // GetComponentOrAdd adds a Button to the scroll area when it has none, so a tap there
        // opens the keyboard.
        ScrollRect_Mobile.gameObject.GetComponentOrAdd<Button>().onClick.AddListener(OpenKeyboard);
        
        // Desktop editors and WebGL get a multi-line field that submits; other platforms keep the
        // line type set in the inspector.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                //do nothing
                break;
            
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WebGLPlayer:
                InputField_WebGL.lineType = InputField.LineType.MultiLineSubmit;
                break;
        }
    }

    protected override void SoundSetup()
    {
        base.SoundSetup();
        AnimateIn_SoundKey = Overlord.AudioData.ReportScreen_AnimateIn_SoundKey;
        AnimateOut_SoundKey = Overlord.AudioData.ReportScreen_AnimateOut_SoundKey;
    }

    public override void EnterViewport(Action completeAction = null)
    {
        base.EnterViewport(completeAction);
    }

    public override void OnComplete(Action completeAction)
    {
        base.OnComplete(completeAction);
    }

    public override void ExitViewport(Action completeAction = null)
    {
        base.ExitViewport(completeAction);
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
    /// Text is copied only once the keyboard reports done, so partial typing does not reach
    /// TextDisplay.
    /// </summary>
    private void Update()
    {
        if ( MobileSoftKeyboard != null && MobileSoftKeyboard.done )
        {
            TextDisplay.text = MobileSoftKeyboard.text;
        }
    }

    /// <summary>
    /// Empty text sends nothing. Platforms outside both case groups send nothing, yet the
    /// screenshot and TextDisplay are still cleared below.
    /// </summary>
    private void OnSubmit()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                if (!string.IsNullOrEmpty(TextDisplay.text))
                {
                    Overlord.Instance.StartCoroutine(
                        Util.SendScreenshotRequest(ScreenShotBytes, LocalUserData.UserPublicProfile.uid, ReportedProfile.uid,
                        Overlord.Instance.LastJoinedRoom,
                        TextDisplay.text,
                        OnReportUserComplete,
                        OnReportUserError));
                }

                MobileSoftKeyboard = null;
            break;
            
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WebGLPlayer:
                if (!string.IsNullOrEmpty(InputField_WebGL.text))
                {
                    Overlord.Instance.StartCoroutine(
                        Util.SendScreenshotRequest(ScreenShotBytes, LocalUserData.UserPublicProfile.uid, ReportedProfile.uid,
                        Overlord.Instance.LastJoinedRoom,
                        InputField_WebGL.text,
                        OnReportUserComplete,
                        OnReportUserError));
                }
                break;
        }

        ScreenShotBytes = null;
        TextDisplay.text = string.Empty;
    }
    
    /// <summary>
    /// The response is parsed as JSON: a status of "success" is still treated as a report success.
    /// A status of "error" logs msg and shows it only on mobile, and any other status is ignored.
    /// </summary>
    private void OnReportUserError(object obj)
    {
        Util.Log("OnReportUserError " + obj);
        JSONNode reportAnswer = JSON.Parse(obj.ToString());
        
        JSONNode statusNode = reportAnswer["status"];
        if( statusNode == "success")
        {
            SuccessfullReportUser();
        }
        else if( statusNode == "error")
        {
            JSONNode errorNode = reportAnswer["msg"];
            Log(errorNode);

            switch (Application.platform)
            {
                    case RuntimePlatform.IPhonePlayer:
                    case RuntimePlatform.Android:
                        AndroidMessage.Create("ERROR", (string)errorNode);
                        break;
                    case RuntimePlatform.WindowsEditor:
                    case RuntimePlatform.OSXEditor:
                    case RuntimePlatform.WebGLPlayer:
                        break;
            } 
        }
    }

    private void OnReportUserComplete(object obj)
    {
        Log("OnReportUserComplete " + obj);
        SuccessfullReportUser();
    }

    /// <summary>
    /// Closes the UI first, then shows a popup naming the reported player.
    /// </summary>
    private void SuccessfullReportUser()
    {
        GameGUI.Instance.ChangeUIStateToNone();
        AndroidMessage.Create("Report", "Player " + ReportedProfile.username + " has been reported!");
    }

    /// <summary>
    /// Clears both fields and opens an ASCII-capable keyboard with empty starting text.
    /// </summary>
    public void OpenKeyboard()
    {
        Log("Open Keyboard");
        TextDisplay.text = InputField_WebGL.text = string.Empty;
        MobileSoftKeyboard = TouchScreenKeyboard.Open(TextDisplay.text, TouchScreenKeyboardType.ASCIICapable);
    }
    
    private void Log(object obj)
    {
        Util.Log("Report User Screen: " + obj);
    }
}
