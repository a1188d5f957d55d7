/*
 * Drives the game's startup through EngineHost and checks that scene 0 stays on Loading before
 * switching to Intro. The first run gets a longer wait with the first-run text shown, and a launch
 * with FirstRun already 0 gets a shorter one. Each test advances simulated time with
 * EngineHost.Run and asserts on the active scene, scene objects and PlayerPrefs. One test plays
 * two scripted sessions against the same prefs file with EngineHost.Reset between them, so only
 * what the first session saved carries over.
 */
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void FirstLaunchShowsTheFirstRunTextThenTheIntroWithManagersCreatedOnce()
        {
            EngineHost.LoadScene(0);
            // At 6.5 seconds the game is still on Loading with the first-run text shown, and one
            // more second reaches Intro.
            EngineHost.Run(6.5f);
            Assert.Equal("Loading", SceneManager.GetActiveScene().name);
            Assert.True(GameObject.Find("FirstRunText") != null);
            EngineHost.Run(1);
            Assert.Equal("Intro", SceneManager.GetActiveScene().name);
            // The default of 1 means a missing key would fail here, so this proves the first run
            // stored 0.
            Assert.Equal(0, PlayerPrefs.GetInt("FirstRun", 1));
            // These instances are kept so the Assert.Same checks below can show that loading build
            // index 1 keeps the same singletons.
            DataManager data = DataManager.Instance;
            GameManager game = GameManager.Instance;
            MusicManager music = MusicManager.Instance;

            GameManager.Instance.LoadTheScene(1);
            EngineHost.Run(1);

            Assert.Equal(1, GameManager.Instance.ActualSceneInfo.buildIndex);
            Assert.Same(data, DataManager.Instance);
            Assert.Same(game, GameManager.Instance);
            Assert.Same(music, MusicManager.Instance);
        }

        [Fact]
        public void WhatTheFirstRunLearnedIsWrittenWhenTheGameEnds()
        {
            string prefs = Path.Combine(Path.GetTempPath(), "first-run-test.prefs");
            File.Delete(prefs);
            EngineHost.PlayerPrefsPath = prefs;
            // First session: wait 8 seconds, click the cards button and tap a screen point, with
            // prefs written to the temp file.
            Program.Play(new StringReader("wait 8\nclick Button_Cards\ntap 640 600\n"));

            // Reset clears the engine state, so the second session sees only what the first wrote
            // to the prefs file.
            EngineHost.Reset();
            EngineHost.Log = Log.Add;
            EngineHost.PlayerPrefsPath = prefs;
            Program.Play(new StringReader("wait 2.5\nclick Button_Cards\n"));
            Assert.Equal("Intro", SceneManager.GetActiveScene().name);
            Assert.True(EngineHost.FindAny("AdviceSwipeLeftRight") == null);
            File.Delete(prefs);
        }

        [Fact]
        public void LaterLaunchWaitsTwoSeconds()
        {
            // Storing 0 first makes this a later launch, so no first-run text should be created.
            PlayerPrefs.SetInt("FirstRun", 0);
            EngineHost.LoadScene(0);
            // At 1.9 seconds the game is still Loading, and by 2.4 it is on Intro, which brackets
            // a two-second wait.
            EngineHost.Run(1.9f);
            Assert.Equal("Loading", SceneManager.GetActiveScene().name);
            Assert.True(GameObject.Find("FirstRunText") == null);
            EngineHost.Run(0.5f);
            Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        }
    }
}
