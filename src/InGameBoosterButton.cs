/*
 * Controls one in-game booster button. Every frame it enables or greys out the button based on the
 * turn and the ball's state. A press either opens the booster shop or applies the booster to the
 * player's ball or to the hit button. While enabled, it also listens for turn changes to refresh
 * the chip button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameBoosterButton : MonoBehaviour
{
    public BoostersInfo.BoosterType boosterType;

    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private HitButton hitButton;

    private bool isSelected;


    private void Awake()
    {
        SetSelectedState(false);
    }

    private void OnEnable()
    {
        MatchManager.onTurnChanged += TurnWasChanged;
    }

    private void Update()
    {
        if (MatchInfo.ItIsSingleplayer)
        {
            if(boosterType == BoostersInfo.BoosterType.speedBoost)
            {
                // The speed boost is usable only on the player's turn, after the ball has been
                // shot. In multiplayer, the boosters panel's hasSpeed flag must also be clear.
                SetButtonInteractable(MatchManager.ItIsMyTurn && BallsManager.MyBall.isShot);
            }
        }
        else if(boosterType == BoostersInfo.BoosterType.speedBoost)
        {
            SetButtonInteractable(MatchManager.ItIsMyTurn && BallsManager.MyBall.isShot && !MultiPlayerBoostersPanel.Instance.hasSpeed);
        }

        if (boosterType == BoostersInfo.BoosterType.restart)
        {
            // Restart and chip follow the same rule: usable only on the player's turn, while the
            // ball can be hit and before it is shot.
            SetButtonInteractable(MatchManager.ItIsMyTurn && MatchManager.BallCanBeHit && !BallsManager.MyBall.isShot);
        }

        if (boosterType == BoostersInfo.BoosterType.chipBall)
        {
            SetButtonInteractable(MatchManager.ItIsMyTurn && MatchManager.BallCanBeHit && !BallsManager.MyBall.isShot);
        }
    }

    public void TriggerBooster()
    {
        // In single player, with no boosters left and the UnlimitedBoosters pref not equal to 1,
        // the press opens the booster shop and nothing is applied.
        if (MatchInfo.ItIsSingleplayer && StoreManager.instance.Boosters <= 0 && PlayerPrefs.GetInt("UnlimitedBoosters") != 1)
        {
            GameController.Instance.BoosterShop(true);
            return;
        }


        SetSelectedState(!isSelected);

        switch (boosterType)
        {
            case BoostersInfo.BoosterType.chipBall:
                hitButton.SetChipActive();
                break;
            case BoostersInfo.BoosterType.restart:
                // Restart acts only once at least one hit has been counted. Otherwise the press
                // only flips the selected flag.
                if (BallBehaviour.noOfHits >= 1)
                {
                    BallsManager.MyBall.ActiveRestartBooster();
                }
                break;
            case BoostersInfo.BoosterType.speedBoost:
                BallsManager.MyBall.ActivateSpeedUpBooster();
                break;
            case BoostersInfo.BoosterType.stopBall:
                BallsManager.MyBall.ActivateStopBallBooster();
                break;
        }
    }

    public void SetButtonActive(bool state)
    {
        gameObject.SetActive(state);
    }

    private void TurnWasChanged()
    {
        // Only the chip button reacts here. Update recomputes every type again on the next frame.
        if (boosterType == BoostersInfo.BoosterType.chipBall)
        {
            SetButtonInteractable(MatchManager.ItIsMyTurn);
        }
    }

    /// <summary>
    /// A non-interactable button is drawn at half opacity.
    /// </summary>
    private void SetButtonInteractable(bool state)
    {
        canvasGroup.interactable = state;
        canvasGroup.alpha = state ? 1f : 0.5f;
    }

    private void SetSelectedState(bool state)
    {
        isSelected = state;
    }

    private void OnDisable()
    {
        MatchManager.onTurnChanged -= TurnWasChanged;
    }
}
