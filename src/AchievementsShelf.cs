using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The row of a profile's recent achievements; the profile screen puts the images under
/// RectTransformComponent and lists them in RecentAchievements.
/// </summary>
public class AchievementsShelf : MonoBehaviour
{
    private List<AchievementImage> _recentAchievements;
    private RectTransform _rectTransformComponent;

    public List<AchievementImage> RecentAchievements
    {
        get { if (_recentAchievements == null) _recentAchievements = new List<AchievementImage>(); return _recentAchievements; }
        set { _recentAchievements = value; }
    }

    public RectTransform RectTransformComponent
    {
        get { if (_rectTransformComponent == null) _rectTransformComponent = GetComponent<RectTransform>(); return _rectTransformComponent; }
        set { _rectTransformComponent = value; }
    }

    /// <summary>
    /// Destroys the shown images.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < RecentAchievements.Count; i++)
        {
            if (RecentAchievements[i] != null) Destroy(RecentAchievements[i].gameObject);
        }
        RecentAchievements.Clear();
    }
}
