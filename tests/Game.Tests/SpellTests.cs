/*
 * The tests drop spell and structure cards on chosen platforms and follow each effect through
 * skipped rounds in simulated time. A refused target is checked by its logged warning and by a
 * move count that does not change.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Spells and special structures. Level 3: the hand is frost, meteor, nuller, force field,
    /// soldier; an enemy soldier stands on 14 next to the player's 10, another on 21 among enemy
    /// platforms, an enemy mortar on 18.
    /// </summary>
    public class SpellTests : GameTest
    {
        [Fact]
        public void FrostFreezesTheTargetForTwoRounds()
        {
            PlayLevel(3);
            MortarScript mortar = Content(18).GetComponent<MortarScript>();
            // Frost costs two of the three moves and freezes the mortar where it stands.
            PlayCard(0, 18);
            Assert.Equal(1, Moves);
            Assert.True(mortar.IsFrozen);
            Assert.Same(mortar.gameObject, Content(18));

            // Each skip plus six seconds is one full round. The mortar is still frozen in round 2
            // and thawed in round 3, with the frost object gone from the platform.
            Finger.Click("SkipButton");
            EngineHost.Run(6);
            Assert.Equal(2, RoundManager.Instance.NumberOfRounds);
            Assert.True(mortar.IsFrozen);
            Finger.Click("SkipButton");
            EngineHost.Run(6);
            Assert.Equal(3, RoundManager.Instance.NumberOfRounds);
            Assert.False(mortar.IsFrozen);
            Assert.True(Platform(18).transform.Find("Frost") == null);
        }

        [Fact]
        public void MeteorRemovesTheTarget()
        {
            PlayLevel(3);
            GameObject soldier = Content(14);
            // The meteor destroys the soldier at once, and its own object leaves the platform
            // within a second.
            PlayCard(1, 14);
            Assert.True(soldier == null);
            Assert.True(Content(14) == null);
            EngineHost.Run(1);
            Assert.True(Platform(14).transform.Find("Meteor") == null);
        }

        [Fact]
        public void NullerHandsOverAnEnemyUnitOnlyNextToAPlayerPlatform()
        {
            PlayLevel(3);
            // Platform 21 is not next to a player platform, so the nuller is refused and no move
            // is spent.
            PlayCard(2, 21);
            Assert.True(Logged("MessagesManager: Cel musi sąsiadować z platformą gracza"));
            Assert.True(Content(21).GetComponent<ParentSoldier>().IsEnemyObject);
            Assert.Equal(3, Moves);

            GameObject soldier = Content(14);
            // On 14, next to the player's 10, both the soldier and its platform change sides, and
            // the player and computer lists are updated to match.
            PlayCard(2, 14);
            Assert.False(soldier.GetComponent<ParentSoldier>().IsEnemyObject);
            Assert.False(Platform(14).GetComponent<PlatformScript>().IsEnemyObject);
            Assert.Contains(Platform(14), DataManager.Instance.PlayerPlatforms);
            Assert.Contains(soldier, PlayerManager.Instance.GameObjectsPlayer);
            Assert.DoesNotContain(soldier, AI_Main.Instance.GameObjectsAI);
        }

        [Fact]
        public void ForceFieldIsRefusedNextToAnEnemyPlatform()
        {
            PlayLevel(3);
            Finger.Click("SkipButton");
            EngineHost.Run(6);
            Assert.Equal(6, Moves);

            // One skipped round leaves six moves. The field is refused on 12 beside enemy
            // platforms, and building it on 1 costs four.
            PlayCard(3, 12);
            Assert.True(Content(12) == null);
            Assert.True(Logged("MessagesManager: Wymagane sąsiadujące platformy gracza"));
            Assert.Equal(6, Moves);

            PlayCard(3, 1);
            Assert.Equal("ProtectiveFieldGenerator", Content(1).tag);
            Assert.Equal(2, Moves);
        }

        [Fact]
        public void BerserkerBreaksTheBarricadeInFront()
        {
            PlayLevel(4);
            GameObject barricade = Content(20);
            // The barricade leaves platform 20 as soon as the berserkers are placed and is
            // destroyed within three seconds.
            PlayCard(0, 14);
            Assert.Equal("Berserkers", Content(14).name);
            Assert.True(Content(20) == null);
            EngineHost.Run(3);
            Assert.True(barricade == null);
        }

        [Fact]
        public void ObstacleBlocksAUnitForATurn()
        {
            PlayLevel(1);
            GameObject obstacle = Content(11);
            // The soldier on 7 waits out its first turn while the obstacle on 11 is destroyed, and
            // moves onto 11 on the next turn.
            PlayCard(0, 7);
            GameObject soldier = Content(7);
            Finger.Click("SkipButton");
            EngineHost.Run(1);
            Assert.True(obstacle == null);
            Assert.Same(soldier, Content(7));
            EngineHost.Run(5);
            Finger.Click("SkipButton");
            EngineHost.Run(1);
            Assert.Same(soldier, Content(11));
        }
    }
}
