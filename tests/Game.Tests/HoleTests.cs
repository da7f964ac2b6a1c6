using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HoleTests
    {
        static Commands Hole()
        {
            var game = Game.Start();
            LevelParPlayerPref.SetPlayerPrefs();
            PlayerPrefs.SetString("LevelPlaying", "River1_1");
            game.Run("load SingleMatchMode");
            return game;
        }

        // What the hit button's second tap does (HitButton.MakeAHit); HitButton waits for MatchInfo and GameController.
        static void Shoot(Commands game, float power)
        {
            BallsManager.MyBall.MakeShot(CameraManager.Instance.lookDirection, power, false);
            game.Run("wait 4");
        }

        static Vector3 Ball => BallsManager.MyBall.transform.position;

        class Finish : MonoBehaviour
        {
            public int holed;
            void gameOver() => holed++;
        }

        [Fact]
        public void TheHoleTakesItsParFromTheTableAndAShortShotStopsShortAndCounts()
        {
            var game = Hole();
            Assert.Equal(3, Level.Instance.par);
            Assert.Equal(0f, Ball.z, 2);

            Shoot(game, 0.3f);

            Assert.Equal(1, BallBehaviour.noOfHits);
            Assert.True(BallBehaviour.zeroVelocity);
            Assert.InRange(Ball.z, 2.5f, 3.5f);
        }

        [Fact]
        public void AFullStraightShotDropsInTheCupAndTheHoleGoesToTheScenesController()
        {
            var game = Hole();
            var finish = MatchManager.Instance.gameObject.AddComponent<Finish>();

            Shoot(game, 0.9f);

            Assert.Equal(1, finish.holed);
            Assert.InRange(Ball.z, 7.6f, 8.4f);
            Assert.False(BallsManager.MyBall.isShot);
        }

        [Fact]
        public void AShotDraggedOutOfBoundsComesBackToWhereItWasHitFrom()
        {
            var game = Hole();
            Shoot(game, 0.3f);
            var safe = Ball;

            game.Run("drag 960");
            Shoot(game, 0.5f);

            Assert.Equal(2, BallBehaviour.noOfHits);
            Assert.Equal(safe.x, Ball.x, 2);
            Assert.Equal(safe.z, Ball.z, 2);
        }
    }
}
