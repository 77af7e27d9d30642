/*
 * Sets up and resets the game table's zones: doubles, discards, trump, stacked pile, meld options,
 * central bet, winning hand, and the sit-up/leave button. Each zone is found with FindObjectOfType
 * on first access and cached, or it can be assigned. Start runs Init, which hides the zones,
 * places the meld option bar above the discards area and calls SetTableToDefault. The other public
 * methods mostly forward show, hide and update calls to one zone.
 */
using System.Collections;
using RektTransform;
using UnityEngine;

public class TableManager : MonoBehaviour
{
    #region Variables 

    private DoublesZone _doublesZone;
    private DiscardsZone _discardsZone;
    private TrumpZone _trumpZone;
    private StackedPileZone _stackedCardsPileZone;
    private MeldOptions _meldOptions;
    private BetSum _betSum;
    private WinningHandView _winningHandView;

    public RectTransform MeldZonesContainer;

    private SitUpLeaveSceneButton _sitUpLeaveSceneButton;
    public RectTransform GameTableTransform;
    private bool _enableSwitchStatus;

    #endregion

    #region Properties

    #region Components

    public WinningHandView WinningHandView
    {
        get
        {
            // Unity's null check treats a destroyed object as null, so the scene is searched again
            // after the cached zone is destroyed. This applies to every lazy zone property here.
            if (_winningHandView == null)
            {
                _winningHandView = FindObjectOfType<WinningHandView>();
            }

            return _winningHandView;
        }
        set => _winningHandView = value;
    }


    public DoublesZone DoublesZone
    {
        get
        {
            if (_doublesZone == null)
            {
                _doublesZone = FindObjectOfType<DoublesZone>();
            }

            return _doublesZone;
        }
        set => _doublesZone = value;
    }

    public DiscardsZone DiscardsZone
    {
        get
        {
            if (_discardsZone == null)
            {
                _discardsZone = FindObjectOfType<DiscardsZone>();
            }

            return _discardsZone;
        }
        set => _discardsZone = value;
    }


    public TrumpZone TrumpZone
    {
        get
        {
            if (_trumpZone == null)
            {
                _trumpZone = FindObjectOfType<TrumpZone>();
            }

            return _trumpZone;
        }
        set => _trumpZone = value;
    }


    public StackedPileZone StackedCardsPileZone
    {
        get
        {
            if (_stackedCardsPileZone == null)
            {
                _stackedCardsPileZone = FindObjectOfType<StackedPileZone>();
            }

            return _stackedCardsPileZone;
        }
        set => _stackedCardsPileZone = value;
    }


    public MeldOptions MeldOptions
    {
        get
        {
            if (_meldOptions == null)
            {
                _meldOptions = FindObjectOfType<MeldOptions>();
            }

            return _meldOptions;
        }
        set => _meldOptions = value;
    }

    public BetSum BetSum
    {
        get
        {
            if (_betSum == null)
            {
                _betSum = FindObjectOfType<BetSum>();
            }

            return _betSum;
        }
        set => _betSum = value;
    }

    public bool EnableSwitchStatus
    {
        get => _enableSwitchStatus;
        set
        {
            _enableSwitchStatus = value;
            // Setting the flag also enables or disables the leave button, which triggers its lazy
            // lookup.
            SitUpLeaveSceneButton.ButtonComponent.interactable = _enableSwitchStatus;
        }
    }

    public SitUpLeaveSceneButton SitUpLeaveSceneButton
    {
        get
        {
            if (_sitUpLeaveSceneButton == null)
            {
                _sitUpLeaveSceneButton = FindObjectOfType<SitUpLeaveSceneButton>();
            }

            return _sitUpLeaveSceneButton;
        }
        set => _sitUpLeaveSceneButton = value;
    }


    #endregion

    #endregion

    #region MonoCallbacks

    private void Awake()
    {
        AddListeners();
    }
    
    private void AddListeners()
    {
        
    }
    
    

    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void Init()
    {
        // The leave button starts disabled until EnableSwitchStatus turns it on.
        SitUpLeaveSceneButton.ButtonComponent.interactable = false;
        DoublesZone.Hide();
        // The discards zone is reset before being hidden; its ImagesContainer height is read below
        // to place the meld bar.
        DiscardsZone.ResetToStartPosition();
        DiscardsZone.Hide();
        
        
        
        
        // The y value is the negative table height plus the scaled discards height plus
        // SMALL_OFFSET. For example, table 1000, discards 200 at scale 0.5 and offset 10 give
        // -890.
        MeldOptions.ImagesContainer.anchoredPosition = Vector2.up *
                                                       (-GameTableTransform.GetHeight() +
                                                        DiscardsZone.ImagesContainer.GetHeight() *
                                                        DiscardsZone.ImagesContainer.localScale.y +
                                                        Vector3.one.y * DataValues.SMALL_OFFSET);
        
        // The texts container takes the same y as the images container, so labels stay aligned
        // with their buttons.
        MeldOptions.TextsContainer.anchoredPosition = Vector2.up *
                                                      (-GameTableTransform.GetHeight() +
                                                       DiscardsZone.ImagesContainer.GetHeight() *
                                                       DiscardsZone.ImagesContainer.localScale.y +
                                                       Vector3.one.y * DataValues.SMALL_OFFSET);
        

        TrumpZone.Hide();

        StackedCardsPileZone.Hide();
        
        // SetTableToDefault hides the discards and doubles zones again and clears their contents,
        // then resets the pile count and the meld buttons.
        SetTableToDefault();
        SetDefaultCentralBet();
    }

    

    #endregion

    #region Discard Zone

    public void ShowDiscardsZone()
    {
        DiscardsZone.Show();
    }

    public void ShowObject(GameObject o)
    {
        Util.ShowObject(o);
    }
    
    public void ResetDiscardsLength()
    {
        // The discards are cleared except for the first one.
        DiscardsZone.ClearExceptFirst();
    }

    public void HideDiscardsZone()
    {
        DiscardsZone.Hide();
    }

    public void HideObject(GameObject o)
    {
        Util.HideObject(o);
    }

    public void UpdatePlayerDoubles(ArrayList clientDoubles)
    {
        DoublesZone.UpdatePlayerDoublesPieces(clientDoubles);
    }

    #endregion

    #region Trump Zone

    public void CheckCanDeclareTrump()
    {
        // This only stores the flag on MeldOptions; the Declare Trump button's visibility isn't
        // changed here.
        MeldOptions.CanDeclareTrump = Overlord.Instance.MatchData.ClientHasTrumpInStartingCards;
    }

    public void ShowTrumpZone()
    {
        TrumpZone.Show();
    }

    public void HideTrumpZone()
    {
        TrumpZone.Hide();
    }

    #endregion

    #region Stacked Cards Zone

    public void ShowStackedPileZone()
    {
        StackedCardsPileZone.Show();
    }

    public void HideStackedPileZone()
    {
        StackedCardsPileZone.Hide();
    }
    
    public void RestackCardsPile()
    {
        Util.Log("RestackCardsPile");
        StackedCardsPileZone.ShowAllImages();
    }

    public GameObject InstantiateRestackPile()
    {
        // The pile is parented to the table's parent as the last sibling, so the UI draws it above
        // the table. The caller receives and owns the object.
        GameObject restackPile = SRInstantiate.Instantiate(Overlord.PrefabData.StackedPiecesPile);

        restackPile.transform.SetParent(GameTableTransform.parent);
        restackPile.transform.localScale = Vector3.one;
        restackPile.transform.SetAsLastSibling();
        

        return restackPile;
    }

    public void SetDefaultDoublesZone()
    {
        DoublesZone.Hide();
        DoublesZone.ClearDoubles();
        DoublesZone.DeActivateRefuseButton();
    }

    public void UpdatePlayerDoublesCount(int totalDoublesBig, int totalDoublesSmall)
    {
        DoublesZone.UpdatePlayerDoublesCount(totalDoublesBig, totalDoublesSmall);
    }

    public void SetDefaultDiscardsZone()
    {
        DiscardsZone.Hide();
        DiscardsZone.ClearDiscards();
    }

    public void SetDefaultStackedPile()
    {
        
        // All pile images are shown before the zone is hidden, so the next Show displays a full
        // pile. The count then resets to TOTAL_NO_OF_PIECES.
        StackedCardsPileZone.ShowAllImages();
        StackedCardsPileZone.Hide();
        
        SetRemainingStackedPieces(DataValues.TOTAL_NO_OF_PIECES);
    }

    public void SetRemainingStackedPieces(int remainingPieces)
    {
        StackedCardsPileZone.RemainingPieces = remainingPieces;
    }

    public void SetDefaultMeldOptions()
    {
        MeldOptions.HideAllButtons();
    }

    public void SetTableToDefault()
    {
        SetDefaultDiscardsZone();
        SetDefaultDoublesZone();
        SetDefaultStackedPile();
        // Only the meld buttons are hidden; the meld bar's containers stay active.
        SetDefaultMeldOptions();
        SetDefaultWinningHand();
    }

    private void SetDefaultWinningHand()
    {
        WinningHandView.SetDefault();
    }

    public void SetDefaultLeaveButton()
    {
        if (LocalUserData.IsGuest)
        {
            // A guest's button moves to y = -200 and keeps its x position; other users get
            // ResetPosition.
            SitUpLeaveSceneButton.RectTransform.anchoredPosition = new Vector2(SitUpLeaveSceneButton.RectTransform.anchoredPosition.x, -200);
        }
        else
        {
            SitUpLeaveSceneButton.ResetPosition();
        }
    }

    private void SetDefaultCentralBet()
    {
        BetSum.Hide();
    }

    public void SetWinningHand()
    {
        WinningHandView.Show();
        // The view is shown first and then filled from the match data's winning hand.
        WinningHandView.Populate(Overlord.Instance.MatchData.WinningHand);
    }

    #endregion
}
