// Stand-in for UnityEngine (Unity engine world/UI modules): Camera, Canvas, CanvasGroup, RectTransformUtility, Renderer, Material, Animator, Audio, ParticleSystem, ReflectionProbe; UnityEngine.Rendering, UnityEngine.Analytics
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>Pinhole camera at its transform, looking along forward; the screen is Screen.width x Screen.height.</summary>
    public class Camera : Behaviour
    {
        private float[] _layerCullDistances = new float[32];

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        /// <summary>
        /// When Screen reports zero, this falls back to 1920x1080, which Unity does not do. Unity
        /// reports the size of the camera's actual render target.
        /// </summary>
        public int pixelWidth { get { return Screen.width > 0 ? Screen.width : 1920; } }
        public int pixelHeight { get { return Screen.height > 0 ? Screen.height : 1080; } }
        public float aspect { get { return pixelWidth / (float)pixelHeight; } }
        public float[] layerCullDistances
        {
            get { return (float[])_layerCullDistances.Clone(); }
            set { if (value != null && value.Length == 32) _layerCullDistances = (float[])value.Clone(); }
        }

        /// <summary>The first enabled camera on an active object, or null.</summary>
        public static Camera main
        {
            get
            {
                // The MainCamera tag is ignored here: any enabled camera can be returned. Unity's
                // Camera.main only considers enabled cameras tagged MainCamera.
                foreach (var cam in WorldQuery.All<Camera>())
                    if (cam.enabled) return cam;
                return null;
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 pos, f, r, u;
            Basis(out pos, out f, out r, out u);
            float h = (float)Math.Tan(fieldOfView * Math.PI / 360.0), w = h * aspect;
            return pos + f * v.z + r * ((2f * v.x - 1f) * w * v.z) + u * ((2f * v.y - 1f) * h * v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 pos, f, r, u;
            Basis(out pos, out f, out r, out u);
            float h = (float)Math.Tan(fieldOfView * Math.PI / 360.0), w = h * aspect;
            var d = p - pos;
            float z = WorldMath.Dot(d, f), zs = Math.Abs(z) < 1e-6f ? 1e-6f : z;
            return new Vector3(WorldMath.Dot(d, r) / (zs * w) * 0.5f + 0.5f, WorldMath.Dot(d, u) / (zs * h) * 0.5f + 0.5f, z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
        }

        private void Basis(out Vector3 pos, out Vector3 f, out Vector3 r, out Vector3 u)
        {
            var t = transform;
            pos = t.position; f = t.forward; r = t.right; u = t.up;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public static class RectTransformUtility
    {
        /// <summary>The screen point relative to the rect's pivot on screen (no rect scaling in the stand-in).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            var c = cam != null ? cam.WorldToScreenPoint(rect.position) : rect.position;
            localPoint = new Vector2(screenPoint.x - c.x, screenPoint.y - c.y);
            // This always succeeds here. Unity returns false when the screen point cannot be
            // projected onto the rect's plane.
            return true;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            foreach (var kv in source._colors) _colors[kv.Key] = kv.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string name) { Color c; return _colors.TryGetValue(name, out c) ? c : new Color(0, 0, 0, 0); }
        public void SetColor(string name, Color value) { _colors[name] = value; }
        public bool HasProperty(string name) { return _colors.ContainsKey(name); }
    }

    public class Renderer : Component
    {
        [NonSerialized] private Material _material;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }

        /// <summary>This renderer's own copy of sharedMaterial, made on first use.</summary>
        public Material material
        {
            get
            {
                if (_material == null)
                {
                    _material = new Material(sharedMaterial);
                    _material.name = (sharedMaterial != null ? sharedMaterial.name : "Default-Material") + " (Instance)";
                    sharedMaterial = _material;
                }
                return _material;
            }
            set { _material = value; sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class AnimationClip : Object
    {
        /// <summary>Seconds. Settable in the stand-in (there are no curves).</summary>
        public float length { get; set; }
    }

    public struct AnimatorClipInfo
    {
        internal AnimatorClipInfo(AnimationClip clip) { this.clip = clip; weight = 1f; }
        public AnimationClip clip { get; }
        public float weight { get; }
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in: the clip reported as playing on every layer (length 0 unless set).</summary>
        public AnimationClip currentClip { get; set; } = new AnimationClip();
        /// <summary>Stand-in: the last trigger set and not reset.</summary>
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name) { lastTrigger = name; }
        public void ResetTrigger(string name) { if (lastTrigger == name) lastTrigger = null; }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new[] { new AnimatorClipInfo(currentClip) }; }
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? samples / (float)frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var clip = new AudioClip { samples = lengthSamples, channels = channels, frequency = frequency };
            clip.name = name;
            return clip;
        }
    }

    /// <summary>Keeps its settings; a non-looping clip counts as playing for its length in scaled time.</summary>
    public class AudioSource : Behaviour
    {
        private float _volume = 1f, _startTime;
        private bool _playing;

        public AudioClip clip { get; set; }
        public float volume { get { return _volume; } set { _volume = value < 0f ? 0f : value > 1f ? 1f : value; } }
        public float pitch { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get { return _playing && clip != null && (loop || Time.time - _startTime < clip.length); } }

        public void Play() { _playing = true; _startTime = Time.time; }
        public void Stop() { _playing = false; }
        /// <summary>
        /// This empty body plays nothing and leaves isPlaying unchanged. In Unity, PlayOneShot and
        /// PlayClipAtPoint both produce sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
    }

    public class ParticleSystem : Component
    {
        private bool _playing;
        public bool isPlaying { get { return _playing; } }
        public bool isStopped { get { return !_playing; } }

        /// <summary>
        /// Only a flag is set: no particles are emitted, and isPlaying stays true until Stop. A
        /// non-looping Unity particle system stops by itself after its duration.
        /// </summary>
        public void Play(bool withChildren = true) { foreach (var ps in Tree(withChildren)) ps._playing = true; }
        public void Stop(bool withChildren = true) { foreach (var ps in Tree(withChildren)) ps._playing = false; }

        private ParticleSystem[] Tree(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
    }

    public class ReflectionProbe : Behaviour
    {
        private int _renders;
        public ReflectionProbeRefreshMode refreshMode { get; set; }
        /// <summary>
        /// Nothing is rendered. The value returned is a running count of calls rather than a render
        /// ID from Unity's renderer.
        /// </summary>
        public int RenderProbe() { return ++_renders; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ReflectionProbeRefreshMode { OnAwake = 0, EveryFrame = 1, ViaScripting = 2 }
}

namespace UnityEngine.Analytics
{
    public static class DataPrivacy
    {
        public const string PrivacyUrl = "https://unity3d.com/legal/privacy-policy";

        /// <summary>No service: answers at once with the privacy URL.</summary>
        public static void FetchPrivacyUrl(Action<string> success, Action<string> failure = null)
        {
            if (success != null) success(PrivacyUrl);
        }
    }
}
