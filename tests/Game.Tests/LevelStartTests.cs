/*
 * Two tests load levels through the game's own scene switch and advance simulated time with the
 * engine host. They then check what the level file built and how the opening turn is set up. The
 * second test times the camera fly-over that keeps a level in the Preparing phase.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelStartTests : GameTest
    {
        [Fact]
        public void LevelIsBuiltFromItsFileAndThePlayerGetsThreeMovesAndFiveCards()
        {
            StartIntro();
            GameManager.Instance.LevelToLoad = 1;
            GameManager.Instance.LoadTheScene(2);
            EngineHost.Run(2.4f);
            // At 2.4 seconds the phase is still Preparing; 1.5 seconds more, 3.9 in all, is enough
            // for the player's turn to start.
            Assert.Equal(WhoseMovementManager.WhoseMovement.Preparing, Phase);
            EngineHost.Run(1.5f);

            Assert.Equal(1, DataManager.Instance.ActualLevelNumber);
            Assert.Equal(8, DataManager.Instance.PlayerPlatforms.Count);
            Assert.Equal(12, DataManager.Instance.EnemyPlatforms.Count);
            Assert.Equal("CommandTower", Content(4).tag);
            Assert.Equal("CommandTower", Content(20).tag);
            Assert.True(Content(20).GetComponent<CommandBaseScript>().IsEnemyObject);
            Assert.Equal("Barricade", Content(13).tag);
            Assert.Equal(new Vector3(1.73f, 30, 3), Platform(8).transform.position);
            Assert.Equal(new Vector3(0.865f, 35, -3), Camera.main.transform.position);

            Assert.Equal(WhoseMovementManager.WhoseMovement.Player, Phase);
            Assert.Equal(1, RoundManager.Instance.NumberOfRounds);
            Assert.Equal(3, Moves);
            Assert.Equal(new[] { "Żołnierz", "Moździerz", "Oddział", "Barykada", "Generator" }, Hand);
        }

        [Fact]
        public void CameraFlyOverHoldsPreparingForFiveAndAHalfSeconds()
        {
            PlayLevel(2, 5.4f);
            // The phase is still Preparing at 5.4 seconds and has become Player at 5.6, so the
            // switch falls between the two.
            Assert.Equal(WhoseMovementManager.WhoseMovement.Preparing, Phase);
            EngineHost.Run(0.2f);
            Assert.Equal(WhoseMovementManager.WhoseMovement.Player, Phase);
            Assert.True(Camera.main.GetComponent<Animator>().GetBool("WorldShow"));
        }
    }
}
