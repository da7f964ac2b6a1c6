using System.Linq;
using ExaGames.Common;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    // Job 6: the shop: stars exchanged for boosters or lives, real-money products on the billing stand-in, restore.
    public class ShopTests
    {
        [Fact]
        public void AHundredStarsBuyFiveBoostersAndTheMenuShowsBothBalances()
        {
            var game = Game.Start();
            game.Run("tap MainMenu.BoosterShop true");
            game.Run("tap BoostersStars.ShopElement.ButtonPressed");
            Assert.Contains("titleText: Boosters!", Commands.Texts());

            game.Run("tap PopUpWindow.YesPressed");

            Assert.Contains("starText: 150", Commands.Texts());
            Assert.Contains("boosterText: 15", Commands.Texts());
        }

        // Below 100 stars the first try shows the Seeds tournament offer, whose tap buys 500 stars (unpaid here); the next does nothing.
        [Fact]
        public void LivesAreFilledForAHundredStarsAndBelowAHundredNothingIsExchanged()
        {
            var game = Game.Start();
            game.Run("tap MainMenu.LivesShop true");
            LivesManager.Instance.ConsumeLife();

            game.Run("tap LivesStars.ShopElement.ButtonPressed");
            Assert.Equal(9, LivesManager.Instance.Lives);
            Assert.Equal(150, StoreManager.instance.Stars);

            game.Run("tap LivesStars.ShopElement.ButtonPressed");
            LivesManager.Instance.ConsumeLife();
            game.Run("tap LivesStars.ShopElement.ButtonPressed");
            Assert.Contains("Seeds message: 500-stars-tournament", Commands.Screen());
            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.gm.500stars'", Logged(() => { game.Run("seeds tap"); game.Run("wait 1"); }));
            game.Run("tap LivesStars.ShopElement.ButtonPressed");
            Assert.DoesNotContain("Seeds message", Commands.Screen());
            Assert.Equal(50, StoreManager.instance.Stars);
            Assert.Equal(8, LivesManager.Instance.Lives);
        }

        // What the game logs (Debug.Log) while the player does something.
        static string Logged(System.Action play)
        {
            var (console, log) = (System.Console.Out, new System.IO.StringWriter());
            System.Console.SetOut(log);
            Debug.ShowLog = true;
            try { play(); }
            finally { System.Console.SetOut(console); Debug.ShowLog = false; }
            return log.ToString();
        }

        // The store stand-in answers unpaid: the game logs the failure, and the balances stay.
        [Fact]
        public void AnUnpaidPurchaseIsLoggedAndGrantsNothing()
        {
            var game = Game.Start();
            game.Run("tap MainMenu.BoosterShop true");
            var log = Logged(() => { game.Run("tap infiniteboosters.ShopElement.ButtonPressed"); game.Run("wait 1"); });

            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.gm.infiniteboosters', PurchaseFailureReason: PaymentDeclined", log);
            Assert.Equal((250, 10), (StoreManager.instance.Stars, StoreManager.instance.Boosters));
            Assert.False(PlayerPrefs.HasKey("UnlimitedBoosters"));
            Assert.False(PlayerPrefs.HasKey("noads"));
        }

        // Below 100 stars in a hole: the player closes the Seeds offer, and the star shop opens.
        [Fact]
        public void ClosingTheSeedsOfferInAHoleOpensTheStarShop()
        {
            var game = HoleTests.Hole();
            StoreManager.instance.DebitBalance("Stars", 200);
            game.Run("tap GameController.BoosterShop true");
            game.Run("tap BoostersStars.ShopElement.ButtonPressed");
            game.Run("seeds close");

            Assert.Contains("tab: Stars", Commands.Texts());
        }

        // The test lets the store take the payment: stars bought in a hole show at once; any purchase turns ads off.
        [Fact]
        public void PaidProductsGrantTheirStarsOrUnlimitedBoostersAndTurnAdsOff()
        {
            var game = HoleTests.Hole();
            game.Run("tap GameController.StarShop true");
            StandInStore.NextPurchaseSucceeds = true;
            game.Run("tap 50stars.ShopElement.ButtonPressed");
            game.Run("wait 1");

            Assert.Contains("starText: 5250", Commands.Texts());
            Assert.Equal(1, PlayerPrefs.GetInt("noads"));

            game.Run("tap GameController.BoosterShop true");
            StandInStore.NextPurchaseSucceeds = true;
            game.Run("tap infiniteboosters.ShopElement.ButtonPressed");
            game.Run("wait 1");

            Assert.Equal(1, PlayerPrefs.GetInt("UnlimitedBoosters"));
            Assert.DoesNotContain(Commands.Texts(), t => t.StartsWith("inGameboosterText"));
        }

        // On a new install the store still holds the bought item; Android restores by itself, an Apple device on Restore.
        [Fact]
        public void RestoreOnAnAppleDeviceBringsBackBoughtUnlimitedLives()
        {
            var game = Game.Start();
            game.Run("tap MainMenu.LivesShop true");
            StandInStore.NextPurchaseSucceeds = true;
            game.Run("tap infinitelives.ShopElement.ButtonPressed");
            game.Run("wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt("UnlimitedLives"));

            game = Game.Start();
            game.Run("tap SettingPanel.Restore");
            game.Run("wait 1");
            Assert.False(PlayerPrefs.HasKey("UnlimitedLives"));
            Application.platform = RuntimePlatform.IPhonePlayer;
            try
            {
                game.Run("tap SettingPanel.Restore");
                game.Run("wait 1");
            }
            finally { Application.platform = RuntimePlatform.Android; }

            Assert.Equal(1, PlayerPrefs.GetInt("UnlimitedLives"));
        }
    }
}
