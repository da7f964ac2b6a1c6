using System;
using System.Linq;
using Host;
using PlayFab;
using StandIn;
using StandInServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 11 and 12: the hole-in-one and three-star challenges, entered from the start (250 stars), logged in on the
    // in-process stand-in server. A shot of 0.9 power holes the placeholder course from the tee, 0.3 or less stops short.
    public class ChallengeTests : ServerTest
    {
        static Commands Challenge(string scene)
        {
            var game = Game.Start();
            Game.Until(() => PlayFabClientAPI.IsClientLoggedIn());
            PlayFabManager.instance.UpdateDisplayName("Ann", null);
            game.Run("load " + scene);
            return game;
        }

        static int Count(string text) => Commands.Texts().Count(t => t == text);

        // Each hole won raises the streak and offers the next stage's prize (DoubleUpText), which the next hole stakes; the
        // ladder shows the streak; the prize kept is credited, and starting over from there costs the restart fee.
        [Theory]
        [InlineData("HoleNOneMode", "HNOUIControlScript", "NextLevel", "Hole in one!", 100, "+", 25)]
        [InlineData("ThreeStarMode", "ThreeStarControlScript", "KeepGoing", "Three stars!", 200, "", 50)]
        public void AWonHoleRaisesStreakAndPrizeTheNextHoleIsAnotherCourseAndTheKeptPrizeIsCredited(
            string scene, string control, string next, string title, int prize, string plus, int restartCost)
        {
            var game = Challenge(scene);
            Assert.Contains("prize: " + prize, Commands.Texts());

            HoleTests.Shoot(game, 0.9f);
            Assert.Contains("title: " + title, Commands.Texts());
            Assert.Contains("streak: 1", Commands.Texts());
            Assert.Contains("DoubleUpText: " + 2 * prize, Commands.Texts());
            AccountsTests.LadderShows("_position: 1", "_name: Ann", "_value: 1");

            var first = Level.Instance.levName;
            game.Run("tap " + control + "." + next);
            Assert.NotEqual(first, Level.Instance.levName);
            Assert.Contains("prize: " + plus + 2 * prize, Commands.Texts());
            HoleTests.Shoot(game, 0.9f);
            Assert.Contains("DoubleUpText: " + 4 * prize, Commands.Texts());
            AccountsTests.LadderShows("_position: 1", "_name: Ann", "_value: 2");

            game.Run("tap " + control + ".KeepStars");
            game.Run("wait 0.5");
            Assert.Contains("totalStarText: " + (250 + 2 * prize), Commands.Texts());
            game.Run("tap PopUpWindow.YesPressed");
            Assert.Equal(250 + 2 * prize - restartCost, StoreManager.instance.Stars);
            Assert.Contains("prize: " + prize, Commands.Texts());
        }

        [Fact]
        public void ThreeMissesOfferTheRescueOnceAndAfterItThreeMoreEndTheStreak()
        {
            var game = Challenge("HoleNOneMode");
            HoleTests.Shoot(game, 0.3f);
            Assert.Equal(2, Count("ball: o"));
            Assert.Equal(0f, BallsManager.MyBall.transform.position.z, 2);
            HoleTests.Shoot(game, 0.3f);
            HoleTests.Shoot(game, 0.3f);
            Assert.Contains("title: Save your streak?", Commands.Texts());

            game.Run("tap HNOUIControlScript.LifeSaver");
            game.Run("wait 1.5");          // the rescue ad plays; when it closes MasterAdListener restarts the streak
            Assert.Equal(3, Count("ball: o"));
            for (int i = 0; i < 3; i++) HoleTests.Shoot(game, 0.3f);

            Assert.Contains("title: Streak over", Commands.Texts());
            Assert.DoesNotContain("title: Save your streak?", Commands.Texts());
        }

        [Fact]
        public void ARetryNeedsFiftyStarsElseTheStarShopOpens()
        {
            var game = Challenge("HoleNOneMode");
            HoleTests.Shoot(game, 0.9f);
            game.Run("tap HNOUIControlScript.NextLevel");
            StoreManager.instance.DebitBalance("Stars", 201);

            game.Run("tap HNOUIControlScript.RetryFromMenu");
            game.Run("tap PopUpWindow.YesPressed");
            Assert.Contains("titleText: Out of Stars?", Commands.Texts());
            game.Run("wait 2");
            Assert.Contains("tab: Stars", Commands.Texts());

            StoreManager.instance.CreditBalance("Stars", 1);
            game.Run("tap HNOUIControlScript.RetryFromMenu");
            game.Run("tap PopUpWindow.YesPressed");
            Assert.Contains("prize: 100", Commands.Texts());
            Assert.DoesNotContain("streak: 1", Commands.Texts());
        }

        // Every course of the hole-in-one challenge is one of the par table's eight par 2 courses, and each comes up.
        [Fact]
        public void TheHoleInOneChallengePlaysTheEightPar2Courses()
        {
            var game = Challenge("HoleNOneMode");
            var courses = new System.Collections.Generic.HashSet<string>();
            for (int hole = 0; hole < 200; hole++, game.Run("tap HNOUIControlScript.NextLevel"))
                courses.Add(Level.Instance.levName.Split('_')[0]);
            Assert.Equal(Enumerable.Repeat(2, 8), courses.Select(c => PlayerPrefs.GetInt(c + "_1Par")));
        }

        [Fact]
        public void AtTheShotLimitAHoledBallWinsAndABallThatStopsShortFails()
        {
            var game = Challenge("ThreeStarMode");
            for (int i = 1; i < Level.Instance.par - 1; i++) HoleTests.Shoot(game, 0.05f);
            HoleTests.Shoot(game, 0.9f);
            Assert.Contains("title: Three stars!", Commands.Texts());

            game.Run("tap ThreeStarControlScript.KeepGoing");
            for (int i = 0; i < Level.Instance.par - 1; i++) HoleTests.Shoot(game, 0.05f);
            Assert.Contains("title: Save your streak?", Commands.Texts());
        }

        // Easy courses while the level number is 0 to 2 (after the first), medium from 3 to 8, then hard.
        [Fact]
        public void TheStarChallengePlaysFourEasyCoursesThenSixMediumThenHard()
        {
            var game = Challenge("ThreeStarMode");
            var pools = "";
            for (int hole = 0; hole < 11; hole++)
            {
                var name = Level.Instance.levName;
                pools += new[] { "River1", "Beach1", "Space1", "Desert1" }.Any(name.StartsWith) ? 'E'
                    : new[] { "River3", "Desert2", "Beach3" }.Any(name.StartsWith) ? 'M' : 'H';
                HoleTests.Shoot(game, 0.9f);
                game.Run("tap ThreeStarControlScript.KeepGoing");
            }
            Assert.Equal("EEEEMMMMMMH", pools);
        }

        // From the 40th course on the draws are hard; once all 48 have come up, the next course is still drawn.
        [Fact]
        public void TheStarChallengeGoesOnAfterEveryHardCourseHasBeenPlayed()
        {
            var game = Challenge("ThreeStarMode");
            var hard = new System.Collections.Generic.HashSet<string>();
            for (int hole = 1; hole <= 100; hole++)
            {
                game.Run("tap ThreeStarControlScript.KeepGoing");
                if (hole > 40) hard.Add(Level.Instance.levName);
            }
            Assert.Equal(48, hard.Count);
        }
    }
}
