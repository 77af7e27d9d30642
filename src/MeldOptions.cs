/*
 * Controls the meld button bar: end game, meld, undo, done and declare trump. Awake records the
 * container's start position, shows the containers, subscribes to the in-game state and undo count
 * events, wires the buttons and then hides them all. Which buttons show follows the state. In
 * IDLE, or in DISCARD when it isn't the client's turn, all are hidden. Otherwise DISCARD shows
 * Meld or Done depending on ClientMeldingPhase, and Undo shows while the undo count is positive.
 * Button handlers return early while a piece is grabbed, and the containers slide vertically with
 * DOTween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MeldOptions : MonoBehaviour
{
    #region Variables

    public RectTransform ImagesContainer;
    public RectTransform TextsContainer;

    public ButtonTextPair EndGameButtonTextPair;
    public ButtonTextPair MeldButtonTextPair;
    public ButtonTextPair UndoMeldButtonTextPair;
    public ButtonTextPair DoneMeldButtonTextPair;
    public ButtonTextPair DeclareTrumpButtonTextPair;

    public float DefaultSizeX;
    
    private bool _canDeclareTrump;

    private Vector2 _imagesContainerStartingPosition;

    #endregion
    
    #region Properties

    public bool CanDeclareTrump
    {
        get => _canDeclareTrump;
        set => _canDeclareTrump = value;
    }

    #endregion

    #region MonoCallbacks

    private void Awake()
    {
        // The position is stored before anything moves the container, so
        // AnimateVertical_ToStartingPosition can return to it; TableManager.Init sets a new
        // position from its Start.
        _imagesContainerStartingPosition = ImagesContainer.anchoredPosition;
        
        Show();
        DefaultSizeX = ImagesContainer.sizeDelta.x;
        
        EventManager.AddEventListener(EventManager.IN_GAME_STATE, OnInGameStateChange);
        EventManager.AddEventListener(EventManager.UNDO_ACTIONS_COUNT_CHANGE, OnUndoActionModified);
        
        EndGameButtonTextPair.ButtonComponent.onClick.AddListener(OnEndGameClick);
        MeldButtonTextPair.ButtonComponent.onClick.AddListener(OnMeldClick);
        UndoMeldButtonTextPair.ButtonComponent.onClick.AddListener(OnUndoClick);
        DoneMeldButtonTextPair.ButtonComponent.onClick.AddListener(OnDoneClick);
        DeclareTrumpButtonTextPair.ButtonComponent.onClick.AddListener(OnDeclareTrump);

        // Every button starts hidden until a state or undo count event shows it.
        HideAllButtons();
    }

    private void OnEndGameClick()
    {
        LocalEventDispatcher.DispatchEvent(EventManager.END_GAME);
    }

    #endregion
    
    public void HideAllButtons()
    {
        Log("HideAllButtons...");
        
        UndoMeldButtonTextPair.Hide();
        MeldButtonTextPair.Hide();
        DoneMeldButtonTextPair.Hide();
        DeclareTrumpButtonTextPair.Hide();
        EndGameButtonTextPair.Hide();
    }

    public void CheckCurrentInGameState()
    {
        OnInGameStateChange(GameGUI.Instance.CurrentInGameState);
    }
    
    private void OnDeclareTrump()
    {
        // The handler is ignored while a piece is held, so no request is sent in the middle of a
        // drag.
        if(GameGUI.Instance.GrabbedPiece != null){ return; }

        Overlord.Instance.SendRequestDeclareTrump();
        
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.Tap_SoundKey);
    }

    

    private void OnUndoActionModified(object arg0)
    {
        // The event argument must be a boxed int undo count, or the cast throws.
        Log("OnUndoActionModified: " + (int)arg0);
        
        if((int)arg0 > 0)
        {
            UndoMeldButtonTextPair.Show();
        }
        else
        {
            UndoMeldButtonTextPair.Hide();
        }
    }

    

    public void OnDoneClick()
    {
        Log("OnDoneClick...", Color.red);
        
        if(GameGUI.Instance.GrabbedPiece != null){ return; }

        // Done ends the client's melding phase. In DISCARD the Meld button returns so melding can
        // begin again.
        LocalEventDispatcher.DispatchEvent_ResetPieceColor();
        
        GameGUI.Instance.ClientMeldingPhase = false;
        DoneMeldButtonTextPair.Hide();
        
        if ( GameGUI.Instance.CurrentInGameState == InGameStateHandler.InGameState.DISCARD)
        {
            MeldButtonTextPair.Show();
        }
        
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.Tap_SoundKey);
    }
    
    

    void OnUndoClick()
    {
        Log("OnUndoClick...", Color.red);

        if(GameGUI.Instance.GrabbedPiece != null){ return; }
        
        GameGUI.Instance.UndoLastAction();

        // Once no undo actions remain, an open melding phase closes as if Done were pressed. Piece
        // colours reset whether or not a phase was open.
        if (GameGUI.Instance.GetUndoActions() <= 0)
        {
            if (GameGUI.Instance.ClientMeldingPhase)
            {
                GameGUI.Instance.ClientMeldingPhase = false;
                DoneMeldButtonTextPair.Hide();
                MeldButtonTextPair.Show();
            }
            
            LocalEventDispatcher.DispatchEvent_ResetPieceColor();
        }
        
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.Tap_SoundKey);
    }

    void OnMeldClick()
    {
        Log("OnMeldClick...", Color.red);
        
        if(GameGUI.Instance.GrabbedPiece != null){ return; }

        // GameGUI prepares the board for melding; the Done button appears on the next DISCARD
        // state event, when ClientMeldingPhase is true.
        GameGUI.Instance.ReadyBoardForMelding();
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.Tap_SoundKey);
    }
    
    private void Log(object obj, Color color = default(Color))
    {
        // default(Color) is all zeros, so passing that exact colour logs without a colour.
        if (color != default(Color))
        {
            Util.Log($"MeldOptions {obj}", color);
        }
        else
        {
            Util.Log($"MeldOptions {obj}");
        }
    }

    private void OnInGameStateChange(object arg0)
    {
        
        // The argument must be a boxed InGameState, so CheckCurrentInGameState passes GameGUI's
        // current state the same way.
        switch ((InGameStateHandler.InGameState)arg0)
        {
            case InGameStateHandler.InGameState.DRAW:
                // DRAW hides three buttons but leaves Undo and End Game as they were.
                DoneMeldButtonTextPair.Hide();
                MeldButtonTextPair.Hide();
                DeclareTrumpButtonTextPair.Hide();
                break;
            
            case InGameStateHandler.InGameState.DISCARD:
                if (!GameGUI.Instance.ConfirmClientTurn())
                {
                    HideAllButtons();
                    return;
                }
                
                // End Game is offered only when melding is allowed and the board holds more than
                // BREAK_DISCARD_STACK_LESS + 1 pieces. For example, with a value of 2, at least 4
                // pieces are needed.
                if(Overlord.Instance.MatchData.CanMeld && GameGUI.Instance.GetBoardNoOfPieces() > DataValues.BREAK_DISCARD_STACK_LESS + 1)
                {
                    EndGameButtonTextPair.Show();
                }            

                if (GameGUI.Instance.ClientMeldingPhase)
                {
                    DoneMeldButtonTextPair.Show();
                }
                else
                {
                    MeldButtonTextPair.Show();
                }
                
                break;
            case InGameStateHandler.InGameState.IDLE:
                HideAllButtons();
                break;
            // MELD leaves every button as it is.
            case InGameStateHandler.InGameState.MELD:
                break;
        }
    }

    void CheckCanDeclareTrump()
    {

        
    }

   

    public void Show()
    {
        ImagesContainer.gameObject.SetActive(true);
        TextsContainer.gameObject.SetActive(true);
    }

    public void Hide()
    {
        ImagesContainer.gameObject.SetActive(false);
        TextsContainer.gameObject.SetActive(false);
    }

    public void AnimateVertical_ToStartingPosition()
    { 
        AnimateVertical(_imagesContainerStartingPosition.y, DataValues.DEFAULT_ANIM_SPEED);
    }
    
    
    
    public void AnimateVertical(float toPosition, float animSpeed)
    {
        // Both containers tween to the same y with InOutQuint easing, with animSpeed used as the
        // tween duration.
        ImagesContainer.DOAnchorPosY(toPosition, animSpeed).SetEase(Ease.InOutQuint);
        TextsContainer.DOAnchorPosY(toPosition, animSpeed).SetEase(Ease.InOutQuint);
    }
}
