/*
 * Handles a press on one shop item. Purchase types record the purchase in Shop.LastPurchase and
 * start a consumable buy. The conversion type spends 100 stars on either lives or five boosters
 * and shows a confirmation pop-up. With fewer than 100 stars, a conversion shows a Seeds in-app
 * message instead, if one is loaded. CallSeeds shows another Seeds message or, when that message
 * is not loaded, starts a direct product purchase.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using ExaGames.Common;

public class ShopElement : MonoBehaviour
{
    public LivesManager LivesManager;
    public ElementType elementType;
    public string shopId;

    [SerializeField]
    private Button button;
    private string accessoryName;

    public void ButtonPressed()
    {
        // The three purchase types share one path. LastPurchase is set before BuyConsumable, so it
        // is already in place when the buy begins.
        if (elementType == ElementType.buyCoins || elementType == ElementType.buyTokens || elementType == ElementType.buyLives)
        {
            Shop.LastPurchase = new Shop.Purchase(elementType, shopId, string.Empty, 0);
            Shop.Instance.BuyConsumable(shopId);
        }
        else if (elementType == ElementType.convertCoins)
        {
            if (StoreManager.instance.Stars >= 100)
            {
                Shop.LastPurchase = new Shop.Purchase(elementType, shopId, string.Empty, 0);
                // Only the shopIds "LivesStars" and "BoostersStars" convert stars. Any other id
                // records LastPurchase but spends nothing.
                if (shopId == "LivesStars")
                {
                    // Near the cap, a full refill replaces the ten-life grant. For example, with
                    // MaxLives 100 and 95 lives, 95 >= 90, so lives are filled to 100 instead of
                    // getting 10 added.
                    if (LivesManager.Lives >= (LivesManager.MaxLives - 10))
                    {
                        LivesManager.FillLives();
                        PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info()
                        {
                            description = "You Just Refilled Your Lives to 100%!",
                            title = "Lives Added",
                            type = PopUpWindow.Type.ok
                        }, (result) =>
                        {
                            if (result == PopUpWindow.Result.yes)
                            {
                                SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
                            }
                        }
                        );
                    }
                    else
                    {
                        LivesManager.GiveXLife(10);
                        PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info()
                        {
                            description = "You Just Received Ten Free Lives!",
                            title = "Lives Added",
                            type = PopUpWindow.Type.ok
                        }, (result) =>
                        {
                            if (result == PopUpWindow.Result.yes)
                            {
                                SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
                            }
                        }
                            );
                    }
                    // In both lives branches, the 100 stars are debited after the pop-up is
                    // requested.
                    StoreManager.instance.DebitBalance("Stars", 100);
                    AudioController.Play("Exchange");
                }
                else if (shopId == "BoostersStars")
                {
                    // This branch credits 5 boosters first, then debits 100 stars.
                    StoreManager.instance.CreditBalance("Boosters", 5);
                    StoreManager.instance.DebitBalance("Stars", 100);
                    AudioController.Play("Exchange");
                    PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info()
                    {
                        description = "You Just Received 5 Free Boosters",
                        title = "Boosters!",
                        type = PopUpWindow.Type.ok
                    }, (result) =>
                    {
                        if (result == PopUpWindow.Result.yes)
                        {
                            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
                        }
                    }
                        );
                    AudioController.Play("Exchange");
                }
            }
            else
            {
                // With fewer than 100 stars, the tournament message is shown if it is loaded.
                if (Seeds.Instance.IsInAppMessageLoaded("500-stars-tournament"))
                {
                    Seeds.Instance.ShowInAppMessage("500-stars-tournament");
                }
            }
        }
    }

    public void CallSeeds()
    {
        if (Seeds.Instance.IsInAppMessageLoaded("5000-stars"))
        {
            Seeds.Instance.ShowInAppMessage("5000-stars");
        }
        else
        {
            // Sets the RestoreNum pref to 1 before the purchase starts.
            PlayerPrefs.SetInt("RestoreNum", 1);
            Purchaser.instance.BuyProductID("com.gm.500stars");
        }

    }

    /// <summary>
    /// Refreshes the currency text through the controller of whichever of three scenes is active.
    /// Any other scene is left unchanged.
    /// </summary>
    private void UpdateText()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
                MainMenu.Instance.UpdateText();
                break;
            case "Map":
                MapCanvasGUI.Instance.UpdateText();
                break;
            case "SingleMatchMode":
                GameController.Instance.UpdateText();
                break;

        }
    }

    public enum ElementType
    {
        /// <summary>
        /// As the first member, none is the default value, and it matches no branch in
        /// ButtonPressed, so a press does nothing.
        /// </summary>
        none,
        buyCoins,
        buyTokens,
        buyLives,
        convertCoins
    }
}
