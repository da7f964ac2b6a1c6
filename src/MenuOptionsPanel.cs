/*
 * Runs the in-game menu: it toggles the menu window, switches the "SFX" sound category on or off,
 * and passes exit requests on. The sound icon comes from the current SFX volume at Start and
 * changes with each toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOptionsPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject menuWindow;  
    [SerializeField]
    private GameObject menuPanel;   
    [SerializeField]
    private Image soundButtonSprite;
    [SerializeField]
    private Sprite SoundOnSprite;
    [SerializeField]
    private Sprite SoundOffSprite;


    void Start()
    {
        CheckSound();
    }
    public void MenuToggleButtonPressed()
    {
        // Both branches flip the window's active state.
        if (!menuWindow.activeSelf)
        {
            menuWindow.SetActive(!menuWindow.activeSelf);
        }
        else
        {

            menuWindow.SetActive(!menuWindow.activeSelf);
        }
    }


    private void CheckSound()
    {
        float currentVolume = AudioController.GetCategoryVolume("SFX");

        // A volume above 0.05 counts as on, so a volume of 0.03 shows the off sprite.
        if (currentVolume > 0.05f)
        {
            soundButtonSprite.sprite = SoundOnSprite; 
        }
        else
        {
            soundButtonSprite.sprite = SoundOffSprite;
        }
    }

    public void soundButton()
    {
        float currentVolume = AudioController.GetCategoryVolume("SFX");


        // This uses the same 0.05 threshold as CheckSound, so the icon matches the result: 0.5
        // becomes 0, and any volume at or below 0.05 becomes 0.5.
        if (currentVolume > 0.05f)
        {
            
            soundButtonSprite.sprite = SoundOffSprite;
            AudioController.SetCategoryVolume("SFX", 0.0f);
            // The value is saved under "SFX" in PlayerPrefs, but this class never reads it back.
            PlayerPrefs.SetFloat("SFX", 0.0f);
        }
        else
        {
            soundButtonSprite.sprite = SoundOnSprite;
            AudioController.SetCategoryVolume("SFX", 0.5f);
            PlayerPrefs.SetFloat ("SFX", 0.5f);
        }
    }


    public void ExitButtonPressed()
    {
        ExitWindowManager.Instance.ExitButtonPressed();
    }
}
