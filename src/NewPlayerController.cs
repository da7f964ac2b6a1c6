/*
 * Steps an intro through three panels, one per button press, then stores two PlayerPrefs flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class NewPlayerController : MonoBehaviour
{
	public GameObject StepOneContain;
	public GameObject StepTwoContain;
	public GameObject StepThreeContain;
	public Text finalText;

	public int pressNum;

	// Use this for initialization
	void Start () {
		pressNum = 0;
	}
	
	public void ButtonPressed(){
		if (pressNum == 0) {
			StepOneContain.SetActive(false);
			StepTwoContain.SetActive(true);
			pressNum = 1;
		} else if (pressNum == 1) {
			print("step 2");
			StepTwoContain.SetActive(false);
			StepThreeContain.SetActive(true);
			pressNum = 2;
		} else {
			// From step three onward each press rewrites both flags to 1; pressNum stays at 2, so
			// the panels no longer change.
			PlayerPrefs.SetInt("launchInt", 1);
			PlayerPrefs.SetInt("addStar", 1);
		}
	}
}
