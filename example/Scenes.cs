/*
 * Builds the game's scenes in code. Register gives EngineHost a build index, name and build method
 * for each scene. Index 0 is the scene Program loads first, and 1 and 2 are the ones GameManager
 * reacts to. Canvas, UserInterface and Camera are public helpers for the pieces every UI or 3D
 * scene needs. BuildLoading and BuildLevelMaker create the objects their scripts hold. TutorialTap
 * turns a pointer click on a tutorial advice into calls on TutorialManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Registers the game's four scenes, built in code with only what the game's scripts look up.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            EngineHost.RegisterScene(0, "Loading", BuildLoading);
            EngineHost.RegisterScene(1, "Intro", IntroScene.Build);
            EngineHost.RegisterScene(2, "LevelLoader", LevelScene.Build);
            EngineHost.RegisterScene(3, "LevelMaker", BuildLevelMaker);
        }

        public static GameObject Canvas()
        {
            GameObject canvas = Make.Object("Canvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            // The GraphicRaycaster lets pointer events hit UI elements on this canvas.
            canvas.AddComponent<GraphicRaycaster>();
            return canvas;
        }

        /// <summary>
        /// The canvas of the intro and the level, with the UIManager, and the scene's EventSystem.
        /// </summary>
        public static UIManager UserInterface()
        {
            GameObject canvas = Canvas();
            canvas.AddComponent<IsMouseOverUI>();
            // Without an EventSystem, no pointer click reaches handlers such as TutorialTap.
            Make.Object("EventSystem").AddComponent<EventSystem>();
            return canvas.AddComponent<UIManager>();
        }

        public static GameObject Camera(Vector3 position, Vector3 rotation)
        {
            // The "MainCamera" tag makes this the camera Camera.main returns.
            GameObject camera = Make.Object("Main Camera", null, position, "MainCamera");
            camera.transform.rotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
            camera.AddComponent<Camera>();
            return camera;
        }

        private static void BuildLoading()
        {
            // The camera's Animator goes to LoadingScript.
            Animator cameraAnimator = Camera(new Vector3(0, 0, -10), Vector3.zero).AddComponent<Animator>();
            GameObject canvas = Canvas();
            Text main = Make.Text("MainText", canvas.transform, 640, 100, 600, 60, "Loading...");
            Text firstRun = Make.Text("FirstRunText", canvas.transform, 640, 360, 1000, 200,
                "Build on your side of the board, send your units forward and bring down the enemy's command tower.");
            Make.Add<LoadingScript>(Make.Object("Loading"), l =>
            {
                // LoadingScript gets the texts' GameObjects, not their Text components.
                l.MainText = main.gameObject;
                l.FirstRunText = firstRun.gameObject;
                l.CameraAnimator = cameraAnimator;
            });
        }

        private static void BuildLevelMaker()
        {
            Camera(new Vector3(17, 7, -5), new Vector3(45, 0, 0)).AddComponent<LevelMaker.CameraController>();
            // The platform is handed to PlatformsManager as its prefab and is not placed in the
            // scene here.
            GameObject platform = EngineHost.MakePrefab("Platform");
            platform.tag = "Platform";
            Make.Add<BoxCollider>(platform, c => c.size = new Vector3(1.6f, 0.5f, 1.4f));
            platform.AddComponent<MeshRenderer>();
            GameObject container = Make.Object("PlatformsContainer");
            GameObject maker = Make.Object("LevelMaker");
            Make.Add<LevelMaker.PlatformsManager>(maker, p =>
            {
                p.Prefab_Platform = platform;
                p.PlatformsContainer = container.transform;
            });
            maker.AddComponent<LevelMaker.LevelMakerManager>();
        }
    }

    /// <summary>
    /// Scene wiring of a tutorial advice or its skip button, as the advice's event trigger does:
    /// a tap hides the advice and loads the next one.
    /// </summary>
    public class TutorialTap : MonoBehaviour, IPointerClickHandler
    {
        public TutorialManager Tutorial;
        public int Next;
        public bool Skip;

        public void OnPointerClick(PointerEventData eventData)
        {
            // Skip wins over Next. Any other advice needs an EventTrigger on the same object and
            // does nothing while that trigger is disabled.
            if (Skip)
            {
                Tutorial.SkipTutorial();
            }
            else if (GetComponent<EventTrigger>().enabled)
            {
                // The current advice is hidden before advice number Next is loaded.
                Tutorial.HideAdvice(gameObject);
                Tutorial.LoadAdvice(Next);
            }
        }
    }
}
