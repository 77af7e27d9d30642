// Stand-in for Stan's Assets' Google Cloud push service: starting does nothing; no push ever arrives.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class GoogleCloudMessageService : Singleton<GoogleCloudMessageService> {
    public static Action<string, Dictionary<string, object>> ActionGCMPushLaunched;

    public event Action<OSNotification> OnOneSignalNotificationReceived;

    public void Init() { }
}
