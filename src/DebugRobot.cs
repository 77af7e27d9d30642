using System;
using UnityEngine;

/// <summary>
/// Reports errors to whoever listens on SendLog; Overlord posts them to the debug log server.
/// </summary>
public static class DebugRobot {
    /// <summary>
    /// Context, stack trace and log type of the error.
    /// </summary>
    public static event Action<string, string, LogType?> SendLog;

    public static void Notify(Exception exception) {
        if (SendLog != null) {
            SendLog(exception.Message, exception.StackTrace ?? Environment.StackTrace, LogType.Exception);
        }
    }
}
