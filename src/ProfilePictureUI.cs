using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A user's avatar with the item worn over it. The items shop's picture previews the selected shop
/// item in ItemImage (PROFILE_PREVIEW_ITEM_CHANGE); the item the user selects to wear replaces it
/// (PROFILE_ITEM_CHANGE).
/// </summary>
public class ProfilePictureUI : MonoBehaviour
{
    public Image ProfilePicture;
    public Image ItemImage;

    void Awake()
    {
        EventManager.AddEventListener(EventManager.PROFILE_PREVIEW_ITEM_CHANGE, OnPreviewItemChange);
        EventManager.AddEventListener(EventManager.PROFILE_ITEM_CHANGE, OnPreviewItemChange);
    }

    void OnPreviewItemChange(object arg0)
    {
        ItemImage.sprite = (Sprite)arg0;
    }
}
