/*
 * The tests drive the intro menu by clicking named buttons and by tapping or dragging screen
 * points. They then read state back from the singleton managers, PlayerPrefs and the active scene.
 * Progress is seeded directly through DataManager before a panel is opened, so the menu shows
 * values the test controls. The areas covered are options that survive a simulated restart,
 * translation, progress reset, the exit dialog, the card gallery, the level picker and the level
 * maker button.
 */
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        private static Text StartButtonText => GameObject.Find("Button_Start").GetComponentInChildren<Text>();

        [Fact]
        public void OptionsAreSavedAndReadBackOnTheNextStart()
        {
            // A file in the temp folder holds the saved options; deleting it first means the run
            // starts with no saved settings, whatever an earlier run left.
            string prefs = Path.Combine(Path.GetTempPath(), "options-test.prefs");
            File.Delete(prefs);
            EngineHost.PlayerPrefsPath = prefs;
            StartIntro();
            Assert.Equal("Graj", StartButtonText.text);

            // Each click flips one option: music off, blur off, and the language dropdown to
            // English, which the start button's caption then shows.
            Finger.Click("Button_Options");
            Finger.Click("Toggle_SettingsMusic");
            Finger.Click("Toggle_SettingsBlurEffect");
            Finger.Click("Dropdown_Language");

            Assert.False(LocalSettings.Instance.MusicIsOn);
            Assert.True(MusicManager.Instance.GetComponent<AudioSource>().mute);
            Assert.False(UIManager.Instance.Image_BlurEffect.activeSelf);
            Assert.Equal("Play", StartButtonText.text);
            // Opening the what's-new panel from the options replaces the options panel, and
            // closing it brings the options panel back.
            Finger.Click("Button_WhatsNew");
            Assert.True(UIManager.Instance.Panel_WhatsNew.activeSelf);
            Assert.False(UIManager.Instance.Panel_Options.activeSelf);
            Finger.Click("Button_WhatsNewClose");
            Assert.False(UIManager.Instance.Panel_WhatsNew.activeSelf);
            Assert.True(UIManager.Instance.Panel_Options.activeSelf);

            // Resetting the host and registering the scenes again with the same prefs file stands
            // in for a restart, so everything asserted after it must come from what was saved; the
            // music-effect toggle was never clicked and must still read on.
            EngineHost.Reset();
            Scenes.Register();
            EngineHost.PlayerPrefsPath = prefs;
            StartIntro();

            Assert.False(UIManager.Instance.Toggle_SettingsMusic.isOn);
            Assert.True(UIManager.Instance.Toggle_SettingsMusicEffect.isOn);
            Assert.False(UIManager.Instance.Toggle_SettingsBlurEffect.isOn);
            Assert.False(UIManager.Instance.Image_BlurEffect.activeSelf);
            Assert.Equal("English", UIManager.Instance.Dropdown_Language.captionText.text);
            Assert.True(MusicManager.Instance.GetComponent<AudioSource>().mute);
            Assert.Equal("Play", StartButtonText.text);
            File.Delete(prefs);
        }

        [Fact]
        public void ControlsFilledFromSavedSettingsDoNotSaveThem()
        {
            // Music is seeded as off before the menu starts, so filling the toggle from it is the
            // only step that could write to prefs.
            PlayerPrefs.SetInt("MusicIsOn", 0);
            StartIntro();
            Assert.False(UIManager.Instance.Toggle_SettingsMusic.isOn);
            // Still 0 and still no language key: setting the controls from saved values did not
            // trigger a save.
            Assert.Equal(0, PlayerPrefs.GetInt("MusicIsOn"));
            Assert.False(PlayerPrefs.HasKey("SelectedLanguage"));

            // With IsInitialized cleared, SaveSettingsToPlayerPrefs leaves the stored value alone
            // even though MusicIsOn is now true.
            LocalSettings.Instance.IsInitialized = false;
            LocalSettings.Instance.MusicIsOn = true;
            LocalSettings.Instance.SaveSettingsToPlayerPrefs();
            Assert.Equal(0, PlayerPrefs.GetInt("MusicIsOn"));
        }

        [Fact]
        public void TranslationFollowsTheLanguageAndFallsBackToTheKey()
        {
            StartIntro();
            Assert.Equal("Moździerz", LanguageManager.Instance.GetTranslate("object_mortar_title"));
            // Card titles are translation keys too, so CardsInfo[2].Title goes through the same
            // lookup.
            Assert.Equal("Baza dowodzenia", LanguageManager.Instance.GetTranslate(CardsManager.CardsInfo[2].Title));

            LocalSettings.Instance.SelectedLanguage = LocalSettings.Languages.English;
            // The language is switched in the settings and the table is rebuilt with
            // InitializeTranslates before the English strings are looked up.
            LanguageManager.Instance.InitializeTranslates();
            Assert.Equal("Mortar", LanguageManager.Instance.GetTranslate("object_mortar_title"));
            Assert.Equal("Version 1.0", string.Format(LanguageManager.Instance.GetTranslate("intro_options_version"), Application.version));
        }

        [Fact]
        public void ResetDialogClearsProgress()
        {
            StartIntro();
            // Rating level 0 with 3 stars unlocks level 1, which is checked before the reset.
            DataManager.Instance.ActualLevelNumber = 0;
            DataManager.Instance.UpdateLevelData(3);
            DataManager.Instance.LevelMakerIsUnlocked = true;
            PlayerPrefs.SetInt("LevelMakerIsUnlocked", 1);
            Assert.False(DataManager.Instance.Levels[1].IsLocked);

            Finger.Click("Button_Options");
            Finger.Click("Button_Reset");
            Assert.True(UIManager.Instance.Panel_Reset.activeSelf);
            // Confirming the reset closes both the dialog and the options panel, zeroes the
            // rating, relocks level 1 but keeps level 0 open, and clears the level maker flag both
            // in memory and in prefs.
            Finger.Click("Button_ResetYes");

            Assert.False(UIManager.Instance.Panel_Reset.activeSelf);
            Assert.False(UIManager.Instance.Panel_Options.activeSelf);
            Assert.Equal(0, DataManager.Instance.Levels[0].Rating);
            Assert.True(DataManager.Instance.Levels[1].IsLocked);
            Assert.False(DataManager.Instance.Levels[0].IsLocked);
            Assert.False(DataManager.Instance.LevelMakerIsUnlocked);
            Assert.Equal(0, PlayerPrefs.GetInt("LevelMakerIsUnlocked"));
        }

        [Fact]
        public void ExitPanelOpensClosesAndQuitsAndTheSocialLinkOpens()
        {
            StartIntro();
            // Answering no closes the exit panel without a quit request; only the yes button at
            // the end sets QuitRequested.
            Finger.Click("Button_Exit");
            Assert.True(UIManager.Instance.Panel_Exit.activeSelf);
            Finger.Click("Button_ExitNo");
            Assert.False(UIManager.Instance.Panel_Exit.activeSelf);
            Assert.False(EngineHost.QuitRequested);

            Finger.Click("Button_Options");
            Finger.Click("Button_Social");
            Assert.Equal("https://social.example/studio-page/", Application.LastOpenedURL);
            Finger.Click("Button_OptionsBack");

            Finger.Click("Button_Exit");
            Finger.Click("Button_ExitYes");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void GalleryListsTheCardsAndATappedCardShowsItsStructure()
        {
            StartIntro();
            Finger.Click("Button_Cards");
            EngineHost.Run(1);

            Transform content = GameObject.Find("Content").transform;
            // The gallery holds one entry per structure in StructuresForIntroListOfCards. Entry 1
            // sits 190 units to the right of entry 0, and its texts at index 0, 2 and 3 are its
            // title and two numbers.
            Assert.Equal(DataManager.Instance.StructuresForIntroListOfCards.Length, content.childCount);
            Assert.Equal(new Vector2(190, 0), content.GetChild(1).GetComponent<RectTransform>().anchoredPosition);
            Text[] generator = content.GetChild(1).GetComponentsInChildren<Text>();
            Assert.Equal("Generator", generator[0].text);
            Assert.Equal("2", generator[2].text);
            Assert.Equal("1", generator[3].text);
            Assert.Equal("Moździerz", content.GetChild(0).GetComponentsInChildren<Text>()[0].text);

            // Entry 1 is tapped and then entry 3; the presentation platform shows only the last
            // choice, the soldier, and no swipe hint remains.
            Finger.Tap(ScreenOf(content.GetChild(1).gameObject));
            Finger.Tap(ScreenOf(content.GetChild(3).gameObject));
            EngineHost.Run(1);

            Transform platform = GameObject.Find("PresentationPlatform").transform;
            Assert.True(platform.Find("Soldier") != null);
            Assert.True(platform.Find("Generator") == null);
            Assert.True(EngineHost.FindAny("AdviceSwipeLeftRight") == null);

            // An 800-pixel drag to the left scrolls the list far enough that entry 10 lies within
            // the screen width before it is tapped.
            Finger.Drag(new Vector2(1000, 380), new Vector2(200, 380));
            Vector2 nuller = ScreenOf(content.GetChild(10).gameObject);
            Assert.InRange(nuller.x, 0, Screen.width);
            Finger.Tap(nuller);
            Assert.True(platform.Find("Nuller") != null);

            // Reloading the menu scene and reopening the gallery checks that the swipe hint stays
            // gone.
            GameManager.Instance.LoadTheScene(1);
            EngineHost.Run(1);
            Finger.Click("Button_Cards");
            Assert.True(EngineHost.FindAny("AdviceSwipeLeftRight") == null);
        }

        [Fact]
        public void LevelPickerPagesWithinItsEndsAndLoadsOnlyUnlockedLevels()
        {
            StartIntro();
            Finger.Click("Button_Start");
            Assert.Equal("0/33", GameObject.Find("Progress_Text").GetComponent<Text>().text);
            Vector2 left = new Vector2(400, 400), right = new Vector2(900, 400), level = new Vector2(640, 400);

            Finger.Drag(left, right);
            Assert.Equal(0, GameManager.Instance.LevelToLoad);
            // Twelve left drags, each given 0.6 seconds to settle, stop at index 10, so paging
            // goes no further however many drags follow.
            for (int i = 0; i < 12; i++)
            {
                Finger.Drag(right, left);
                EngineHost.Run(0.6f);
            }
            Assert.Equal(10, GameManager.Instance.LevelToLoad);
            Assert.False(Panel_Levels_Script.Instance.ActualLevelIsAvailable);

            // Tapping a level that is not available vibrates once, and the Intro scene stays
            // active.
            Finger.Tap(level);
            EngineHost.Run(1);
            Assert.Equal(1, Handheld.VibrateCount);
            Assert.Equal("Intro", SceneManager.GetActiveScene().name);

            Finger.Click("Button_LevelsBack");
            Finger.Click("Button_Start");
            Assert.Equal(10, GameManager.Instance.LevelToLoad);
            // The picker reopened on level 10; ten right drags walk back to level 0, which is
            // available and loads the LevelLoader scene.
            for (int i = 0; i < 10; i++)
            {
                Finger.Drag(left, right);
                EngineHost.Run(0.6f);
            }
            Assert.Equal(0, GameManager.Instance.LevelToLoad);
            Assert.True(Panel_Levels_Script.Instance.ActualLevelIsAvailable);

            Finger.Tap(level);
            EngineHost.Run(1);
            Assert.Equal("LevelLoader", SceneManager.GetActiveScene().name);
            Assert.Equal(0, DataManager.Instance.ActualLevelNumber);
        }

        [Fact]
        public void LevelMakerButtonShowsItsToastUntilUnlockedThenLoadsTheLevelMaker()
        {
            StartIntro();
            Finger.Click("Button_Start");
            Finger.Click("Button_LevelMaker");
            // While the level maker is locked, its button only shows a toast and the level panel
            // is not fully open. Tapping the toast hides it and restores the panel.
            Assert.True(Panel_Levels_Script.Instance.ToastLevelMaker.activeSelf);
            Assert.False(Panel_Levels_Script.Instance.IsFullOpenPanelLevel);
            Finger.Click("ToastLevelMaker");
            Assert.False(Panel_Levels_Script.Instance.ToastLevelMaker.activeSelf);
            Assert.True(Panel_Levels_Script.Instance.IsFullOpenPanelLevel);

            // Setting the unlock flag in memory is enough for the same button to load the
            // LevelMaker scene.
            DataManager.Instance.LevelMakerIsUnlocked = true;
            Finger.Click("Button_LevelMaker");
            EngineHost.Run(1);
            Assert.Equal("LevelMaker", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void StarTotalCountsEveryLevelsRating()
        {
            StartIntro();
            DataManager.Instance.ActualLevelNumber = 0;
            // Level 0 gets 2 and then 1 stars, and level 3 gets 3. The counter reads 5 = 2 + 3, so
            // the lower second rating does not replace the higher one. Rating level 3 unlocks
            // level 4 but leaves level 2 locked.
            DataManager.Instance.UpdateLevelData(2);
            DataManager.Instance.UpdateLevelData(1);
            DataManager.Instance.ActualLevelNumber = 3;
            DataManager.Instance.UpdateLevelData(3);

            Finger.Click("Button_Start");

            Assert.Equal("5/33", GameObject.Find("Progress_Text").GetComponent<Text>().text);
            Assert.Equal(2, DataManager.Instance.Levels[0].Rating);
            Assert.False(DataManager.Instance.Levels[4].IsLocked);
            Assert.True(DataManager.Instance.Levels[2].IsLocked);
        }
    }
}
