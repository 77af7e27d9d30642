using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The profile's achievements tab: a badge for every achievement of the game, unlocked where the
/// shown profile (SelectedProfile) has it. The badges are made the first time the tab opens.
/// </summary>
public class Achievements_ProfileSectionUI : ProfileSectionUI
{
    public ScrollRect AchievementsScrollRect;
    // Prefab
    public GameObject AchievementPrefab;

    private List<AchievementImage> _achievementImages;

    public override void EnterViewport(Action completeAction = null)
    {
        base.EnterViewport(completeAction);
        if (_achievementImages == null) Populate();

        for (int i = 0; i < _achievementImages.Count; i++)
        {
            if (SelectedProfile != null && SelectedProfile.achievements != null && SelectedProfile.achievements.Contains(_achievementImages[i].ID)) _achievementImages[i].Unlock();
            else _achievementImages[i].Lock();
            _achievementImages[i].EnterViewport();
        }
    }

    void Populate()
    {
        _achievementImages = new List<AchievementImage>();
        for (int i = 0; i < DataValues.ACHI_DICTIONARIES.Count; i++)
        {
            foreach (string _id in DataValues.ACHI_DICTIONARIES[i].Keys)
            {
                GameObject go = Instantiate(AchievementPrefab);
                go.transform.SetParent(AchievementsScrollRect.content);
                go.transform.localScale = Vector3.one;
                AchievementImage _image = go.GetComponent<AchievementImage>();
                _image.ID = _id;
                _image.LoadImage();
                _achievementImages.Add(_image);
            }
        }
    }
}
