using System;
using ExaGames.Common;
using Host;
using StandIn;
using StandInServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // Job 1: the main menu.
    public class MenuTests : ServerTest
    {
        [Fact]
        public void TheFirstRunGrants250StarsAnd10BoostersAndSinglePlayerOpensTheMap()
        {
            var game = Game.Start();
            Assert.Contains("starText: 250", Commands.Texts());
            Assert.Contains("boosterText: 10", Commands.Texts());
            Assert.Equal(9, LivesManager.Instance.Lives);

            game.Run("tap MainMenu.playButton 1");

            Assert.Equal("Map", SceneManager.GetActiveScene().name);
        }

        // The online check reaches the stand-in server through the proxy setting (Game.Start).
        [Fact]
        public void MultiplayerPassesTheOnlineCheckWithTheServerUpAndWarnsWithItDown()
        {
            var game = Game.Start();
            Game.Until(() => PlayFab.PlayFabClientAPI.IsClientLoggedIn());
            ServerClient.Reset(); // the connection is lost: Multiplayer logs in again and opens its container after that login

            game.Run("tap MainMenu.playButton 2");
            Game.Until(() => Commands.Texts().Contains("title: 1 vs 1"));
            Assert.Contains("title: 1 vs 1", Commands.Texts());
            game.Run("tap MainMenu.MenuBack");
            game.Run("wait 0.2");
            bool loggedIn = false;
            PlayFabManager.onLoginCallback += _ => loggedIn = true;
            game.Run("tap FacebookController.Logout"); // a later login (the device's account again) opens it no more
            Game.Until(() => loggedIn);
            Assert.True(loggedIn);
            Assert.DoesNotContain("title: 1 vs 1", Commands.Texts());

            ServerClient.Reset();
            server.Stop();
            game.Run("tap MainMenu.MenuBack");
            game.Run("wait 0.2");
            game.Run("tap MainMenu.playButton 3");

            Assert.Contains("titleText: Internet!", Commands.Texts());
            Assert.DoesNotContain("title: Tournament", Commands.Texts());
        }
    }
}
