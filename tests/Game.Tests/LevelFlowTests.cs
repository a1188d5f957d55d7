/*
 * Plays whole levels through the GameTest helpers and checks how a level ends and what the in-game
 * controls do. Each test loads a level with PlayLevel and acts through simulated touches or by
 * setting game state directly. It advances simulated time with EngineHost.Run, then asserts on the
 * manager singletons, objects found by name, PlayerPrefs and Time.timeScale. The waits passed to
 * Run are part of what is checked: most assertions expect a change to have happened within exactly
 * that much simulated time.
 */
using System.Linq;
using Example;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LevelFlowTests : GameTest
    {
        /// <summary>
        /// Collects every Text under the named object in GetComponentsInChildren order. The tests
        /// index into this array by position, so reordering the summary's children changes which
        /// text each index reads.
        /// </summary>
        private static string[] SummaryTexts(string content)
        {
            return GameObject.Find(content).GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        }

        [Fact]
        public void DestroyingTheEnemyTowerOpensTheWinSummaryAndUnlocksTheNextLevel()
        {
            PlayLevel(0);
            Finger.Click("Button_SkipTutorial");
            PlayCard(1, 8);
            EngineHost.Run(5);
            Assert.Equal(WhoseMovementManager.WhoseMovement.Player, Phase);
            // Counted before the skip, so the check below sees exactly one interstitial added by
            // the win.
            int interstitials = InterstitialAd.ShownCount;
            // Skipping the turn is what ends the level here. Half a second later, the base on
            // platform 16 must be at 0 HP and the summary open in place of the game UI.
            Finger.Click("SkipButton");
            EngineHost.Run(0.5f);

            Assert.Equal(0, Content(16).GetComponent<CommandBaseScript>().HP);
            Assert.True(UIManager.Instance.Panel_Summary.activeSelf);
            Assert.False(UIManager.Instance.UIContainer.activeSelf);
            string[] texts = SummaryTexts("Win_Content");
            Assert.Equal("Rundy: 2", texts[1]);
            Assert.StartsWith("Czas: 0:", texts[2]);
            Assert.Equal("Szkolenie", texts[3]);
            Assert.Equal("Platformy: 9 / 7", texts[4]);
            Assert.Equal(2, UIManager.Instance.Panel_Summary.GetComponent<Panel_SummaryScript>().Images_Stars
                .Count(s => s.sprite == UIManager.Instance.Panel_Summary.GetComponent<Panel_SummaryScript>().Star_Full));
            Assert.Equal(2, DataManager.Instance.Levels[0].Rating);
            Assert.False(DataManager.Instance.Levels[1].IsLocked);
            Assert.Equal(interstitials + 1, InterstitialAd.ShownCount);

            // One second after the summary opens, time scale is 0, and the level timer must not
            // move over the following second. Continue then returns to the Intro scene with time
            // scale back at 1.
            EngineHost.Run(1);
            Assert.Equal(0, Time.timeScale);
            float time = DataManager.Instance.TimeOfLevel;
            EngineHost.Run(1);
            Assert.Equal(time, DataManager.Instance.TimeOfLevel);
            Finger.Click("Continue_Button");
            EngineHost.Run(1);
            Assert.Equal("Intro", SceneManager.GetActiveScene().name);
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void LosingTheOwnTowerOpensTheLoseSummary()
        {
            PlayLevel(1);
            // No time is run after this 5-point hit, so the lose content must already exist on the
            // next line. Level 1's rating stays 0.
            Content(4).GetComponent<CommandBaseScript>().HP -= 5;
            Assert.True(GameObject.Find("Lose_Content") != null);
            Assert.True(GameObject.Find("Win_Content") == null);
            Assert.Equal("Pierwszy kontakt", SummaryTexts("Lose_Content")[1]);
            Assert.Equal(0, DataManager.Instance.Levels[1].Rating);
        }

        [Fact]
        public void WinningLevelFiveUnlocksTheLevelMakerAndHoldingMostPlatformsGivesThreeStars()
        {
            PlayLevel(5);
            Assert.All(new[] { 4, 17, 22, 28 }, id => Assert.True(Content(id) != null));
            // ToList copies the enemy platforms first, so the loop does not enumerate the live
            // list while SetOwner changes owners. Platform 28 is left to the enemy, so zeroing its
            // base's HP is what wins the level.
            foreach (GameObject platform in DataManager.Instance.EnemyPlatforms.Where(p => p != Platform(28)).ToList())
            {
                platform.GetComponent<PlatformScript>().SetOwner(false);
            }
            Content(28).GetComponent<CommandBaseScript>().HP = 0;

            Assert.True(DataManager.Instance.LevelMakerIsUnlocked);
            Assert.Equal(1, PlayerPrefs.GetInt("LevelMakerIsUnlocked"));
            Assert.Equal(3, DataManager.Instance.Levels[5].Rating);
        }

        [Fact]
        public void InGameMenuMutesTheMusicPausesOnSurrenderAndRestartsTheLevel()
        {
            PlayLevel(1);
            Finger.Click("Button_Music");
            Assert.False(LocalSettings.Instance.MusicIsOn);
            Assert.Equal(0, PlayerPrefs.GetInt("MusicIsOn"));
            Assert.True(MusicManager.Instance.GetComponent<AudioSource>().mute);

            Finger.Click("Button_Surrender");
            Assert.True(UIManager.Instance.Panel_Surrender.activeSelf);
            Assert.Equal(0, Time.timeScale);
            Finger.Click("Button_SurrenderNo");
            Assert.Equal(1, Time.timeScale);
            Assert.False(UIManager.Instance.Panel_Surrender.activeSelf);

            // The card played on platform 6 before the restart is there to show that the reload
            // clears it. The old BuildingManager is kept to prove that a new one was made.
            PlayCard(0, 6);
            BuildingManager before = BuildingManager.Instance;
            Finger.Click("Button_RestartLevel");
            EngineHost.Run(4);
            Assert.NotSame(before, BuildingManager.Instance);
            Assert.True(Content(6) == null);
            Assert.Equal(3, Moves);
            Assert.Equal(5, Hand.Length);
        }

        [Fact]
        public void ScheduledRoundMovesTheListedPlatformsAndTheTurnGoesOnFourSecondsLater()
        {
            PlayLevel(2, 6);
            PlayCard(0, 6);
            Assert.Equal(new Vector3(4.31f, 30, 1.5f), Platform(13).transform.position);
            // Three rounds of skipping and waiting 5 s each. After the third, the phase must be
            // PositionChange. Within 3 s platform 13 moves from z 1.5 to 4.5, and one more second
            // gives the turn back to the player in round 4: four seconds in all.
            for (int round = 1; round <= 3; round++)
            {
                if (round == 3)
                {
                    // Coming back from the mortar's target selection starts no change.
                    Finger.Hold(ScreenOf(Platform(6)), 0.6f);
                    Tap(6);
                    Assert.Equal(WhoseMovementManager.WhoseMovement.Player, Phase);
                }
                Finger.Click("SkipButton");
                EngineHost.Run(5);
            }
            Assert.Equal(WhoseMovementManager.WhoseMovement.PositionChange, Phase);
            Assert.Equal(3, RoundManager.Instance.NumberOfRounds);
            EngineHost.Run(3);
            Assert.Equal(new Vector3(4.31f, 30, 4.5f), Platform(13).transform.position);
            EngineHost.Run(1);
            Assert.Equal(WhoseMovementManager.WhoseMovement.Player, Phase);
            Assert.Equal(4, RoundManager.Instance.NumberOfRounds);
        }

        [Fact]
        public void TerrainLevelsPlaceTerrainAndSkyForTheirTimeOfDay()
        {
            PlayLevel(6, 6);
            Transform spawn = GameObject.Find("TerrainSpawnPosition").transform;
            Assert.Equal("Terrain", spawn.GetChild(0).name);
            Material sky = spawn.Find("Sky").GetComponent<MeshRenderer>().material;
            Assert.Equal(new Vector2(0.25f, 0), sky.mainTextureOffset);
            Assert.Equal(Color.gray, RenderSettings.ambientLight);
            Assert.True(Platform(1).GetComponent<Animator>().GetBool("Immobility"));
            Assert.True(GameObject.Find("Sea") == null);

            PlayLevel(10, 6);
            sky = GameObject.Find("TerrainSpawnPosition").transform.Find("Sky").GetComponent<MeshRenderer>().material;
            Assert.Equal(new Vector2(0.5f, 0), sky.mainTextureOffset);
            Assert.Equal(Color.black, RenderSettings.ambientLight);
            Assert.True(GameObject.Find("Sea") != null);
            Assert.False(Platform(1).GetComponent<Animator>().GetBool("Immobility"));

            // This is the same call PlayLevel makes, but issued from inside the running level 10.
            // The expected ambient colour shows that level 10's black lighting is not carried
            // over.
            GameManager.Instance.LevelToLoad = 9;
            GameManager.Instance.LoadTheScene(2);
            EngineHost.Run(4);
            Assert.Equal(new Color(0.212f, 0.227f, 0.259f, 1f), RenderSettings.ambientLight);
        }

        [Fact]
        public void OneFingerPansWithinTheBoardAndAPinchChangesTheZoom()
        {
            PlayLevel(1);
            Transform camera = Camera.main.transform;
            // A 40 px drag left moves the camera x into 1.3–1.5, and a long drag left stops at
            // 1.73. The long drags right and then up end at x -2 and z -5.
            Finger.Drag(new Vector2(640, 450), new Vector2(600, 450));
            Assert.InRange(camera.position.x, 1.3f, 1.5f);
            Finger.Drag(new Vector2(640, 450), new Vector2(100, 450));
            Assert.Equal(1.73f, camera.position.x, 3);
            Finger.Drag(new Vector2(100, 450), new Vector2(1200, 450));
            Finger.Drag(new Vector2(640, 300), new Vector2(640, 700));
            Assert.Equal(new Vector3(-2, 35, -5), camera.position);

            // Spreading two fingers from 200 to 400 px apart must give a field of view of 40, and
            // two pinches back to 200 must give 80. The x then expected is 1.73 / 2 − 0.85 =
            // 0.015.
            Finger.Pinch(new Vector2(640, 450), 200, 400);
            EngineHost.Run(1);
            Assert.Equal(40, Camera.main.fieldOfView);
            Finger.Pinch(new Vector2(640, 450), 400, 200);
            Finger.Pinch(new Vector2(640, 450), 400, 200);
            EngineHost.Run(1);
            Assert.Equal(80, Camera.main.fieldOfView);
            Assert.True(CameraFieldOfView.Instance.lockUpdate);
            Assert.Equal(new Vector3(1.73f / 2 - 0.85f, 35, -2.5f), camera.position);
        }

        [Fact]
        public void ToastClearsAfterFiveSecondsAndADamagedStructureShowsItsLifeStrip()
        {
            PlayLevel(1);
            // Slot 0 onto platform 14 is refused with a toast. PlayCard already ran 1.5 s, so the
            // 3.6 s below make 5.1 s, just past the five seconds the toast must last.
            PlayCard(0, 14);
            Assert.Equal("To nie jest właściwa platforma", MessagesManager.Instance.ActiveMessage);
            Assert.True(EngineHost.FindAny("Message") != null);
            EngineHost.Run(3.6f);
            Assert.True(EngineHost.FindAny("Message") == null);
            Assert.Equal("", MessagesManager.Instance.ActiveMessage);

            PlayCard(1, 5);
            // Holding platform 5 for 0.6 s and then tapping 13 aims at the structure on platform
            // 13. Two seconds later its life strip must be showing.
            Finger.Hold(ScreenOf(Platform(5)), 0.6f);
            Tap(13);
            EngineHost.Run(2);
            IHP barricade = Content(13).GetComponent<IHP>();
            LifeStripScript strip = barricade.LSS;
            Assert.True(strip.gameObject.activeSelf);
            // The strip shows HP as a percent of 130, rounded, so HP 65 reads "50% HP". Three more
            // seconds must hide the strip again.
            Assert.Equal(Mathf.Round(barricade.HP / 130f * 100) + "% HP", strip.HPPoints.text);
            EngineHost.Run(3);
            Assert.False(strip.gameObject.activeSelf);
        }
    }
}
