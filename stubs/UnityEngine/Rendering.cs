// Stand-in for the Unity engine: camera projection, screen, renderers and materials, animator, particles and audio as plain data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Size is fixed at 1280 by 720 unless set internally; Unity reports the real display size.
        /// </summary>
        public static int width { get; internal set; } = 1280;

        public static int height { get; internal set; } = 720;
    }

    public sealed class Camera : Behaviour
    {
        [field: SerializeField]
        public float fieldOfView { get; set; } = 60f;

        [field: SerializeField]
        public float orthographicSize { get; set; } = 5f;

        public int pixelWidth => Screen.width;

        public int pixelHeight => Screen.height;

        public static Camera main
        {
            get
            {
                Camera found = null;
                foreach (Camera camera in Runtime.Cameras)
                {
                    if (camera.isActiveAndEnabled && camera.owner.InScene && camera.owner.tag == "MainCamera" && (found == null || Runtime.CompareOrder(camera, found) < 0))
                    {
                        found = camera;
                    }
                }
                return found;
            }
        }

        internal override void OnAttach() => Runtime.Cameras.Add(this);

        internal override void OnDetach() => Runtime.Cameras.Remove(this);

        private float TanHalfFieldOfView => MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        private float Aspect => (float)pixelWidth / pixelHeight;

        /// <summary>
        /// Always perspective: orthographicSize is never read, whereas Unity projects
        /// orthographically for an orthographic camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float x = local.x / (local.z * TanHalfFieldOfView * Aspect);
            float y = local.y / (local.z * TanHalfFieldOfView);
            return new Vector3((x + 1f) * 0.5f * pixelWidth, (y + 1f) * 0.5f * pixelHeight, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = position.x / pixelWidth * 2f - 1f;
            float y = position.y / pixelHeight * 2f - 1f;
            Vector3 local = new Vector3(x * TanHalfFieldOfView * Aspect, y * TanHalfFieldOfView, 1f);
            // The ray starts at the camera position, not on the near clip plane as in Unity.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Material : Object
    {
        public Material()
        {
        }

        internal Material(Material source)
        {
            name = source.name + " (Instance)";
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
        }

        public Color color { get; set; } = Color.white;

        public Vector2 mainTextureOffset { get; set; }
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        [SerializeField]
        private Material[] materialList = new Material[0];
        private bool instanced;

        public Material material
        {
            get
            {
                Material[] list = InstancedMaterials();
                return list.Length > 0 ? list[0] : null;
            }
            set
            {
                Material[] list = materialList.Length > 0 ? (Material[])materialList.Clone() : new Material[1];
                list[0] = value;
                materialList = list;
                instanced = false;
            }
        }

        public Material[] materials
        {
            get { return (Material[])InstancedMaterials().Clone(); }
            set
            {
                materialList = value == null ? new Material[0] : (Material[])value.Clone();
                instanced = false;
            }
        }

        /// <summary>
        /// A box at the transform position sized by lossy scale, not the world bounds of the
        /// rendered geometry as in Unity.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);

        private Material[] InstancedMaterials()
        {
            if (!instanced)
            {
                Material[] list = new Material[materialList.Length];
                for (int i = 0; i < list.Length; i++)
                {
                    list[i] = materialList[i] == null ? null : new Material(materialList[i]);
                }
                materialList = list;
                instanced = true;
            }
            return materialList;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public static class RenderSettings
    {
        internal static readonly Color DefaultAmbientLight = new Color(0.212f, 0.227f, 0.259f, 1f);

        public static Color ambientLight { get; set; } = DefaultAmbientLight;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public string LastPlayedState { get; private set; }

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetTrigger(string name) => bools[name] = true;

        public void SetInteger(string name, int value) => integers[name] = value;

        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;

        /// <summary>
        /// Only the state name is recorded; layer and normalizedTime are ignored and no state
        /// changes, unlike Unity.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => LastPlayedState = stateName;
    }

    public class ParticleSystem : Component
    {
        public int PlayCount { get; private set; }

        public void Play() => PlayCount++;
    }

    public class AudioSource : Behaviour
    {
        [field: SerializeField]
        public AudioClip clip { get; set; }

        [field: SerializeField]
        public bool mute { get; set; }

        public int PlayCount { get; private set; }

        public void Play()
        {
            PlayCount++;
        }

        public void PlayOneShot(AudioClip clip)
        {
            // The clip argument is ignored, whereas Unity plays it.
            PlayCount++;
        }
    }
}
