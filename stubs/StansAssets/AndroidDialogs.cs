// Stand-in for Stan's Assets' Android native dialogs: the message box and the rate-us popup, recorded instead of shown; the popup answers on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class GooglePlayConnectionResult {
    public int code;
    public bool IsSuccess { get { return code == 0; } }
}

public class AndroidMessage {
    // Every message asked for, in order.
    public static readonly List<AndroidMessage> Shown = new List<AndroidMessage>();

    public string Message { get; private set; }

    public static AndroidMessage Create(string title, string message) {
        var popup = new AndroidMessage { Message = message };
        Shown.Add(popup);
        Debug.Log("AndroidMessage: " + title + " - " + message);
        return popup;
    }
}

public class AndroidRateUsPopUp {
    // Every popup asked for, in order.
    public static readonly List<AndroidRateUsPopUp> Shown = new List<AndroidRateUsPopUp>();
    // The button the player presses; a test may change it.
    public static AndroidDialogResult Answer = AndroidDialogResult.REMIND;

    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidRateUsPopUp Create(string title, string message, string url) {
        var popup = new AndroidRateUsPopUp();
        Shown.Add(popup);
        Debug.Log("AndroidRateUsPopUp: " + title + " - " + message);
        EngineHost.OnFrame += popup.Close;
        return popup;
    }

    private void Close() {
        EngineHost.OnFrame -= Close;
        if (ActionComplete != null) ActionComplete(Answer);
    }
}
