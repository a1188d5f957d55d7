/*
 * Walks level 0's tutorial advices and checks which bars, cameras and menus are visible at each
 * step, plus two other ways the tutorial can end. A second class checks the level maker scene's
 * platform grid and one-finger camera panning. Visibility goes through Shown, which needs the
 * object to both exist and be active in the hierarchy.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests : GameTest
    {
        /// <summary>
        /// A null result means the object is absent, and an object that exists but is inactive also
        /// counts as not shown.
        /// </summary>
        private static bool Shown(string name)
        {
            GameObject obj = EngineHost.FindAny(name);
            return obj != null && obj.activeInHierarchy;
        }

        [Fact]
        public void AdvicesStepThroughAndTheLastOneEndsTheTutorial()
        {
            PlayLevel(0);
            Assert.True(Shown("Advice0"));
            Assert.False(Shown("Bar_Cards"));
            Assert.False(Shown("Bar_Tools"));

            Finger.Click("Advice0");
            // One second lets Advice0 be removed and the tutorial camera take over before Advice1
            // is clicked.
            EngineHost.Run(1);
            Assert.True(Shown("Advice1"));
            Assert.True(EngineHost.FindAny("Advice0") == null);
            Assert.Equal("TutorialCamera", Camera.main.name);
            Finger.Click("Advice1");
            Assert.True(Shown("Bar_Cards"));
            Finger.Click("Advice2");
            Assert.True(Shown("Bar_Tools"));
            // Advices 3 to 8 each get a second to appear before they are clicked. Advice 8 is the
            // last one, so 0.1 seconds later the Tutorial object is gone and the main camera is
            // back.
            for (int i = 3; i <= 8; i++)
            {
                EngineHost.Run(1);
                Finger.Click("Advice" + i);
            }
            EngineHost.Run(0.1f);

            Assert.True(EngineHost.FindAny("Tutorial") == null);
            Assert.Equal("Main Camera", Camera.main.name);
            Assert.True(Shown("Bar_WhoseIsMovement"));
            Assert.True(Shown("Panel_MenuPullout"));
        }

        [Fact]
        public void SkipEndsTheTutorial()
        {
            PlayLevel(0);
            Finger.Click("Button_SkipTutorial");
            EngineHost.Run(0.1f);
            Assert.True(EngineHost.FindAny("Tutorial") == null);
            Assert.True(Shown("Bar_Cards"));
            Assert.True(Shown("Bar_Tools"));
        }

        [Fact]
        public void PlacingTheFirstCardEndsTheTutorial()
        {
            PlayLevel(0);
            Finger.Click("Advice0");
            EngineHost.Run(1);
            Finger.Click("Advice1");
            EngineHost.Run(1);
            // Placing card 0 on platform 8 ends the tutorial at once, without clicking the
            // remaining advices.
            PlayCard(0, 8);
            Assert.Equal("Soldier", Content(8).tag);
            Assert.True(EngineHost.FindAny("Tutorial") == null);
            Assert.Equal("Main Camera", Camera.main.name);
        }
    }

    public class LevelMakerTests : GameTest
    {
        [Fact]
        public void LevelMakerBuildsItsGridAndOneFingerPans()
        {
            StartIntro();
            GameManager.Instance.LoadTheScene(3);
            EngineHost.Run(1);
            Assert.True(GameObject.Find("Platform: 400") != null);
            // The container holds 400 platforms, and the last one sits at x = 19 * 1.73 and z =
            // 27, checked to three decimals.
            Assert.Equal(400, GameObject.Find("PlatformsContainer").transform.childCount);
            Vector3 last = GameObject.Find("Platform: 400").transform.position;
            Assert.Equal(19 * 1.73f, last.x, 3);
            Assert.Equal(27, last.z, 3);

            Vector3 start = Camera.main.transform.position;
            // Dragging 100 pixels to the left should pan the camera more than 1 unit along +x
            // while its height stays at 7.
            Finger.Drag(new Vector2(640, 360), new Vector2(540, 360));
            Vector3 moved = Camera.main.transform.position;
            Assert.True(moved.x > start.x + 1);
            Assert.Equal(7, moved.y);
        }
    }
}
