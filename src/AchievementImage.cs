using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement's badge. It starts locked (dimmed) until Unlock; LoadImage fetches the badge
/// by ID.
/// </summary>
[RequireComponent(typeof(Image))]
public class AchievementImage : MonoBehaviour
{
    private static readonly Color LockedColor = new Color(0.3f, 0.3f, 0.3f, 0.6f);

    public string ID;

    private Image _image;

    private Image Image
    {
        get { if (_image == null) _image = GetComponent<Image>(); return _image; }
    }

    void Awake()
    {
        Lock();
    }

    public void Lock()
    {
        Image.color = LockedColor;
    }

    public void Unlock()
    {
        Image.color = Color.white;
    }

    /// <summary>
    /// Cached under ACHIEVEMENT_KEY plus the ID, as the share notices read it; used again as the
    /// loader's success callback. A failed load keeps the prefab's sprite.
    /// </summary>
    public void LoadImage()
    {
        if (!this || string.IsNullOrEmpty(ID)) return;
        Sprite _sprite = null;
        if (Overlord.AssetDictionary.TryGetValue(DataValues.ACHIEVEMENT_KEY + ID, out _sprite)) Image.sprite = _sprite;
        else AssetLoader.RequestLocalFile(DataValues.ACHIEVEMENT_URL + ID + DataValues.PNG_EXT, DataValues.ACHIEVEMENT_KEY + ID, null, LoadImage);
    }

    /// <summary>
    /// Pops the badge in from nothing.
    /// </summary>
    public void EnterViewport()
    {
        transform.DOKill();
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, DataValues.SCREEN_ANIM_DELAY).SetEase(Ease.InOutBack);
    }
}
