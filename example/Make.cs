/*
 * Each helper creates a new GameObject or asset, attaches what is asked and returns it, so the
 * calls nest. Inactive wraps a Container, Button builds on Image and Label, Label builds on Text,
 * and every UI helper builds on Rect. Images catch touches unless told otherwise and Texts never
 * do. Add runs its setup right after AddComponent, before the component is returned.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builders for the example's scenes: plain objects, UI elements placed by their centre in
    /// screen pixels (containers sit at 0,0), and blank placeholders where the game has art.
    /// </summary>
    public static class Make
    {
        public static GameObject Object(string name, Transform parent = null, string tag = null)
        {
            // A new GameObject starts with no parent, so a null parent leaves it at the scene
            // root.
            GameObject obj = new GameObject(name);
            if (parent != null)
            {
                // With worldPositionStays false, the local position, rotation and scale are kept
                // as they are, so placement is relative to the parent.
                obj.transform.SetParent(parent, false);
            }
            if (tag != null)
            {
                // A null tag leaves the default tag.
                obj.tag = tag;
            }
            return obj;
        }

        public static GameObject Object(string name, Transform parent, Vector3 localPosition, string tag = null)
        {
            GameObject obj = Object(name, parent, tag);
            // This is set after parenting, so the position is taken relative to the parent.
            obj.transform.localPosition = localPosition;
            return obj;
        }

        public static T Add<T>(GameObject obj, Action<T> setup = null) where T : Component
        {
            // setup runs on the attached component before it is returned; a null setup is skipped.
            T component = obj.AddComponent<T>();
            setup?.Invoke(component);
            return component;
        }

        public static GameObject Inactive(GameObject obj)
        {
            // The same object is returned, so this call can wrap any builder.
            obj.SetActive(false);
            return obj;
        }

        public static Sprite Sprite()
        {
            return new Sprite();
        }

        public static Sprite[] Sprites(int count)
        {
            // A count of 0 gives an empty array; a negative count throws when the array is
            // created.
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++)
            {
                sprites[i] = Sprite();
            }
            return sprites;
        }

        public static Material Material(Color color)
        {
            return new Material { color = color };
        }

        public static AudioClip Clip(string name)
        {
            return new AudioClip { name = name };
        }

        /// <summary>
        /// A box of the given size standing for a mesh: a renderer and a collider.
        /// </summary>
        public static GameObject Box(string name, Transform parent, Vector3 localPosition, Vector3 size, bool isTrigger = false, string tag = null)
        {
            GameObject obj = Object(name, parent, localPosition, tag);
            // A gray material and a box collider of the given size, solid unless isTrigger is
            // true.
            Add<MeshRenderer>(obj, r => r.material = Material(Color.gray));
            Add<BoxCollider>(obj, c => { c.size = size; c.isTrigger = isTrigger; });
            return obj;
        }

        public static GameObject Mesh(string name, Transform parent, Vector3 localPosition, int materials = 1)
        {
            GameObject obj = Object(name, parent, localPosition);
            MeshRenderer renderer = obj.AddComponent<MeshRenderer>();
            // One white material per slot; materials 0 leaves the renderer with none.
            Material[] slots = new Material[materials];
            for (int i = 0; i < materials; i++)
            {
                slots[i] = Material(Color.white);
            }
            renderer.materials = slots;
            return obj;
        }

        public static RectTransform Rect(string name, Transform parent, float x, float y, float width, float height, string tag = null)
        {
            GameObject obj = Object(name, parent, tag);
            RectTransform rect = obj.AddComponent<RectTransform>();
            // The RectTransform is new, so x and y are measured from the anchor at its parent's
            // centre.
            rect.anchoredPosition = new Vector2(x, y);
            rect.sizeDelta = new Vector2(width, height);
            return rect;
        }

        public static GameObject Container(string name, Transform parent)
        {
            // Zero size at 0, 0 on the parent's anchor, so children use the same coordinates as if
            // they were placed on the parent.
            return Rect(name, parent, 0, 0, 0, 0).gameObject;
        }

        public static Image Image(string name, Transform parent, float x, float y, float width, float height, bool raycastTarget = true, string tag = null)
        {
            Image image = Rect(name, parent, x, y, width, height, tag).gameObject.AddComponent<Image>();
            // Each image gets its own blank sprite; callers pass false to let touches pass
            // through.
            image.sprite = Sprite();
            image.raycastTarget = raycastTarget;
            return image;
        }

        public static Text Text(string name, Transform parent, float x, float y, float width, float height, string text = "")
        {
            Text label = Rect(name, parent, x, y, width, height).gameObject.AddComponent<Text>();
            label.text = text;
            // Texts never catch touches, so labels on buttons and toggles leave the tap to the
            // Image beneath.
            label.raycastTarget = false;
            return label;
        }

        /// <summary>
        /// A text the game translates through LanguageChanger.
        /// </summary>
        public static Text Label(string name, Transform parent, float x, float y, string key)
        {
            // Labels are a fixed 300 by 40, whatever the parent's size.
            Text label = Text(name, parent, x, y, 300, 40);
            // The translation key goes to LanguageChanger.KeyString, and the text itself starts
            // empty.
            label.gameObject.AddComponent<LanguageChanger>().KeyString = key;
            return label;
        }

        public static Button Button(string name, Transform parent, float x, float y, string key, UnityAction onClick, float width = 200, float height = 60)
        {
            // The Image made here catches touches, which the Button on the same object relies on;
            // a null key leaves the button with no Text child.
            Image image = Image(name, parent, x, y, width, height);
            Button button = image.gameObject.AddComponent<Button>();
            button.onClick.AddListener(onClick);
            if (key != null)
            {
                Label("Text", image.transform, 0, 0, key);
            }
            return button;
        }

        public static Toggle Toggle(string name, Transform parent, float x, float y, string key, UnityAction<bool> onValueChanged)
        {
            // Toggles are a fixed 200 by 50 and always get a child Label named Label.
            Image image = Image(name, parent, x, y, 200, 50);
            Toggle toggle = image.gameObject.AddComponent<Toggle>();
            toggle.onValueChanged.AddListener(onValueChanged);
            Label("Label", image.transform, 0, 0, key);
            return toggle;
        }
    }
}
