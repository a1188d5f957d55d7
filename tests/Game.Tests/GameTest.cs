using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the engine afresh with the example's scenes, as a player starts the game.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly List<string> Log = new List<string>();

        protected GameTest()
        {
            EngineHost.Reset();
            EngineHost.Log = Log.Add;
            UnityEngine.Random.InitState(7);
            Scenes.Register();
        }

        /// <summary>
        /// No game script may have thrown while the test played.
        /// </summary>
        public void Dispose()
        {
            EngineHost.Reset();
            Assert.DoesNotContain(Log, line => line.Contains("Exception"));
        }

        /// <summary>
        /// Launches scene 0 as a returning player and waits until the intro runs.
        /// </summary>
        protected void StartIntro()
        {
            PlayerPrefs.SetInt("FirstRun", 0);
            EngineHost.LoadScene(0);
            EngineHost.Run(3);
            Assert.Equal(1, GameManager.Instance.ActualSceneInfo.buildIndex);
        }

        /// <summary>
        /// Loads a level the way the level picker does and waits until the player's turn.
        /// </summary>
        protected void PlayLevel(int level, float preparing = 4)
        {
            StartIntro();
            GameManager.Instance.LevelToLoad = level;
            GameManager.Instance.LoadTheScene(2);
            EngineHost.Run(preparing);
        }

        protected static GameObject Platform(int id)
        {
            return GameObject.Find("Platform: " + id);
        }

        protected static GameObject Content(int id)
        {
            return Platform(id).GetComponent<PlatformScript>().ContentOfPlatform;
        }

        protected static Vector2 ScreenOf(GameObject obj)
        {
            return EngineHost.ScreenPointOf(obj);
        }

        protected static Vector2 CardSlot(int slot)
        {
            return ScreenOf(UIManager.Instance.CardsStorage[slot]);
        }

        /// <summary>
        /// Drags the card of a hand slot onto the platform with that ID and waits until a card that
        /// was not played is back in its slot.
        /// </summary>
        protected static void PlayCard(int slot, int platformId)
        {
            Finger.Drag(CardSlot(slot), ScreenOf(Platform(platformId)));
            EngineHost.Run(1.5f);
        }

        protected static void Tap(int platformId)
        {
            Finger.Tap(ScreenOf(Platform(platformId)));
        }

        protected static WhoseMovementManager.WhoseMovement Phase => WhoseMovementManager.Instance.WhoseIsMovement;

        protected static int Moves => PlayerManager.Instance.NumberOfMovements;

        /// <summary>
        /// The titles shown on the cards of the hand, slot by slot.
        /// </summary>
        protected static string[] Hand => UIManager.Instance.CardsStorage.Where(c => c != null)
            .Select(c => c.GetComponentsInChildren<UnityEngine.UI.Text>()[0].text).ToArray();

        protected bool Logged(string text)
        {
            return Log.Any(line => line.Contains(text));
        }
    }
}
