/*
 * Builds the menu scene's objects and wires them into one UIManager, whose GameObject also serves
 * as the canvas that every menu element is parented to. Build first adds the initializer with its
 * three manager prefabs. It then makes the cameras, platforms and particles, then the menu images
 * and buttons, and last the panels. Each panel is built inactive, and its button callbacks call
 * the UIManager's Click_ methods with true, while the matching back or no buttons pass false.
 * Order matters: LevelsPanel copies ui.Button_Start, so it has to run after the main buttons are
 * made.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Scene 1: the menu with the level picker, the card gallery, the options and the exit panel.
    /// </summary>
    public static class IntroScene
    {
        public static void Build()
        {
            // Make.Add runs the lambda straight after adding the component, so the three prefab
            // fields are filled before Build goes on.
            Make.Add<InitializerIntro>(Make.Object("Initializer"), i =>
            {
                i.Prefab_DataManager = Prefabs.DataManagerPrefab();
                i.Prefab_GameManager = Prefabs.GameManagerPrefab();
                i.Prefab_MusicManager = Prefabs.MusicManagerPrefab();
            });
            // The UIManager's own GameObject is the canvas; root, its transform, is the parent of
            // every menu element and panel below.
            UIManager ui = Scenes.UserInterface();
            GameObject canvas = ui.gameObject;
            Transform root = canvas.transform;

            GameObject mainCamera = Scenes.Camera(new Vector3(0, 0, -10), Vector3.zero);
            mainCamera.AddComponent<Animator>();
            // The presentation camera starts inactive and carries the MainCamera tag; at (20, 2,
            // -6) it is two units up and six back from the presentation platform at (20, 0, 0),
            // away from the main camera at x 0.
            GameObject presentationCamera = Make.Inactive(Make.Object("PresentationCamera", null, new Vector3(20, 2, -6), "MainCamera"));
            presentationCamera.AddComponent<Camera>();
            Make.Add<PresentationPlatformScript>(Make.Object("PresentationPlatform", null, new Vector3(20, 0, 0)),
                p => p.BuildingParticles = Prefabs.Particles("BuildingParticles"));
            // A 1 by 1 by 1 box with a gray renderer and a collider that is not a trigger.
            GameObject exitPlatform = Make.Box("ExitPlatform", null, new Vector3(8.17f, -4.17f, 0), Vector3.one);
            exitPlatform.AddComponent<Animator>();
            // PosY repeats the -4.17 y the box was placed at, so changing one without the other
            // puts the two out of step.
            Make.Add<PlatformInitializer>(exitPlatform, p => p.PosY = -4.17f);
            GameObject particles = Make.Object("MainParticles");
            particles.AddComponent<ParticleSystem>();

            ui.MainCamera = mainCamera;
            ui.PresentationCamera = presentationCamera;
            ui.MainCanvas = canvas;
            ui.MainParticlesOnIntro = particles;
            ui.LoadingScreen_Prefab = Prefabs.LoadingScreen();
            // Both full-screen images (centre 640, 360, size 1280 by 720) pass touches through, so
            // taps reach whatever lies under them.
            ui.Image_BlurEffect = Make.Image("Image_BlurEffect", root, 640, 360, 1280, 720, false).gameObject;
            ui.Image_SettingsBackground = Make.Image("Image_SettingsBackground", root, 640, 360, 1280, 720, false).gameObject;
            // The logo and the three main buttons get a kept ColorFade through Fading; the exit
            // button does not.
            ui.Image_Logo = Fading(Make.Image("Image_Logo", root, 640, 620, 400, 100, false).gameObject);
            // The main buttons stack 100 pixels apart (y 420, 320, 220) in 300 by 80 boxes, and
            // the lambdas read ui only when clicked.
            ui.Button_Start = Fading(Make.Button("Button_Start", root, 640, 420, "intro_button_start", () => ui.Click_Levels(true), 300, 80).gameObject);
            ui.Button_Cards = Fading(Make.Button("Button_Cards", root, 640, 320, "intro_button_cards", () => ui.Click_Cards(true), 300, 80).gameObject);
            ui.Button_Options = Fading(Make.Button("Button_Options", root, 640, 220, "intro_button_options", () => ui.Click_Options(true), 300, 80).gameObject);
            ui.Button_Exit = Make.Button("Button_Exit", root, 1150, 100, "intro_button_exit", () => ui.Click_Exit(true), 160, 60).gameObject;
            // Button_ExitScript is given the exit platform made above, so that box has to exist
            // before this line.
            Make.Add<Button_ExitScript>(ui.Button_Exit, b => b.TargetPlatform = exitPlatform);

            ui.Panel_Levels = LevelsPanel(ui, root);
            ui.Panel_Cards = CardsPanel(ui, root);
            // OptionsPanel stores its panel in ui itself instead of returning it.
            OptionsPanel(ui, root);
            ui.Panel_WhatsNew = Make.Inactive(Make.Container("Panel_WhatsNew", root));
            // The Panel_WhatsNew component is created before its close button because the button
            // takes its method as listener, and binding an instance method to a null reference
            // would throw. Content is the panel's own transform.
            Panel_WhatsNew whatsNew = Make.Add<Panel_WhatsNew>(ui.Panel_WhatsNew, w => w.Content = ui.Panel_WhatsNew.transform);
            Make.Image("Image_WhatsNewBackground", ui.Panel_WhatsNew.transform, 640, 360, 800, 500);
            Make.Label("Text_WhatsNew", ui.Panel_WhatsNew.transform, 640, 420, "intro_whatsnew_text");
            Make.Button("Button_WhatsNewClose", ui.Panel_WhatsNew.transform, 640, 180, "intro_button_back", whatsNew.Click_ClosePanel);

            ui.Panel_Exit = Make.Inactive(Make.Container("Panel_Exit", root));
            Make.Image("Image_ExitBackground", ui.Panel_Exit.transform, 640, 360, 600, 300);
            Make.Label("Text_ExitQuestion", ui.Panel_Exit.transform, 640, 420, "intro_exit_question");
            // Yes calls ui.CloseGame directly; No passes false to Click_Exit, the call the exit
            // button makes with true. The two buttons sit 100 pixels on either side of x 640.
            Make.Button("Button_ExitYes", ui.Panel_Exit.transform, 540, 320, "intro_button_yes", ui.CloseGame, 160, 60);
            Make.Button("Button_ExitNo", ui.Panel_Exit.transform, 740, 320, "intro_button_no", () => ui.Click_Exit(false), 160, 60);

            ui.Panel_Reset = Make.Inactive(Make.Container("Panel_Reset", root));
            // ResetScript goes on the panel itself and before the two buttons that take its
            // ResetData and Cancel methods.
            ResetScript reset = ui.Panel_Reset.AddComponent<ResetScript>();
            Make.Image("Image_ResetBackground", ui.Panel_Reset.transform, 640, 360, 600, 300);
            Make.Label("Text_ResetQuestion", ui.Panel_Reset.transform, 640, 420, "intro_reset_question");
            Make.Button("Button_ResetYes", ui.Panel_Reset.transform, 540, 320, "intro_button_yes", reset.ResetData, 160, 60);
            Make.Button("Button_ResetNo", ui.Panel_Reset.transform, 740, 320, "intro_button_no", reset.Cancel, 160, 60);
        }

        /// <summary>
        /// The menu buttons keep their ColorFade, which the level picker reads back.
        /// </summary>
        private static GameObject Fading(GameObject obj)
        {
            Make.Add<ColorFade>(obj, c => { c.RemoveColorFadeAfterWork = false; c.Hide = false; });
            return obj;
        }

        private static GameObject LevelsPanel(UIManager ui, Transform root)
        {
            // The panel starts inactive with an Animator and the picker script; the toast below is
            // a further inactive child.
            GameObject panel = Make.Inactive(Make.Container("Panel_Levels", root));
            panel.AddComponent<Animator>();
            Panel_Levels_Script levels = panel.AddComponent<Panel_Levels_Script>();
            // The toast's Image keeps raycastTarget true, so the Button added to it fires. Tapping
            // it calls Click_ToastLevelMaker(false), while Button_LevelMaker below calls the same
            // method with true.
            GameObject toast = Make.Inactive(Make.Image("ToastLevelMaker", panel.transform, 640, 90, 700, 60).gameObject);
            toast.AddComponent<Animator>();
            Make.Add<Button>(toast, b => b.onClick.AddListener(() => levels.Click_ToastLevelMaker(false)));
            Make.Label("Text", toast.transform, 0, 0, "intro_levels_levelmakerlocked");
            // A new level card prefab is built on each call to LevelsPanel.
            levels.Level_Prefab = LevelCard();
            levels.Button_Start = ui.Button_Start;
            levels.LevelCardIsUnLockedColor = Color.white;
            levels.LevelCardIsLockedColor = Color.gray;
            // The lock, unlock and star sprites are blank placeholders from Make.Sprite; unlocked
            // cards are tinted white and locked ones gray.
            levels.IC_Lock = Make.Sprite();
            levels.IC_Unlock = Make.Sprite();
            levels.Star_Full = Make.Sprite();
            levels.Star_Empty = Make.Sprite();
            levels.Progress_Text = Make.Text("Progress_Text", panel.transform, 640, 180, 200, 40);
            levels.ToastLevelMaker = toast;
            // The back and level-maker buttons sit at the panel's top corners, x 100 and x 1180 at
            // y 660.
            Make.Button("Button_LevelsBack", panel.transform, 100, 660, "intro_button_back", () => ui.Click_Levels(false), 160, 60);
            Make.Button("Button_LevelMaker", panel.transform, 1180, 660, "intro_button_levelmaker", () => levels.Click_ToastLevelMaker(true), 160, 60);
            return panel;
        }

        /// <summary>
        /// A level of the picker: the Images in the order the picker reads them (card, lock, three
        /// stars, frame, thumbnail), none catching touches, so a tap on it reaches the picker.
        /// </summary>
        private static GameObject LevelCard()
        {
            GameObject prefab = EngineHost.MakePrefab("Level");
            // The card is 400 by 300, centred at (640, 400); its children are placed as offsets
            // from that centre.
            RectTransform rect = prefab.AddComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(640, 400);
            rect.sizeDelta = new Vector2(400, 300);
            prefab.AddComponent<Image>().raycastTarget = false;
            prefab.AddComponent<Animator>();
            // The lock at (170, 120) sits 30 pixels in from the card's right and top edges, given
            // half-sizes of 200 and 150.
            Make.Image("IsLocked_Image", prefab.transform, 170, 120, 40, 40, false);
            for (int i = 0; i < 3; i++)
            {
                // The stars land at x -60, 0 and 60 along y -110, are named Star0 to Star2, and
                // all carry the Image_Star tag.
                Make.Image("Star" + i, prefab.transform, -60 + 60 * i, -110, 50, 50, false, "Image_Star");
            }
            // The frame and the thumbnail share the centre (0, 10). The thumbnail is 20 pixels
            // smaller each way and added later, so it is drawn over the frame and leaves a
            // 10-pixel border.
            Make.Image("Frame", prefab.transform, 0, 10, 300, 180, false);
            Make.Image("Thumbnail", prefab.transform, 0, 10, 280, 160, false);
            // Title is a Text, so it is not among the card's Images.
            Make.Text("Title", prefab.transform, 0, 120, 300, 40);
            return prefab;
        }

        private static GameObject CardsPanel(UIManager ui, Transform root)
        {
            GameObject panel = Make.Inactive(Make.Container("Panel_Cards", root));
            // The viewport is a full-screen Image that catches touches, so drags on empty screen
            // area reach the panel's ScrollRect.
            RectTransform viewport = Make.Image("Viewport", panel.transform, 640, 360, 1280, 720).GetComponent<RectTransform>();
            // Content is a zero-size rect at (120, 380); the ScrollRect and ListOfCardsManager are
            // both given this same transform.
            RectTransform content = Make.Rect("Content", panel.transform, 120, 380, 0, 0);
            Make.Add<ScrollRect>(panel, s => { s.content = content; s.viewport = viewport; });
            // The swipe advice is a non-touch image at (640, 100) with a translated text, and
            // ListCardsTouchScript is given it.
            GameObject advice = Make.Image("AdviceSwipeLeftRight", panel.transform, 640, 100, 400, 60, false).gameObject;
            Make.Label("Text", advice.transform, 0, 0, "intro_cards_swipe");
            Make.Button("Button_CardsBack", panel.transform, 100, 660, "intro_button_back", () => ui.Click_Cards(false), 160, 60);
            Make.Add<ListOfCardsManager>(panel, l => { l.Prefab_CardIntro = IntroCard(); l.Content = content; });
            Make.Add<ListCardsTouchScript>(panel, l => l.AdviceSwipeLeftRight = advice);
            return panel;
        }

        /// <summary>
        /// A gallery card: the card itself catches the touch; its picture and texts (title,
        /// description, cost, strength) do not.
        /// </summary>
        private static GameObject IntroCard()
        {
            GameObject prefab = EngineHost.MakePrefab("CardIntro");
            prefab.tag = "Card";
            // The card is 180 by 260, so Title at y 110 sits 20 below the top edge, and Cost and
            // Strength at y -110 sit 20 above the bottom, at x -60 and x 60.
            prefab.AddComponent<RectTransform>().sizeDelta = new Vector2(180, 260);
            // This root Image keeps raycastTarget at its default of true; the children below are
            // made with false or are Texts.
            prefab.AddComponent<Image>();
            prefab.AddComponent<IDCard>();
            prefab.AddComponent<Animator>();
            prefab.AddComponent<UI_MoveTowards>();
            Make.Image("Picture", prefab.transform, 0, 40, 160, 120, false);
            Make.Text("Title", prefab.transform, 0, 110, 170, 30);
            Make.Text("Description", prefab.transform, 0, -50, 170, 60);
            Make.Text("Cost", prefab.transform, -60, -110, 40, 30);
            Make.Text("Strength", prefab.transform, 60, -110, 40, 30);
            return prefab;
        }

        private static void OptionsPanel(UIManager ui, Transform root)
        {
            GameObject panel = Make.Inactive(Make.Container("Panel_Options", root));
            // The panel is stored in ui before any of its children are made.
            ui.Panel_Options = panel;
            Transform options = panel.transform;
            // Each toggle ignores its new value and calls SaveDataSettings, the same call the
            // dropdown makes. The toggles step 70 pixels down from y 520 to y 310, with the
            // dropdown at y 240.
            ui.Toggle_SettingsMusic = Make.Toggle("Toggle_SettingsMusic", options, 400, 520, "intro_options_music", v => ui.SaveDataSettings());
            ui.Toggle_SettingsMusicEffect = Make.Toggle("Toggle_SettingsMusicEffect", options, 400, 450, "intro_options_effects", v => ui.SaveDataSettings());
            ui.Toggle_SettingsMaxQuality = Make.Toggle("Toggle_SettingsMaxQuality", options, 400, 380, "intro_options_maxquality", v => ui.SaveDataSettings());
            ui.Toggle_SettingsBlurEffect = Make.Toggle("Toggle_SettingsBlurEffect", options, 400, 310, "intro_options_blur", v => ui.SaveDataSettings());
            // The dropdown is built by hand on an Image. Its options take indexes 0 and 1 in the
            // order they are added, and its caption Text starts with the first option's string.
            Image dropdown = Make.Image("Dropdown_Language", options, 400, 240, 200, 50);
            ui.Dropdown_Language = dropdown.gameObject.AddComponent<Dropdown>();
            ui.Dropdown_Language.options.Add(new Dropdown.OptionData("Polski"));
            ui.Dropdown_Language.options.Add(new Dropdown.OptionData("English"));
            ui.Dropdown_Language.captionText = Make.Text("Label", dropdown.transform, 0, 0, 200, 50, "Polski");
            ui.Dropdown_Language.onValueChanged.AddListener(v => ui.SaveDataSettings());
            // The reset, news and social buttons form a second column at x 900, 70 pixels apart.
            Make.Button("Button_Reset", options, 900, 520, "intro_options_reset", ui.Click_Reset);
            Make.Button("Button_WhatsNew", options, 900, 450, "intro_options_whatsnew", () => ui.Click_WhatsNew(true));
            Make.Button("Button_Social", options, 900, 380, "intro_options_social", ui.Click_Facebook);
            Make.Button("Button_OptionsBack", options, 100, 660, "intro_button_back", () => ui.Click_Options(false), 160, 60);
            // TextVersion starts empty.
            ui.TextVersion = Make.Text("TextVersion", options, 900, 200, 300, 40);
        }
    }
}
