/*
 * Shows a hint that the opponent used a booster. The booster type picks the text, then an animator
 * trigger plays the hint. Other code reaches the panel through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterHintsPanel : MonoBehaviour
{
	[SerializeField]
	private Animator myAnimator;
	[SerializeField]
	private Text hintText;

	public static BoosterHintsPanel Instance;

	private void Awake()
	{
		Instance = this;
	}

	public void ShowBoosterUsageHint(BoostersInfo.BoosterType boosterType)
	{
		// A booster type not listed here keeps the previous text, but the trigger below still
		// fires.
		switch (boosterType)
		{
			case BoostersInfo.BoosterType.chipBall:
				hintText.text = "Opponent used Chip Ball booster!";
				break;
			case BoostersInfo.BoosterType.speedBoost:
				hintText.text = "Opponent used Speed Up booster!";
				break;
			case BoostersInfo.BoosterType.restart:
				hintText.text = "Opponent used Restart Ball booster!";
				break;
		}

		myAnimator.SetTrigger("showHint");
	}
}
