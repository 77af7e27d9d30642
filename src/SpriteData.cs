/*
 * Other scripts read these sprites through Overlord.SpriteData; ShopItem and UserHolder use them
 * as fallback images while real ones load or when loading fails.
 */
using UnityEngine;

/// <summary>
/// The sprites the scripts assign at run time, loaded from Resources under ASSET_NAME.
/// </summary>
public class SpriteData : ScriptableObject {
    public const string ASSET_NAME = "SpriteData";

    public Sprite PieceOwnerClientSprite;
    public Sprite PieceOwnerOpponentSprite;
    /// <summary>
    /// ShopItem shows this when an item has no icon URL or its load fails; UserHolder shows it as a
    /// seat's item until the seat's icon is found.
    /// </summary>
    public Sprite DefaultItemSprite;
    /// <summary>
    /// UserHolder resets a seat's picture to this on every profile change, before any avatar is
    /// found.
    /// </summary>
    public Sprite Popups_DefaultUserAvatarSprite;
    public Sprite Popups_DefaultCountrySprite;
    public Sprite Lobby_ChipsSymbSprite;
    public Sprite Lobby_SynevoSymbSprite;
    public Sprite EnglishSprite_Active;
    public Sprite EnglishSprite_InActive;
    public Sprite TurkishSprite_Active;
    public Sprite TurkishSprite_InActive;
    public Sprite SpanishSprite_Active;
    public Sprite SpanishSprite_InActive;
    public Sprite DeutchSprite_Active;
    public Sprite DeutchSprite_InActive;
    public Sprite RussianSprite_Active;
    public Sprite RussianSprite_InActive;
    public Sprite RomanianSprite_Active;
    public Sprite RomanianSprite_InActive;

    /// <summary>
    /// Only logs the asset's name; it changes no state.
    /// </summary>
    public void DataLoaded() {
        Util.Log(ASSET_NAME + " loaded");
    }
}
