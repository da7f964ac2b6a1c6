/*
 * Each test plays Ann in this process and Bob in a second game process on the same test server.
 * The constructor waits until Ann's PlayFab login is known to the server and Bob shows his player
 * id field. Every wait goes through Bob's Until and Frame, which step Ann's engine one frame and
 * let Bob's process run 0.02 s, so both games advance together. Meet brings both into a match of
 * type 2. Assertions read Ann's shown lines, Bob's "screen" output and the prefs file Bob's
 * process writes.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using StandIn;
using StandInServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 15 to 19 on an in-process stand-in server: this process plays Ann, the other player (Bob) is a second game
    // process, the start, fed typed commands. Ann's game, here, runs first and so holds the room (the master client).
    public class MultiplayerTests : ServerTest
    {
        readonly Commands ann;
        readonly SecondGame bob;

        public MultiplayerTests()
        {
            ann = Game.Start();
            bob = new SecondGame(server);
            // Game.Start clears UserInfo.ID, so a non-null id that is also a key in the server's
            // PlayFab accounts means Ann's login has finished.
            var accounts = server.Get<PlayFabService>("playfab").Accounts;
            Until(() => UserInfo.ID != null && accounts.ContainsKey(UserInfo.ID) && Bob("screen").Contains("PlayerIDField: "));
        }

        public override void Dispose()
        {
            // Bob's process is killed before the base class stops the server it is connected to.
            bob.Dispose();
            base.Dispose();
        }

        string Bob(string command) => bob.Run(command);

        void Until(Func<bool> done) => bob.Until(done);

        void Frame() => bob.Frame();

        void Both(float seconds)
        {
            // The integer counter runs until it reaches seconds / FrameTime, so a fractional
            // quotient such as 12.5 still gives 13 frames.
            for (int i = 0; i < seconds / EngineHost.FrameTime; i++) bob.Frame();
        }

        /// <summary>
        /// An exact match against one of Ann's lines, where Bob's checks use Contains on his whole
        /// screen output.
        /// </summary>
        static bool Ann(string text) => Commands.Texts().Contains(text);

        // The hit button's two taps, the power bar running between them.
        void Shoot(Func<string, string> player, float bar, bool chip = false)
        {
            player("tap HitButton.HitButtonPressed " + chip);
            Both(bar);
            // No wait follows the second tap; callers wait with Until for the turn to pass or the
            // ball to move.
            player("tap HitButton.HitButtonPressed " + chip);
        }

        // Both pick match type 2 in the main menu's multiplayer container, Ann first.
        void Meet()
        {
            ann.Run("tap MainMenu.playButton 2");
            ann.Run("tap MainMenu.PlayOneVsOne 2");
            // Ann's room must exist before Bob searches, so that Bob joins it and does not open
            // one of his own.
            Until(() => PhotonNetwork.room != null);
            Bob("tap MainMenu.playButton 2");
            Bob("tap MainMenu.PlayOneVsOne 2");
            // The match has begun once Ann's MatchIsPlayed is set and Bob's screen shows his shot
            // count.
            Until(() => MatchManager.MatchIsPlayed && Bob("screen").Contains("myOneVsOneShots: 0"));
        }

        // A random room is filtered on the chosen match type: other prizes, other rooms.
        [Fact]
        public void PlayersWhoPickDifferentMatchTypesDoNotMeet()
        {
            ann.Run("tap MainMenu.playButton 2");
            ann.Run("tap MainMenu.PlayOneVsOne 2");
            Until(() => PhotonNetwork.room != null);
            Bob("tap MainMenu.playButton 2");
            Bob("tap MainMenu.PlayOneVsOne 4");
            Both(2f);

            // Types 2 and 4 give separate rooms, so two seconds later Ann's room still holds only
            // her.
            Assert.Single(PhotonNetwork.playerList);
        }

        [Fact]
        public void TwoPlayersMeetTakeTurnsSeeEachOthersShotsAndTwoHolesWonEndTheMatchWithThePrize()
        {
            Meet();
            // The match's level (the shipped types hold River1_1) gets the location its name begins with.
            Assert.Equal(MatchInfo.LevelLocation.River, MatchInfo.LastLevelLocation);
            for (int game = 1; game <= 2; game++)
            {
                Until(() => MatchManager.ItIsMyTurn && GameInputController.IsEnabled);
                // A 0.88 s bar reaches the cup, so Ann wins each game with one shot.
                Shoot(ann.Run, 0.88f);
                Until(() => !MatchManager.ItIsMyTurn);
                Both(0.5f);
                Assert.Contains("opponentOneVsOneShots: 1", Bob("screen"));

                Shoot(Bob, 0.3f);
                // Ann sees Bob's shot as the other ball moving past z 2.
                Until(() => BallsManager.OtherBall.transform.position.z > 2f);
                // The trophy line's index is the game number less one: myTrophy0 after the first,
                // myTrophy1 after the second.
                Until(() => Ann("myTrophy" + (game - 1) + ": Trophy"));
            }

            Until(() => Ann("titleText: You won!") && Bob("screen").Contains("titleText: You lost!"));
            Assert.True(Ann("prizeText: +180"));
            // 250 first-run stars, less the 100 the match costs, plus the 180 prize give 330.
            Assert.Equal(250 - 100 + 180, PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Stars.balance"));
            // Bob's prefs file holds each key and value separated by a tab; 250 less the 100 entry
            // leaves 150.
            Assert.Contains("com.outlinegames.unibill.currencies.Stars.balance\t150", File.ReadAllText(bob.Prefs));
        }

        [Fact]
        public void ATurnLeftToTheTimerIsSkippedWithAWarningAndASecondSkipLosesTheMatch()
        {
            Meet();
            // Times add up: Ann's timer is running by 3.5 s, her turn is skipped by 18.5 s, Bob's
            // by 37 s and Ann's second by 55.5 s.
            Both(3.5f);
            Assert.True(MyTimer.instance.coolingDown);
            Both(15f);
            Assert.True(Ann("titleText: Warning!"));
            Assert.True(OppTimer.Instance.coolingDown);

            Both(18.5f);
            Assert.Contains("titleText: Warning!", Bob("screen"));
            Both(18.5f);
            Until(() => Ann("descriptionText: You skipped two turns.") && Bob("screen").Contains("titleText: You won!"));
            Assert.True(Ann("titleText: You lost!"));
        }

        // The rematch's start message as the room's players receive it.
        class StartMessages : Photon.MonoBehaviour
        {
            /// <summary>
            /// Static, so it counts across instances; each test that uses it sets it to 0 first.
            /// </summary>
            public static int Received;

            /// <summary>
            /// PUN delivers an RPC to every component on the receiving object with a method of this
            /// name, so this one counts each rematch start that arrives.
            /// </summary>
            [PunRPC]
            void StartingRestartRecieved() => Received++;
        }

        [Fact]
        public void AfterTheMatchBothAskForARematchAndPlayANewLevelInTheSameRoom()
        {
            Meet();
            var room = PhotonNetwork.room.name;
            // The room name and level object taken now are compared after the rematch: the same
            // room, a new Level instance.
            var level = Level.Instance;
            Bob("tap MultiplayerMatchManager.ExitGame");
            Until(() => Ann("descriptionText: Your opponent left the match."));

            StartMessages.Received = 0;
            // The counter is added only now, so the first match's start is not counted.
            UnityEngine.Object.FindObjectOfType<RestartMatchLogic>().gameObject.AddComponent<StartMessages>();
            ann.Run("tap RestartMatchLogic.RestartButtonPressed");
            Until(() => Bob("screen").Contains("opponentChatboxText: Want to play again?"));
            Bob("tap RestartMatchLogic.RestartButtonPressed");
            Until(() => Ann("opponentChatboxText: Yes, sure!"));
            Until(() => MatchManager.MatchIsPlayed && Level.Instance != level && Bob("screen").Contains("myOneVsOneShots: 0"));
            Assert.Equal(room, PhotonNetwork.room.name);
            // The rematch's start came once: the level is loaded once.
            Assert.Equal(1, StartMessages.Received);
            // No result popup is left showing once the rematch has begun.
            Assert.DoesNotContain(Commands.Texts(), t => t.StartsWith("titleText"));
        }

        [Fact]
        public void DirectPlayByOneRoomNameBringsBothIntoThatRoom()
        {
            ann.Run("type ServerIDField duel");
            ann.Run("tap DirectMatchButton.LaunchDirectPlay");
            // Ann opens the room named "duel" first, and Bob's direct play with the same name then
            // joins it.
            Until(() => PhotonNetwork.room != null);
            Bob("type ServerIDField duel");
            Bob("tap DirectMatchButton.LaunchDirectPlay");
            Until(() => MatchManager.MatchIsPlayed && Bob("screen").Contains("myOneVsOneShots: 0"));
            Assert.Equal("duel", PhotonNetwork.room.name);
            // Each player pays 100 for the match: Ann 250 less 100, Bob 150 in his prefs file.
            Assert.Equal(250 - 100, PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Stars.balance"));
            Assert.Contains("com.outlinegames.unibill.currencies.Stars.balance\t150", File.ReadAllText(bob.Prefs));
        }

        [Fact]
        public void AnEmojiSentShowsOnTheOtherSide()
        {
            Meet();
            Bob("tap ChatPanel.SendSmile 2");
            var smile = GameObject.Find("smile").GetComponent<UnityEngine.UI.Image>();
            // Bob's smile number 2 shows on Ann's side as the sprite named "wow".
            Until(() => smile.sprite != null && smile.sprite.name == "wow");
        }

        [Fact]
        public void ABoosterUsedByOnePlayerIsSeenByTheOther()
        {
            Meet();
            Until(() => GameInputController.IsEnabled);
            Shoot(ann.Run, 0.3f);
            Until(() => !MatchManager.ItIsMyTurn);
            Both(0.5f);
            Shoot(Bob, 0.3f);
            Until(() => MatchManager.ItIsMyTurn);

            // The restart booster is triggered on its component directly, with no tap command.
            UnityEngine.Object.FindObjectsOfType<InGameBoosterButton>().First(b => b.boosterType == BoostersInfo.BoosterType.restart).TriggerBooster();

            Assert.Equal(0f, BallsManager.MyBall.transform.position.z, 2);
            // One of the 10 first-run boosters is spent.
            Assert.Equal(9, PlayerPrefs.GetInt("com.outlinegames.unibill.currencies.Boosters.balance"));
            Until(() => Bob("screen").Contains("hintText: Opponent used Restart Ball booster!") && Bob("screen").Contains("opponentOneVsOneShots: 0"));

            // Bob, who does not hold the room, takes his shot back: both screens show it.
            Shoot(ann.Run, 0.3f);
            Until(() => !MatchManager.ItIsMyTurn);
            Both(0.5f);
            // Bob triggers the same booster through a tap, and both screens show his shot count
            // back at 0.
            Bob("tap restart.InGameBoosterButton.TriggerBooster");
            Until(() => Ann("opponentOneVsOneShots: 0") && Bob("screen").Contains("myOneVsOneShots: 0"));
        }
    }
}
