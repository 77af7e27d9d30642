using UnityEngine;

/// <summary>
/// Shows the share notices of achievements: one ShareNotification per call, closed by its own
/// close button.
/// </summary>
public class SharesNotificationController : MonoBehaviour {
    private static SharesNotificationController _instance;

    public GameObject NotificationPrefab;
    public Transform NotificationsContainer;

    public static SharesNotificationController Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<SharesNotificationController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The notice is for the local user's latest recent achievement, or the welcome achievement
    /// when there is none.
    /// </summary>
    public void CreateNotification() {
        string achievementId = DataValues.ACHIEVEMENT_WELCOME;
        if (LocalUserData.UserPublicProfile != null && LocalUserData.UserPublicProfile.recent_achievements != null && LocalUserData.UserPublicProfile.recent_achievements.Count > 0) {
            achievementId = LocalUserData.UserPublicProfile.recent_achievements[LocalUserData.UserPublicProfile.recent_achievements.Count - 1] as string;
        }

        GameObject notificationObject = SRInstantiate.Instantiate(NotificationPrefab);
        notificationObject.transform.SetParent(NotificationsContainer);
        notificationObject.transform.localScale = Vector3.one;

        ShareNotification notification = notificationObject.GetComponent<ShareNotification>();
        notification.Info = new ShareInfo { ID = achievementId, Reward = string.Empty };
        notification.OnCloseAction = OnNotificationClose;
    }

    private void OnNotificationClose(ShareNotification notification) {
        Destroy(notification.gameObject);
    }
}
