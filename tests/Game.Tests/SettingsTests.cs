/*
 * Drives the settings screen, the in-game menu and the exit window by tapping buttons through
 * Game.Run, then checks the SFX volume in AudioController and PlayerPrefs and checks
 * Application.Quitting.
 */
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Job 9: settings and menus.
    public class SettingsTests
    {
        [Fact]
        public void TheSoundVolumeIsKeptAcrossARestart()
        {
            var game = Game.Start();
            game.Run("tap MainMenu.CallSettings");
            GameObject.Find("soundSlider").GetComponent<Slider>().value = 0.3f;
            game.Run("tap MainMenu.KillSettings");

            AudioController.SetCategoryVolume("SFX", 1f); // a new process's audio starts at full volume
            // The volume is reset before this, so 0.3 can only come from what was kept, not from
            // the live setting.
            game.Start();

            // The 3 compares the floats to three decimal places.
            Assert.Equal(0.3f, AudioController.GetCategoryVolume("SFX"), 3);
        }

        [Fact]
        public void TheInGameMenuHidesTheHudAndItsSoundButtonTogglesTheKeptVolume()
        {
            var game = HoleTests.Hole();
            game.Run("tap GameController.menuButton");
            Assert.Contains("title: Menu", Commands.Texts());
            Assert.DoesNotContain("parTextMesh: 3", Commands.Texts());

            game.Run("tap GameController.soundButton");
            // The -1 default tells a missing key from a stored zero, so this proves the mute was
            // written.
            Assert.Equal(0f, PlayerPrefs.GetFloat("SFX", -1f));
            game.Run("tap GameController.soundButton");
            // The second tap restores 0.5 both live and in PlayerPrefs.
            Assert.Equal(0.5f, AudioController.GetCategoryVolume("SFX"));
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("SFX"));
        }

        [Fact]
        public void TheExitWindowQuitsOnlyOnceConfirmed()
        {
            var game = Game.Start();
            game.Run("tap MenuOptionsPanel.ExitButtonPressed");
            Assert.Contains("titleText: Exit", Commands.Texts());
            game.Run("tap PopUpWindow.NoPressed");
            // Saying no closes the window without quitting, so the next press must open it again.
            Assert.False(Application.Quitting);

            game.Run("tap MenuOptionsPanel.ExitButtonPressed");
            game.Run("tap PopUpWindow.YesPressed");

            Assert.True(Application.Quitting);
        }
    }
}
