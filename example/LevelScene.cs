/*
 * Creates the level scene's objects in one pass: the loader initializer with the three manager
 * prefabs, the UIManager canvas with a MessagesManager, the camera with its helpers, a Managers
 * object that carries the game's manager components, and the terrain manager. The UI half then
 * fills UIManager fields with the HUD bars and with panels that start inactive. It also gives ui
 * prefabs for cards, life strips and the tutorial, which are built here but never placed in the
 * scene. BuildingManager and MessagesManager get their own prefabs the same way.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Scene 2: the level. The board itself is built by the game from the level file; the scene
    /// holds the managers, the camera looking along +z at the board and the level's UI.
    /// </summary>
    public static class LevelScene
    {
        public static void Build()
        {
            // These are the same three manager prefabs the intro initializer gets, here set on
            // InitializerLevelLoader.
            Make.Add<InitializerLevelLoader>(Make.Object("InitializerLevelLoader"), i =>
            {
                i.Prefab_DataManager = Prefabs.DataManagerPrefab();
                i.Prefab_GameManager = Prefabs.GameManagerPrefab();
                i.Prefab_MusicManager = Prefabs.MusicManagerPrefab();
            });
            UIManager ui = Scenes.UserInterface();
            GameObject canvas = ui.gameObject;
            // MessagesManager lives on the canvas and is given the prefab that Message builds
            // below.
            Make.Add<MessagesManager>(canvas, m => m.Message_Prefab = Message());

            // The camera starts at (0, 35, -3). Its second vector, (62, 0, 0), carries the same 62
            // that Tutorial uses for the tutorial camera's x rotation.
            GameObject camera = Scenes.Camera(new Vector3(0, 35, -3), new Vector3(62, 0, 0));
            camera.AddComponent<Animator>();
            camera.AddComponent<CameraManager>();
            // The field-of-view and focus helpers have enabled set false in their setup, so both
            // start switched off.
            Make.Add<CameraFieldOfView>(camera, c => c.enabled = false);
            Make.Add<CameraOnFocusPlatform>(camera, c => c.enabled = false);
            ui.MainCamera = camera;

            // An empty object whose transform BuildingManager gets as PlatformsContainer.
            GameObject platforms = Make.Object("PlatformsContainer");
            GameObject managers = Make.Object("Managers");
            // All of these manager components share the one Managers object and are added in this
            // order.
            managers.AddComponent<RoundManager>();
            managers.AddComponent<WhoseMovementManager>();
            managers.AddComponent<PlayerManager>();
            managers.AddComponent<AI_Main>();
            managers.AddComponent<CardsManager>();
            Make.Add<BuildingManager>(managers, b =>
            {
                // BuildingManager is the only component here that is handed the platform prefab
                // and the container.
                b.Prefab_Platform = Platform();
                b.BuildingParticles = Prefabs.Particles("BuildingParticles");
                b.PlatformsContainer = platforms.transform;
            });
            managers.AddComponent<PlatformPositionChanger>();
            managers.AddComponent<TimeManager>();
            Make.Object("MainParticles").AddComponent<ParticleSystem>();
            GameObject terrain = Make.Object("TerrainManager");
            Make.Add<TerrainManager>(terrain, t =>
            {
                // The spawn point is a child of the terrain object at local (5, 28, 5); with the
                // terrain at the origin, that is also its world position.
                t.TerrainSpawnPosition = Make.Object("TerrainSpawnPosition", terrain.transform, new Vector3(5, 28, 5)).transform;
                // The materials are plain colour placeholders: two terrain slots, green then gray,
                // plus gray wood, green leaves and a white sky.
                t.terrainMaterials = new[] { Make.Material(Color.green), Make.Material(Color.gray) };
                t.woodMaterial = Make.Material(Color.gray);
                t.leavesMaterial = Make.Material(Color.green);
                t.SkyMaterial = Make.Material(Color.white);
                t.Sea = Prefabs.Particles("Sea");
            });

            Transform root = canvas.transform;
            ui.LoadingScreen_Prefab = Prefabs.LoadingScreen();
            // A full-screen image that passes touches through. Its ColorFade is kept after fading,
            // but, unlike the intro's Fading, Hide is left at its default.
            ui.UIBackgroundFocusCard = Make.Image("UIBackgroundFocusCard", root, 640, 360, 1280, 720, false).gameObject;
            Make.Add<ColorFade>(ui.UIBackgroundFocusCard, c => c.RemoveColorFadeAfterWork = false);
            Make.Container("LifeStripContainer", root);
            // LifeStrip_Prefab comes from LifeStrip; the LifeStripContainer above is created but
            // not stored in ui.
            ui.LifeStrip_Prefab = LifeStrip();
            // UIContainer is created and stored before Bars, which parents the tool, card, turn
            // and menu bars to it.
            ui.UIContainer = Make.Container("UIContainer", root);
            Bars(ui, ui.UIContainer.transform);
            // TouchScript sits on its own object; its hold-progress image is a 100 by 20 non-touch
            // Image at (0, 0) on the canvas.
            Make.Add<TouchScript>(Make.Object("TouchScript"),
                t => t.Image_ProgressOfHolding = Make.Image("Image_ProgressOfHolding", root, 0, 0, 100, 20, false));
            ui.ContextMenu = ContextMenu(root);
            ui.Panel_ChangePositionZ = ChangePositionPanel(root);
            ui.Panel_Surrender = Make.Inactive(Make.Container("Panel_Surrender", root));
            Make.Image("Image_SurrenderBackground", ui.Panel_Surrender.transform, 640, 360, 600, 300);
            Make.Label("Text_SurrenderQuestion", ui.Panel_Surrender.transform, 640, 420, "levelloader_surrender_question");
            // Yes goes straight to ui.ReturnToIntro and No calls GiveUp(false); both reuse the
            // intro's yes and no text keys.
            Make.Button("Button_SurrenderYes", ui.Panel_Surrender.transform, 540, 320, "intro_button_yes", ui.ReturnToIntro, 160, 60);
            Make.Button("Button_SurrenderNo", ui.Panel_Surrender.transform, 740, 320, "intro_button_no", () => ui.GiveUp(false), 160, 60);
            ui.Panel_Summary = SummaryPanel(root);
            // The card and tutorial prefabs are built last and are only stored in ui.
            ui.Card_Prefab = Card();
            ui.Tutorial_Prefab = Tutorial();
        }

        /// <summary>
        /// A board platform: its box is what touches and unit probes hit; PlatformTransform holds
        /// it at height 30 once it has dropped into place.
        /// </summary>
        private static GameObject Platform()
        {
            GameObject prefab = EngineHost.MakePrefab("Platform");
            prefab.tag = "Platform";
            // The collider is 1.6 wide, 0.5 high and 1.4 deep and stands in for a mesh.
            Make.Add<BoxCollider>(prefab, c => c.size = new Vector3(1.6f, 0.5f, 1.4f));
            prefab.AddComponent<MeshRenderer>();
            prefab.AddComponent<Animator>();
            // A child named Particles carries the platform's ParticleSystem.
            Make.Object("Particles", prefab.transform).AddComponent<ParticleSystem>();
            prefab.AddComponent<PlatformScript>();
            Make.Add<PlatformTransform>(prefab, t => t.Height = 30);
            return prefab;
        }

        private static void Bars(UIManager ui, Transform container)
        {
            GameObject tools = Make.Container("Bar_Tools", container);
            // The movement counter sits top-left at (60, 680).
            ui.NumberOfMovements_Text = Make.Text("Text_NumberOfMovements", tools.transform, 60, 680, 100, 60);
            // The lambda reads WhoseMovementManager.Instance only when clicked, so no instance has
            // to exist while the scene is built.
            ui.SkipButton = Make.Button("SkipButton", tools.transform, 1180, 680, "levelloader_button_skip",
                () => WhoseMovementManager.Instance.SkipRoundOfPlayer(), 160, 60).gameObject;
            // Image_Waiting takes the same spot and size as SkipButton: (1180, 680), 160 by 60.
            ui.Image_Waiting = Make.Image("Image_Waiting", tools.transform, 1180, 680, 160, 60).gameObject;

            GameObject cards = Make.Container("Bar_Cards", container);
            ui.CardsContainer = Make.Rect("CardsContainer", cards.transform, 0, 0, 0, 0);
            // Bar_Replace is 128 by 180 centred at (1216, 90), so it spans x 1152 to 1280 and y 0
            // to 180 and meets the right and bottom edges of a 1280 by 720 layout. It passes
            // touches through.
            ui.Bar_Replace = Make.Image("Bar_Replace", cards.transform, 1216, 90, 128, 180, false).gameObject;

            // The turn bar is a non-touch image at the top centre; its Text fills it, and its
            // Bar_WhoseIsMovementManager is stored in ui.
            GameObject whose = Make.Image("Bar_WhoseIsMovement", container, 640, 680, 400, 50, false).gameObject;
            whose.AddComponent<Animator>();
            Make.Text("Text", whose.transform, 0, 0, 400, 50);
            ui.WhoseIsMovement_Panel = whose.AddComponent<Bar_WhoseIsMovementManager>();

            GameObject menu = Make.Container("Panel_MenuPullout", container);
            menu.AddComponent<Animator>();
            Panel_MenuPullOut pullOut = menu.AddComponent<Panel_MenuPullOut>();
            // Two blank sprites for the music button's two states.
            pullOut.MusicOnOffSprites = Make.Sprites(2);
            // The menu buttons pass null keys, so they get no label. They form a column at x 60
            // from y 600 down to y 390, 70 apart, and only Button_Menu is not stored.
            Make.Button("Button_Menu", menu.transform, 60, 600, null, pullOut.SetVisibility, 80, 60);
            pullOut.Button_Music = Make.Button("Button_Music", menu.transform, 60, 530, null, pullOut.Click_Music, 80, 60).gameObject;
            pullOut.Button_Surrender = Make.Button("Button_Surrender", menu.transform, 60, 460, null, pullOut.Click_Surrender, 80, 60).gameObject;
            pullOut.Button_RestartLevel = Make.Button("Button_RestartLevel", menu.transform, 60, 390, null, pullOut.Click_RestartLevel, 80, 60).gameObject;
        }

        private static GameObject ContextMenu(Transform root)
        {
            GameObject menu = Make.Inactive(Make.Container("ContextMenu", root));
            ContextMenuScript script = menu.AddComponent<ContextMenuScript>();
            // The 360 by 300 background centred at (1080, 420) covers x 900 to 1260 and y 270 to
            // 570, so the 40 by 40 close button at (1230, 550) sits inside its top-right corner.
            Make.Image("Image_ContextMenuBackground", menu.transform, 1080, 420, 360, 300);
            script.Title_Text = Make.Text("Title_Text", menu.transform, 1080, 540, 300, 40);
            script.HPInfo_Text = Make.Text("HPInfo_Text", menu.transform, 1080, 500, 300, 40);
            script.HPInfoStrip_Image = Make.Image("HPInfoStrip_Image", menu.transform, 1080, 470, 200, 20, false).GetComponent<RectTransform>();
            // ActionsContainer is a zero-size rect at the background's centre.
            script.ActionsContainer = Make.Rect("ActionsContainer", menu.transform, 1080, 420, 0, 0).gameObject;
            // The action button prefab is 240 by 44 with a Text of the same size; no click
            // listener is added to it here.
            GameObject action = EngineHost.MakePrefab("ButtonAction");
            action.AddComponent<RectTransform>().sizeDelta = new Vector2(240, 44);
            action.AddComponent<Image>();
            action.AddComponent<Button>();
            Make.Text("Text", action.transform, 0, 0, 240, 44);
            script.ButtonAction_Prefab = action;
            Make.Button("Button_CloseContextMenu", menu.transform, 1230, 550, null, script.OnClick_ButtonClose, 40, 40);
            return menu;
        }

        private static GameObject ChangePositionPanel(Transform root)
        {
            GameObject panel = Make.Inactive(Make.Container("Panel_ChangePositionZ", root));
            Panel_ChangePositionZScript script = panel.AddComponent<Panel_ChangePositionZScript>();
            // Unlike the other panels, these buttons are placed by small offsets around the
            // container's point: Up 60 above, Down 60 below, Cancel 90 to the right.
            Make.Button("Button_Up", panel.transform, 0, 60, null, script.Click_Button_Up, 80, 50);
            Make.Button("Button_Down", panel.transform, 0, -60, null, script.Click_Button_Down, 80, 50);
            Make.Button("Button_CancelChangePosition", panel.transform, 90, 0, null, script.Cancel, 50, 50);
            return panel;
        }

        private static GameObject SummaryPanel(Transform root)
        {
            GameObject panel = Make.Inactive(Make.Container("Panel_Summary", root));
            Panel_SummaryScript summary = panel.AddComponent<Panel_SummaryScript>();
            Make.Image("Image_SummaryBackground", panel.transform, 640, 360, 800, 560);
            // The win and lose texts go under separate containers, both left active inside the
            // inactive panel; the stars and the continue button sit outside both.
            summary.Win_Content = Make.Container("Win_Content", panel.transform);
            Make.Label("Text_WinTitle", summary.Win_Content.transform, 640, 580, "levelloader_panelsummary_win");
            Make.Text("Text_Rounds", summary.Win_Content.transform, 640, 520, 400, 40);
            Make.Text("Text_Time", summary.Win_Content.transform, 640, 480, 400, 40);
            Make.Text("Text_LevelName", summary.Win_Content.transform, 640, 440, 400, 40);
            Make.Text("Text_Platforms", summary.Win_Content.transform, 640, 400, 400, 40);
            summary.Lose_Content = Make.Container("Lose_Content", panel.transform);
            Make.Label("Text_LoseTitle", summary.Lose_Content.transform, 640, 580, "levelloader_panelsummary_lose");
            Make.Text("Text_LoseLevelName", summary.Lose_Content.transform, 640, 520, 400, 40);
            summary.Images_Stars = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                // The stars land at x 560, 640 and 720 at y 300, so the middle one is centred on
                // 640.
                summary.Images_Stars[i] = Make.Image("Image_Star" + i, panel.transform, 560 + 80 * i, 300, 60, 60, false);
            }
            summary.Star_Empty = Make.Sprite();
            summary.Star_Full = Make.Sprite();
            // Make.Button returns the Button, so its GameObject is made inactive before it is
            // stored.
            summary.Continue_Button = Make.Inactive(Make.Button("Continue_Button", panel.transform, 640, 170,
                "levelloader_panelsummary_continue", summary.OnClickButton_Continue).gameObject);
            return panel;
        }

        /// <summary>
        /// A card of the hand, pivoted at its bottom-left corner as CardScript places it; its Texts
        /// in the order title, description, strength, cost.
        /// </summary>
        private static GameObject Card()
        {
            GameObject prefab = EngineHost.MakePrefab("Card");
            RectTransform rect = prefab.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(200, 300);
            rect.pivot = Vector2.zero;
            prefab.AddComponent<Image>();
            prefab.AddComponent<Animator>();
            // The picture and the Texts go under ContentCard, which CardScript is given along with
            // the inactive TargetGraphic.
            GameObject content = Make.Container("ContentCard", prefab.transform);
            Make.Image("Picture", content.transform, 100, 200, 180, 120, false);
            Make.Text("Title", content.transform, 100, 280, 190, 30);
            Make.Text("Description", content.transform, 100, 100, 190, 80);
            Make.Text("Strength", content.transform, 30, 20, 40, 30);
            Make.Text("Cost", content.transform, 170, 20, 40, 30);
            GameObject target = Make.Inactive(Make.Image("TargetGraphic", prefab.transform, 100, 150, 60, 60, false).gameObject);
            // CardScript is added last, once both objects it is given exist.
            Make.Add<CardScript>(prefab, c => { c.ContentCard = content; c.TargetGraphic = target; });
            return prefab;
        }

        private static GameObject LifeStrip()
        {
            GameObject prefab = EngineHost.MakePrefab("LifeStrip");
            prefab.AddComponent<RectTransform>().sizeDelta = new Vector2(150, 25);
            // HealthStrip, 145.5 by 21 inside the 150 by 25 strip, leaves 2.25 pixels on each side
            // and 2 above and below; HPPoints is made after it and so is drawn over it.
            Transform health = Make.Image("HealthStrip", prefab.transform, 0, 0, 145.5f, 21, false).transform;
            Text points = Make.Text("HPPoints", prefab.transform, 0, 0, 150, 25);
            Make.Add<LifeStripScript>(prefab, l => { l.HealthStrip = health; l.HPPoints = points; });
            return prefab;
        }

        private static GameObject Message()
        {
            GameObject prefab = EngineHost.MakePrefab("Message");
            prefab.AddComponent<RectTransform>().sizeDelta = new Vector2(500, 50);
            // Neither the message's image nor its Text catches touches.
            prefab.AddComponent<Image>().raycastTarget = false;
            Make.Text("Text", prefab.transform, 0, 0, 500, 50);
            prefab.AddComponent<MessageScript>();
            return prefab;
        }

        /// <summary>
        /// The tutorial of level 0: nine advices shown one at a time and a skip button.
        /// </summary>
        private static GameObject Tutorial()
        {
            GameObject prefab = EngineHost.MakePrefab("Tutorial");
            prefab.AddComponent<RectTransform>();
            TutorialManager tutorial = prefab.AddComponent<TutorialManager>();
            // A full-screen background image that passes touches through.
            tutorial.BackgroundHolder = Make.Image("BackgroundHolder", prefab.transform, 640, 360, 1280, 720, false).gameObject;
            tutorial.Advices = new GameObject[9];
            for (int i = 0; i < tutorial.Advices.Length; i++)
            {
                // Every advice sits at the same spot, (640, 600) at 700 by 100, and catches
                // touches; its text keys run from tutorial_advice_0 to tutorial_advice_8.
                GameObject advice = Make.Image("Advice" + i, prefab.transform, 640, 600, 700, 100).gameObject;
                Make.Label("Text", advice.transform, 0, 0, "tutorial_advice_" + i);
                advice.AddComponent<EventTrigger>();
                // Next is the index of the following advice, or -1 for the last one: for i = 8 the
                // test 9 < 9 fails, so Next is -1. The setup lambda runs inside Make.Add during
                // the same iteration.
                int next = i + 1 < tutorial.Advices.Length ? i + 1 : -1;
                Make.Add<TutorialTap>(advice, t => { t.Tutorial = tutorial; t.Next = next; });
                tutorial.Advices[i] = advice;
            }
            GameObject skip = Make.Image("Button_SkipTutorial", prefab.transform, 1180, 520, 160, 60).gameObject;
            Make.Label("Text", skip.transform, 0, 0, "tutorial_skip");
            // The skip image uses the same TutorialTap with Skip set, and Next is left at its
            // default.
            Make.Add<TutorialTap>(skip, t => { t.Tutorial = tutorial; t.Skip = true; });
            GameObject camera = EngineHost.MakePrefab("TutorialCamera");
            // The tutorial camera prefab carries the MainCamera tag and an x rotation of 62
            // degrees, the value also passed to Scenes.Camera above.
            camera.tag = "MainCamera";
            camera.transform.rotation = Quaternion.Euler(62, 0, 0);
            camera.AddComponent<Camera>();
            camera.AddComponent<Animator>();
            tutorial.TutorialCamera_Prefab = camera;
            return prefab;
        }
    }
}
