// Stand-in for the OneSignal push SDK: records registration and posted notifications, gives a stand-in player id, and answers each post with success.
using System.Collections.Generic;

public class OSNotification { }

public static class OneSignal {
    public const string StandInPlayerId = "00000000-0000-4000-8000-000000000001";

    public delegate void IdsAvailableCallback(string playerID, string pushToken);
    public delegate void OnPostNotificationSuccess(Dictionary<string, object> response);
    public delegate void OnPostNotificationFailure(Dictionary<string, object> response);

    public static bool Registered { get; private set; }
    // Every notification asked for, in order.
    public static readonly List<Dictionary<string, object>> Posted = new List<Dictionary<string, object>>();

    public static void RegisterForPushNotifications() {
        Registered = true;
    }

    public static void IdsAvailable(IdsAvailableCallback callback) {
        callback(StandInPlayerId, "standin-push-token");
    }

    public static void PostNotification(Dictionary<string, object> data, OnPostNotificationSuccess onSuccess, OnPostNotificationFailure onFailure) {
        Posted.Add(data);
        int recipients = data.TryGetValue("include_player_ids", out object ids) && ids is ICollection<string> list ? list.Count : 0;
        if (onSuccess != null) onSuccess(new Dictionary<string, object> { { "id", "notification-" + Posted.Count }, { "recipients", recipients } });
    }
}
