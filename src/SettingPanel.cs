/*
 * Backs the settings panel: outside links, a sound-effects slider and a restore-purchases button.
 * At start the saved SFX volume is applied, slider changes set the volume live, and ExitSound
 * stores it in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour {

	public static SettingPanel instance;

	public Slider soundSlider;
	public float soundVolume;

	public SettingPanel()
	{
		instance = this;
	}


	public void MoreGames(){
		Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789");		
	}

	public void CallBlog()
	{
		Application.OpenURL("http://blog.examplestudio.example");
	}

	public void CallFacebook()
	{
		Application.OpenURL("http://www.facebook.com/ExampleStudio");
	}

	public void CallTwitter()
	{
		Application.OpenURL("http://twitter.com/ExampleStudio");
	}

	public void CallSeeds(){
		Application.OpenURL("http://www.playseeds.com/our-story/#story");
	}

	void Start()
	{
		if(PlayerPrefs.HasKey("SFX")){
			soundVolume = PlayerPrefs.GetFloat ("SFX");
			AudioController.SetCategoryVolume("SFX",soundVolume);
		} else {
			// With no saved value, the slider starts at the current category volume.
			soundVolume = AudioController.GetCategoryVolume("SFX");
		}
		soundSlider.value=soundVolume;
		// The listener is added after the value is set, so that first assignment does not fire it.
		soundSlider.onValueChanged.AddListener(delegate {
			ValueSoundCheck ();
		});
	}

	public void ValueSoundCheck(){
		AudioController.SetCategoryVolume("SFX",soundSlider.value);
		print ("Souind SLide is " + soundSlider.value);
	}

	public void ExitSound(){
		PlayerPrefs.SetFloat ("SFX",soundSlider.value);
	}
		
	/// <summary>
	/// RestoreNum 0 sends restored items through the purchaser's restore branch, which only sets
	/// the unlimited, no-ads and double-lives flags; off Apple platforms RestorePurchases only
	/// logs.
	/// </summary>
	public void Restore(){
		PlayerPrefs.SetInt ("RestoreNum", 0);
		Purchaser.instance.RestorePurchases ();
	}
}
