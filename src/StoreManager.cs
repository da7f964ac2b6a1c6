/*
 * Keeps four in-game currency balances in public fields mirrored in PlayerPrefs. Awake loads each
 * balance, and every debit or credit updates the field and writes it straight back, so the stored
 * value follows the field. Other code reaches the component through the static instance.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{

    public static StoreManager instance;
    public int Stars;
    public int Boosters;
    public int Lives;
    public int Spins;



    /// <summary>
    /// The constructor, not Awake, sets the static instance, so instance points at the most
    /// recently constructed StoreManager.
    /// </summary>
    public StoreManager()
    {
        instance = this;
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts every balance at zero.
    /// </summary>
    void Awake()
    {
        Stars = PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Stars.balance");
        Boosters = PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Boosters.balance");
        Lives = PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Lives.balance");
        Spins = PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Spins.balance");
    }


    /// <summary>
    /// Currency must match one of the four names exactly, including case, and any other string
    /// changes nothing. For example, with Lives at 5, DebitBalance("Lives", 2) leaves 3 and stores
    /// 3.
    /// </summary>
    public void DebitBalance(string Currency, int amount)
    {
        if (Currency == "Stars")
        {
            Stars = Stars - amount;

            PlayerPrefs.SetInt("com.outlinegames.unibill.currencies.Stars.balance", Stars);
        }
        else if (Currency == "Boosters")
        {
            Boosters = Boosters - amount;

            PlayerPrefs.SetInt("com.outlinegames.unibill.currencies.Boosters.balance", Boosters);
        }
        else if (Currency == "Lives")
        {
            Lives = Lives - amount;

            PlayerPrefs.SetInt("com.outlinegames.unibill.currencies.Lives.balance", Lives);
        }
        else if (Currency == "Spins")
        {
            Spins = Spins - amount;

            PlayerPrefs.SetInt("com.outlinegames.unibill.currencies.Spins.balance", Spins);
        }
        
    }
    


    /// <summary>
    /// Works like DebitBalance, with the same name matching, but adds amount instead of subtracting
    /// it.
    /// </summary>
    public void CreditBalance(string Currency, int amount)
    {
        if (Currency == "Stars")
        {
            Stars = Stars + amount;

            PlayerPrefs.SetInt("com.outlinegames.unibill.currencies.Stars.balance", Stars);
        }

        else if (Currency == "Boosters")
        {
            Boosters = Boosters + amount;

            PlayerPrefs.SetInt("com.outlinegames.unibill.currencies.Boosters.balance", Boosters);
        }

        else if (Currency == "Lives")
        {
            Lives = Lives + amount;

            PlayerPrefs.SetInt("com.outlinegames.unibill.currencies.Lives.balance", Lives);
        }

        else if (Currency == "Spins")
        {
            Spins = Spins + amount;

            PlayerPrefs.SetInt("com.outlinegames.unibill.currencies.Spins.balance", Spins);
        }
            
    }
}
