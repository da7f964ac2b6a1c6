/*
 * Runs the shot button as a two-press cycle. The first press starts a power bar that Update
 * bounces between 0 and 1, and the second press shoots the player's ball with the bar's current
 * value and dims the panel. Ball-stopped and turn-changed events show or hide the panel, depending
 * on whose turn it is and whether the ball can be hit. A chip toggle swaps the button's look
 * through animator triggers. A chip shot uses up a chip booster and returns the button to its
 * default look.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitButton : GameInputController
{
    [SerializeField]
    private Animator myAnimator;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private GameObject simpleHitButton;
    [SerializeField]
    private GameObject chipHitButton;

    [SerializeField]
    private Image backgroundBar;
    [SerializeField]
    private Image innerBar;
    [SerializeField]
    private float powerBarSpeed;
    [SerializeField]
    private float startFillAmount;
    [SerializeField]
    private float finalFillAmount;

    /// <summary>
    /// Counts presses in the current cycle. A value of 1 means the bar is running, and MakeAHit
    /// sets it back to 0 so the next press starts a new cycle.
    /// </summary>
    private int stage = 0;

    /// <summary>
    /// True means the next SetChipActive call shows the chip button. False means it shows the
    /// default button.
    /// </summary>
    private bool chipState = true;

    private bool shouldAnimateBar = false;
    private float barDirection = 1f;
    private float barValue;

    private void OnEnable()
    {
        BallBehaviour.onBallStopped += BallStopped;
        MatchManager.onTurnChanged += BallCanBeHitted;
    }

    private void Start()
    {
        BallCanBeHitted();
    }

    private void OnDisable()
    {
        BallBehaviour.onBallStopped -= BallStopped;
        MatchManager.onTurnChanged -= BallCanBeHitted;
    }

    public void SetChipActive()
    {
        if (chipState)
        {
            myAnimator.SetTrigger("ShowChipButton");
            chipState = false;
        }
        else
        {
            chipState = true;
            myAnimator.SetTrigger("ShowDefaultButton");
        }
    }

    public void HitButtonPressed(bool isChip)
    {
        if (!canWork)
        {
            return;
        }

        stage++;

        if (stage == 1)
        {
            StartBarMovement();
        }
        else
        {
            MakeAHit(isChip);

            if (isChip)
            {
                if (MatchInfo.ItIsSingleplayer)
                    InGameBoostersPanel.Instance.BoosterWasUsed(BoostersInfo.BoosterType.chipBall);
                else
                    MultiPlayerBoostersPanel.Instance.BoosterWasUsed(BoostersInfo.BoosterType.chipBall);

                // Setting this to false first makes SetChipActive take its else branch. The
                // default button comes back and chipState ends up true.
                chipState = false;
                SetChipActive();
            }
        }
    }

    public void StartBarMovement()
    {
        innerBar.gameObject.SetActive(true);

        barValue = 0;
        shouldAnimateBar = true;
    }

    public void StopBarMovement()
    {
        shouldAnimateBar = false;
        // The half-second delay keeps the stopped bar on screen briefly before HideButtonPanel
        // dims the panel.
        Invoke("HideButtonPanel", 0.5f);
    }

    private void HideButtonPanel()
    {
        canvasGroup.alpha = 0.1f;
        canvasGroup.interactable = false;
        innerBar.gameObject.SetActive(false);
    }

    public void ShowButtonPanel()
    {
        canvasGroup.alpha = 1f;
        canvasGroup.interactable = true;
    }

    private void MakeAHit(bool isChip)
    {
        StopBarMovement();
        stage = 0;
        // StopBarMovement only stops the updates, so barValue still holds the value shown at the
        // second press.
        BallsManager.MyBall.MakeShot(CameraManager.Instance.lookDirection, barValue, isChip);
        canvasGroup.interactable = false;
    }

    private void BallStopped(string ballOwnerId)
    {
        CheckHoleInOne();
        BallCanBeHitted();
    }

    private void CheckHoleInOne()
    {
        if (MatchInfo.ItIsSingleplayer)
        {
        }

    }

    private void BallCanBeHitted()
    {
        if (MatchManager.ItIsMyTurn && MatchManager.BallCanBeHit)
        {
            ShowButtonPanel();
        }
        else
        {
            HideButtonPanel();
        }
    }

    private void Update()
    {
        if (shouldAnimateBar)
        {
            // Example: with powerBarSpeed 2 at 60 fps, each frame moves the value by about 0.033,
            // so one sweep from 0 to 1 takes half a second. Clamping lands the value exactly on 1
            // or 0, which the equality checks below need in order to flip direction.
            barValue = Mathf.Clamp01(barValue + Time.deltaTime * powerBarSpeed * barDirection);

            if (barDirection == 1f && barValue == 1f)
            {
                barDirection = -1f;
            }
            else if (barDirection == -1f && barValue == 0f)
            {
                barDirection = 1f;
            }

            // Maps the 0–1 value into the fill range. For example, with start 0.2 and final 0.8, a
            // value of 0.5 gives 0.2 + 0.6 × 0.5 = 0.5.
            innerBar.fillAmount = startFillAmount + (finalFillAmount - startFillAmount) * barValue;
        }
    }
}
