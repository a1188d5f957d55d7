/*
 * Each test starts a level and plays it through the same inputs a player uses: cards dragged from
 * hand slots onto platforms, taps and holds on platform screen points, and the skip button.
 * Simulated time is advanced between these steps. Assertions read the managers for the phase, the
 * moves left, the hand and what stands on each platform, along with the messages logged for
 * refused actions. After a skip, the turn passes through Executing and AI before a new Player
 * round begins.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Level 1: player columns 1-2 (platforms 1-8, tower on 4), an enemy barricade on 13, an enemy
    /// obstacle on 11 and the enemy tower on 20; the hand is soldier, mortar, squad, barricade,
    /// generator.
    /// </summary>
    public class PlayTests : GameTest
    {
        /// <summary>
        /// Presses for 0.6 seconds on the platform's screen point; this long press opens mortar
        /// targeting or the move panel.
        /// </summary>
        private static void Hold(int platformId)
        {
            Finger.Hold(ScreenOf(Platform(platformId)), 0.6f);
        }

        private static void SkipTurn()
        {
            Finger.Click("SkipButton");
        }

        [Fact]
        public void DraggedCardBuildsOnAnOwnEmptyPlatformAndOtherDropsOnlyWarn()
        {
            PlayLevel(1);

            // Platform 14 is not the player's, so the soldier is not built and a warning is logged
            // instead.
            PlayCard(0, 14);
            Assert.True(Content(14) == null);
            Assert.True(Logged("MessagesManager: To nie jest właściwa platforma"));

            // On the player's own empty platform 6 the soldier is built, one move is spent and the
            // rest of the hand shifts left.
            PlayCard(0, 6);
            Assert.Equal("Soldier", Content(6).tag);
            Assert.False(Content(6).GetComponent<ParentSoldier>().IsEnemyObject);
            Assert.Equal(2, Moves);
            Assert.Equal(new[] { "Moździerz", "Oddział", "Barykada", "Generator" }, Hand);

            // Slot 0 now holds the mortar; dropping it on occupied platform 6 leaves the soldier
            // in place and logs two warnings.
            PlayCard(0, 6);
            Assert.Equal("Soldier", Content(6).tag);
            Assert.True(Logged("MessagesManager: Platforma zajęta"));
            Assert.True(Logged("MessagesManager: Warunki nie są spełnione"));

            // The card in slot 1 is inactive, so dropping it builds nothing and costs no move.
            Assert.False(UIManager.Instance.CardsStorage[1].GetComponent<CardScript>().IsActive);
            PlayCard(1, 7);
            Assert.True(Content(7) == null);
            Assert.Equal(2, Moves);
            Assert.Equal(4, Hand.Length);
        }

        [Fact]
        public void CardDroppedInTheCornerIsSwappedOncePerTurn()
        {
            PlayLevel(1);
            GameObject first = UIManager.Instance.CardsStorage[0];

            // A drop near the bottom-right corner swaps the card: the old object is destroyed, the
            // slot is refilled, the hand stays at five and no move is spent. A second swap in the
            // same turn is refused with a warning.
            Finger.Drag(CardSlot(0), new Vector2(1250, 60));
            EngineHost.Run(0.5f);

            Assert.True(first == null);
            Assert.True(UIManager.Instance.CardsStorage[0] != null);
            Assert.Equal(5, Hand.Length);
            Assert.True(CardsManager.Instance.CardWasReplaced);
            Assert.Equal(3, Moves);

            GameObject second = UIManager.Instance.CardsStorage[1];
            Finger.Drag(CardSlot(1), new Vector2(1250, 60));
            EngineHost.Run(0.5f);
            Assert.Same(second, UIManager.Instance.CardsStorage[1]);
            Assert.True(Logged("MessagesManager: Możesz wymienić tylko jedną kartę na turę"));
        }

        [Fact]
        public void TappedCardIsCentredAndTheOthersHiddenUntilTappedAgain()
        {
            PlayLevel(1);
            GameObject card = UIManager.Instance.CardsStorage[2];
            Vector3 start = card.GetComponent<RectTransform>().position;

            // One tap centres the card and pushes the other cards below -300; a second tap puts it
            // back and returns the others to -30.
            Finger.Tap(CardSlot(2));
            EngineHost.Run(1);
            Assert.Equal(new Vector3(640, 360, 0), card.GetComponent<RectTransform>().position);
            Assert.True(CardsManager.Instance.AllCardsAreFullHide);
            Assert.True(UIManager.Instance.CardsStorage[0].GetComponent<RectTransform>().position.y < -300);

            Finger.Tap(CardSlot(2));
            EngineHost.Run(1);
            Assert.Equal(start, card.GetComponent<RectTransform>().position);
            Assert.False(CardsManager.Instance.AllCardsAreFullHide);
            Assert.Equal(-30, UIManager.Instance.CardsStorage[0].GetComponent<RectTransform>().position.y);

            // Tapped on its visible edge while the cards are half hidden for the computer's turn:
            // once the player's turn comes, the others go all the way down.
            SkipTurn();
            EngineHost.Run(2.5f);
            Finger.Tap(new Vector2(CardSlot(2).x, 20));
            EngineHost.Run(3);
            Assert.Equal(WhoseMovementManager.WhoseMovement.Player, Phase);
            Assert.Equal(-360, UIManager.Instance.CardsStorage[0].GetComponent<RectTransform>().position.y);
        }

        [Fact]
        public void SkippedTurnMovesUnitsThenTheComputerPlaysThenANewRoundStarts()
        {
            PlayLevel(1);
            PlayCard(0, 6);
            GameObject soldier = Content(6);

            SkipTurn();
            // After 1.9 seconds the turn is executing. The soldier has advanced from 6 to 10, four
            // ids on and so one column further, and platform 10 now counts as the player's.
            EngineHost.Run(1.9f);
            Assert.Equal(WhoseMovementManager.WhoseMovement.Executing, Phase);
            Assert.Same(soldier, Content(10));
            Assert.True(Content(6) == null);
            Assert.Contains(Platform(10), DataManager.Instance.PlayerPlatforms);

            // At 2.2 seconds the computer has placed its soldier on 14, and 0.5 seconds later the
            // player's soldier is gone.
            EngineHost.Run(0.3f);
            Assert.Equal(WhoseMovementManager.WhoseMovement.AI, Phase);
            Assert.Equal("Soldier", Content(14).tag);
            Assert.True(Content(14).GetComponent<ParentSoldier>().IsEnemyObject);
            EngineHost.Run(0.5f);
            Assert.True(soldier == null);

            // Two more seconds bring round 2 with five moves and a full hand of five, with the new
            // card last.
            EngineHost.Run(2);
            Assert.Equal(WhoseMovementManager.WhoseMovement.Player, Phase);
            Assert.Equal(2, RoundManager.Instance.NumberOfRounds);
            Assert.Equal(5, Moves);
            Assert.Equal("Berserkerzy", Hand.Last());
            Assert.Equal(5, Hand.Length);
        }

        [Fact]
        public void OnceTheOrderedCardsRunOutTheLastCardOfTheRandomPoolIsDealtToo()
        {
            PlayLevel(1);
            // RemoveRange(5, 2) drops ordered entries 5 and 6, and the random pool is cut to two
            // ids, so the cards dealt in the next two rounds follow from that pool.
            DataManager.Instance.OrderOfCards.RemoveRange(5, 2);
            DataManager.Instance.CardsForRandom = new List<int> { 3, 8 };
            for (int platform = 6; platform >= 5; platform--)
            {
                PlayCard(0, platform);
                SkipTurn();
                EngineHost.Run(6);
            }
            Assert.Equal(new[] { "Pole siłowe", "Berserkerzy" }, Hand.Skip(3));
        }

        [Fact]
        public void HeldMortarMarksItsTargetsAndATappedEnemyPlatformIsShelled()
        {
            PlayLevel(1);
            PlayCard(1, 5);
            SkipTurn();
            EngineHost.Run(6);
            Assert.Equal(4, Moves);

            // Holding the mortar switches to SelectTarget and marks 13 and 17 but not 18; tapping
            // its own platform cancels and clears the marks.
            Hold(5);
            Assert.Equal(WhoseMovementManager.WhoseMovement.SelectTarget, Phase);
            Assert.True(Platform(13).GetComponent<Animator>().GetBool("IsAvailableAsTarget"));
            Assert.True(Platform(17).GetComponent<Animator>().GetBool("IsAvailableAsTarget"));
            Assert.False(Platform(18).GetComponent<Animator>().GetBool("IsAvailableAsTarget"));
            Tap(5);
            Assert.Equal(WhoseMovementManager.WhoseMovement.Player, Phase);
            Assert.False(Platform(13).GetComponent<Animator>().GetBool("IsAvailableAsTarget"));

            // Tapping 13 fires the mortar and spends one move; two seconds later the barricade has
            // lost between 28 and 32 of its 130 points.
            Hold(5);
            Tap(13);
            Assert.Equal(WhoseMovementManager.WhoseMovement.Player, Phase);
            Assert.Equal(3, Moves);
            EngineHost.Run(2);
            int hp = Content(13).GetComponent<IHP>().HP;
            Assert.InRange(hp, 130 - 32, 130 - 28);
            Assert.True(Logged("Projectile1Script: Has destroyed in: Platform: 13"));

            // A third hold in the same turn stays in the Player phase and logs a warning, because
            // the mortar fires once per turn.
            Hold(5);
            Assert.Equal(WhoseMovementManager.WhoseMovement.Player, Phase);
            Assert.True(Logged("MessagesManager: Możesz użyć raz na turę"));
        }

        [Fact]
        public void ShellThatHitsATowerTakesTwoHitPoints()
        {
            PlayLevel(1);
            PlayCard(1, 8);
            Hold(8);
            // The tap aims 0.25 up and 0.6 back along z from platform 20, which puts it on the
            // tower itself.
            Finger.Tap(Camera.main.WorldToScreenPoint(Platform(20).transform.position + new Vector3(0, 0.25f, -0.6f)));
            EngineHost.Run(2);
            Assert.Equal(6, Content(20).GetComponent<CommandBaseScript>().HP);
        }

        [Fact]
        public void HeldUnitStepsSidewaysForAMoveUnlessTheWayIsBlocked()
        {
            PlayLevel(1);
            PlayCard(0, 6);
            GameObject soldier = Content(6);

            // Holding the soldier opens the move panel; Down is refused with a warning, closes the
            // panel and spends no move.
            Hold(6);
            Assert.True(UIManager.Instance.Panel_ChangePositionZ.activeSelf);
            Finger.Click("Button_Down");
            Assert.False(UIManager.Instance.Panel_ChangePositionZ.activeSelf);
            Assert.True(Logged("MessagesManager: Jednostka nie może się tam przesunąć"));
            Assert.Same(soldier, Content(6));
            Assert.Equal(2, Moves);

            // Up moves the soldier to platform 5, reparents it there and costs one move.
            Hold(6);
            Finger.Click("Button_Up");
            Assert.Same(soldier, Content(5));
            Assert.True(Content(6) == null);
            Assert.Equal(Platform(5).transform, soldier.transform.parent);
            Assert.Equal(1, Moves);
        }

        [Fact]
        public void TappedStructureShowsTheContextMenuWhoseRemoveButtonDestroysIt()
        {
            PlayLevel(1);
            PlayCard(0, 6);
            GameObject soldier = Content(6);
            Vector3 view = Camera.main.transform.position;

            // A tap opens the context menu once the camera has flown in to (-2, 2.6, 0) from
            // platform 6, and the hand container is hidden.
            Tap(6);
            EngineHost.Run(1.1f);
            Assert.True(UIManager.Instance.ContextMenu.activeSelf);
            Assert.Equal("Żołnierz", GameObject.Find("Title_Text").GetComponent<Text>().text);
            Assert.Equal("Stan obiektu: 100/100 HP", GameObject.Find("HPInfo_Text").GetComponent<Text>().text);
            Assert.Equal(Platform(6).transform.position + new Vector3(-2, 2.6f, 0), Camera.main.transform.position);
            Assert.False(UIManager.Instance.CardsContainer.gameObject.activeSelf);

            // A second tap closes the menu, returns the camera to where it was and unlocks it.
            Tap(6);
            EngineHost.Run(1.1f);
            Assert.False(UIManager.Instance.ContextMenu.activeSelf);
            Assert.Equal(view, Camera.main.transform.position);
            Assert.False(CameraManager.Instance.CameraIsLocked);

            Tap(6);
            // The menu's action button removes the soldier within 0.1 seconds and closes the menu.
            Finger.Click("ButtonAction");
            EngineHost.Run(0.1f);
            Assert.True(soldier == null);
            Assert.True(Content(6) == null);
            Assert.False(UIManager.Instance.ContextMenu.activeSelf);
        }
    }
}
