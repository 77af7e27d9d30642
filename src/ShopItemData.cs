/// <summary>
/// What a ShopItem shows: the item's id and icons, and whether the user owns it. The profile's
/// items carry only the id; their icons are found in the session's shop list.
/// </summary>
public class ShopItemData
{
    public int ID;
    public string SmallURL;
    public string BigURL;
    public bool UserOwned;
    public bool IsPermanent;
}
