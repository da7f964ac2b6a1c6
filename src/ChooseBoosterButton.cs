/*
 * Holds a booster type for a selection button. Only SetEnabled acts, and it toggles whether the
 * button accepts clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseBoosterButton : MonoBehaviour
{
    public BoostersInfo.BoosterType boosterType;

    [SerializeField]
    private Button button;

    public void ChooseBoosterPressed()
    {
    }

    public void SetSelected(bool state)
    {
    }

    public void SetEnabled(bool state)
    {
        button.interactable = state;
    }
}
