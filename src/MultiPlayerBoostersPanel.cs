/*
 * Controls the multiplayer booster buttons and hides the booster UI when the balance is exhausted.
 * Unless PlayerPrefs "UnlimitedBoosters" is 1, boosterObject is hidden when the balance is zero or
 * less, both in Awake and after each use.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiPlayerBoostersPanel : MonoBehaviour
{
    [SerializeField]
    private InGameBoosterButton[] buttons;
    [SerializeField]
    private GameObject boosterObject;
    public bool hasSpeed;
    public static MultiPlayerBoostersPanel Instance;

    void Awake()
    {
        Instance = this;
        if (StoreManager.instance.Boosters <= 0 && PlayerPrefs.GetInt("UnlimitedBoosters")!=1)
        {
            boosterObject.SetActive(false);
            return;
        }
    }

    public void BoosterWasUsed(BoostersInfo.BoosterType booster)
    {
        // The debit comes before the balance check, so the check runs after this use is charged.
        StoreManager.instance.DebitBalance("Boosters", 1);
        print(booster.ToString());
        if (StoreManager.instance.Boosters <= 0 && PlayerPrefs.GetInt("UnlimitedBoosters") != 1)
        {
            boosterObject.SetActive(false);
            return;
        }

        // Only the first three buttons are compared, and at most one is disabled, so the array
        // needs three entries whenever the earlier types don't match.
        if (buttons[0].boosterType == booster)
        { 
            buttons[0].SetButtonActive(false);
        }
        else if (buttons[1].boosterType == booster)
        {
            buttons[1].SetButtonActive(false);
        }
        else if(buttons[2].boosterType == booster)
        {
            buttons[2].SetButtonActive(false);
        }
        
    }
}
