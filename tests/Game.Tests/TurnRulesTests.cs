/*
 * Plays levels through the shared GameTest helpers and checks turn rules: the move count per turn
 * and its cap, squad and tower damage, the computer's placement fallback and the stop command.
 * Turns advance by clicking SkipButton and running simulated seconds. Most expectations are
 * platform indices read back through Content, so they depend on each level's fixed layout.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TurnRulesTests : GameTest
    {
        /// <summary>
        /// Six simulated seconds after the click are what these tests allow for a full turn to
        /// finish before the next assertion.
        /// </summary>
        private static void SkipTurn()
        {
            Finger.Click("SkipButton");
            EngineHost.Run(6);
        }

        [Fact]
        public void MovesAreClampedToTenAndGeneratorsAddOneEachTurn()
        {
            PlayLevel(1);
            PlayCard(4, 2);
            Assert.Equal(1, Moves);
            SkipTurn();
            // After one skip the count is 1 left + 3 + 1 from the generator = 5. A second skip
            // gives 9, and a third would give 13 but is held at 10.
            Assert.Equal(1 + 3 + 1, Moves);
            SkipTurn();
            Assert.Equal(9, Moves);
            SkipTurn();
            Assert.Equal(10, Moves);

            // Taking 12 from 10 reads back as 0, so the count also stops at zero, and with no
            // moves left the phase turns to Executing within 1.1 seconds.
            PlayerManager.Instance.NumberOfMovements -= 12;
            Assert.Equal(0, Moves);
            EngineHost.Run(1.1f);
            Assert.Equal(WhoseMovementManager.WhoseMovement.Executing, Phase);
        }

        [Fact]
        public void ComputersGeneratorAddsNothingToThePlayersMoves()
        {
            PlayLevel(5);
            SkipTurn();
            SkipTurn();
            SkipTurn();
            // After three turns platform 25 holds an enemy power station.
            Assert.True(Content(25).GetComponent<PowerStationBehaviour>().IsEnemyObject);
            PlayerManager.Instance.NumberOfMovements -= 5;
            SkipTurn();
            // Moves was lowered to 5 before the skip and the turn adds only 3, so the enemy
            // generator added nothing.
            Assert.Equal(5 + 3, Moves);
        }

        [Fact]
        public void SquadLosesTwoSoldiersPerHit()
        {
            PlayLevel(1);
            // Card slot 2 dropped on platform 6 creates a squad of five soldiers.
            Finger.Drag(CardSlot(2), ScreenOf(Platform(6)));
            SoldiersGroupManager squad = Content(6).GetComponent<SoldiersGroupManager>();
            Assert.Equal(5, squad.ListOfSoldiers.Count);
            EngineHost.Run(6);

            // After one turn the squad has moved to platform 10 and lost 2 soldiers to a hit,
            // leaving 3, and its HP matches that count.
            Assert.Same(squad.gameObject, Content(10));
            Assert.Equal(3, squad.ListOfSoldiers.Count);
            Assert.Equal(3, squad.HP);
        }

        [Fact]
        public void SquadTakesOneTowerHitPointPerSoldier()
        {
            PlayLevel(1);
            PlayCard(2, 8);
            EngineHost.Run(6);
            SkipTurn();
            // The squad has now reached platform 16, so the next skip lets it strike the tower on
            // platform 20.
            Assert.Equal("SoldiersGroupManager", Content(16).tag);
            CommandBaseScript tower = Content(20).GetComponent<CommandBaseScript>();
            Finger.Click("SkipButton");
            EngineHost.Run(0.5f);
            // Tower HP of 8 minus 5, one per soldier in the squad.
            Assert.Equal(8 - 5, tower.HP);
        }

        [Fact]
        public void ComputerFallsBackToTheLeftmostFreePlatformWhenItsPlannedOneIsTaken()
        {
            PlayLevel(3);
            // Platform 14 is already taken by a player soldier when the level starts, which is
            // what forces the fallback.
            Assert.Equal("Soldier", Content(14).tag);
            Finger.Click("SkipButton");
            EngineHost.Run(2.1f);

            GameObject squad = DataManager.Instance.EnemyPlatforms
                .Select(p => p.GetComponent<PlatformScript>().ContentOfPlatform)
                .Single(c => c != null && c.tag == "SoldiersGroupManager");
            // 4.33 is the x of the leftmost free enemy platform, compared to one decimal place.
            Assert.Equal(4.33f, squad.transform.parent.position.x, 1);
            Assert.True(squad.GetComponent<SoldiersGroupManager>().IsEnemyObject);
        }

        [Fact]
        public void StopButtonOfAUnitKeepsItInPlace()
        {
            PlayLevel(1);
            PlayCard(2, 6);
            EngineHost.Run(6);
            GameObject squad = Content(10);
            Tap(10);
            EngineHost.Run(1.1f);
            // Tapping the squad on platform 10 opens its context menu, and the info text reports
            // its 3 remaining soldiers.
            Assert.Equal("3 żołnierze", GameObject.Find("HPInfo_Text").GetComponent<UnityEngine.UI.Text>().text);
            // The last ButtonAction in the menu is taken as the stop action, and its label is
            // checked before tapping it.
            GameObject stop = UIManager.Instance.ContextMenu.GetComponentsInChildren<UnityEngine.UI.Button>()
                .Select(b => b.gameObject).Where(b => b.name == "ButtonAction").Last();
            Assert.Equal("Zatrzymaj", stop.GetComponentInChildren<UnityEngine.UI.Text>().text);
            Finger.Tap(ScreenOf(stop));
            Assert.True(squad.GetComponent<MotionOfUnitScript>().AreStopped);

            Finger.Click("SkipButton");
            EngineHost.Run(1);
            // With AreStopped set, the squad stays on platform 10 through the turn and the soldier
            // on 14 is left in place.
            Assert.Same(squad, Content(10));
            Assert.Equal("Soldier", Content(14).tag);
        }
    }
}
