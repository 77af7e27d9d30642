using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Synevo or chips symbol beside a price or a reward. The small symbols come from SpriteData;
/// where a big one is required (the reward splash) the symbol's own big sprites are used.
/// </summary>
public class CurrencySymbol : MonoBehaviour
{
    /// <summary>
    /// The image showing the symbol; the reward splash also puts item sprites in it.
    /// </summary>
    public Image Contaier;
    public Sprite SynevoBigSprite;
    public Sprite ChipsBigSprite;

    private bool _isSynevo;
    private bool _requireBig;

    public bool IsSynevo
    {
        get { return _isSynevo; }
        set { _isSynevo = value; UpdateSprite(); }
    }

    public bool RequireBig
    {
        get { return _requireBig; }
        set { _requireBig = value; UpdateSprite(); }
    }

    private void UpdateSprite()
    {
        if (_requireBig) Contaier.sprite = _isSynevo ? SynevoBigSprite : ChipsBigSprite;
        else Contaier.sprite = _isSynevo ? Overlord.SpriteData.Lobby_SynevoSymbSprite : Overlord.SpriteData.Lobby_ChipsSymbSprite;
    }
}
