/*
 * The fields are assigned in the Unity inspector. A field left unassigned stays null, and
 * Instantiate throws when it is given null.
 */
using UnityEngine;

/// <summary>
/// The prefabs the scripts instantiate at run time, loaded from Resources under ASSET_NAME.
/// </summary>
public class PrefabData : ScriptableObject {
    /// <summary>
    /// Must equal the asset's file name inside a Resources folder, because the asset is found by
    /// this name.
    /// </summary>
    public const string ASSET_NAME = "PrefabData";

    public GameObject SFSConnectorPrefab;
    public GameObject EventSystem;
    public GameObject LoadingScreenPrefab;
    public GameObject LockScreenPrefab;
    public GameObject RewardCurrencySplahPrefab;
    public GameObject PiecePrefab;
    public GameObject StackedPiecesPile;
    public GameObject ItemImagePrefab;
    public GameObject CreditItemViewPrefab;
    public GameObject TutorialSubscreen;
    public GameObject TutorialText_Welcome;
    public GameObject TutorialText_Combinations;
    public GameObject TutorialText_Melds;
    public GameObject TutorialText_Breaks;
    public GameObject TutorialText_Exchanges;
    public GameObject TutorialText_Points;
    public GameObject TutorialText_Steals;
    public GameObject TutorialText_Closing;

    /// <summary>
    /// Only logs that the asset is present and does not load or check any prefab.
    /// </summary>
    public void DataLoaded() {
        Util.Log(ASSET_NAME + " loaded");
    }
}
