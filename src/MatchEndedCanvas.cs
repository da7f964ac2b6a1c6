/*
 * Shows the multiplayer end-of-match window for a win or a draw, using one window object for both.
 * A draw window must stay up for at least drawWindowMinTime seconds. Update counts the timer down,
 * and a hide request that arrives earlier waits in a coroutine until the timer reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MatchEndedCanvas : MonoBehaviour
{
    [SerializeField]
    private WinGameWindow multiplayerWinWindow;

	private float drawWindowMinTime = 1.0f;
	private float drawWindowTimer = 0f;

	private bool winIsShown = false;
	private bool drawIsShown = false;

	public static MatchEndedCanvas Instance;

    public bool WinWindowIsActive
    {
        get
        {
            return multiplayerWinWindow.gameObject.activeSelf;
        }
    }

    private void Awake()
	{
		Instance = this;

		winIsShown = false;
		drawIsShown = false;
	}

	private void OnEnalbe()
	{
		drawWindowTimer = 0f;
	}

	private void Update()
	{
		if(drawWindowTimer > 0f)
		{
			drawWindowTimer -= Time.deltaTime;
			
			if(drawWindowTimer <= 0f)
			{
				drawWindowTimer = 0f;
			}
		}
	}

    public void ShowWinWindow(bool shouldShow, bool iWon, int winReasonNumber, int currentMatch, int maxNumberOfMatches)
	{
		// A hide request is ignored when this method has not shown the win window.
		if (!winIsShown && !shouldShow)
		{
			return;
		}

        string description = string.Empty;

        // Win reason 1 leaves the description empty. Any other number is cast to a WinReason and
        // looked up.
        if (winReasonNumber != 1)
        {
            description = MatchWinningLogic.GetDescription(iWon, (MatchWinningLogic.WinReason)winReasonNumber);
        }

        multiplayerWinWindow.SetActive(shouldShow);
		winIsShown = shouldShow;
		
		if (shouldShow)
		{
			multiplayerWinWindow.Init(iWon, description, false,currentMatch,maxNumberOfMatches);
		}
	}

    public void ShowWinWindow(bool shouldShow)
    {
        ShowWinWindow(shouldShow, false, 0, 0, 0);
    }

	public void ShowDrawWindow(bool shouldShow)
	{
		if(!drawIsShown && !shouldShow)
		{
			return;
		}

        if(shouldShow)
		{
			drawWindowTimer = drawWindowMinTime;
			multiplayerWinWindow.InitDraw();
		}
		else if(drawWindowTimer > 0f)
		{
			StartCoroutine(CloseDraw());
			return;
		}
		
		multiplayerWinWindow.SetActive(shouldShow);
		drawIsShown = shouldShow;
	}

	private IEnumerator CloseDraw()
	{
		while(drawWindowTimer > 0f)
		{
			yield return null;
		}
		
		ShowDrawWindow(false);
	}
}
