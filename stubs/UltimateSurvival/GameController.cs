// Stand-in for UltimateSurvival (survival framework): GameController (scene root), its AudioUtils, InputSystem.InputManager, the FindDeepChild extension
using System;
using System.Collections.Generic;
using UltimateSurvival.InputSystem;
using UnityEngine;

namespace UltimateSurvival
{
    /// <summary>Scene root: the databases, the world camera and the local player.</summary>
    public partial class GameController : MonoSingleton<GameController>
    {
        public const string ItemDatabasePath = "Custom Data/Items/Item Database";

        [SerializeField] private ItemDatabase m_ItemDatabase;
        [SerializeField] private BuildableDatabase m_BuildableDatabase;
        [SerializeField] private Camera m_WorldCamera;
        [SerializeField] private PlayerEventHandler m_LocalPlayer;
        [SerializeField] private List<InputManager.Button> m_Buttons = new List<InputManager.Button>();

        private static readonly AudioUtils s_Audio = new AudioUtils();
        private InputManager m_InputManager;

        /// <summary>The assigned database, else the one in Resources.</summary>
        public ItemDatabase ItemDatabase
        {
            get
            {
                if (m_ItemDatabase == null)
                    m_ItemDatabase = Resources.Load<ItemDatabase>(ItemDatabasePath);
                return m_ItemDatabase;
            }
        }

        public BuildableDatabase BuildableDatabase { get { return m_BuildableDatabase; } }
        public Camera WorldCamera { get { return m_WorldCamera; } }

        public static PlayerEventHandler LocalPlayer
        {
            get
            {
                var instance = Instance;
                if (instance != null && instance.m_LocalPlayer == null)
                    instance.m_LocalPlayer = FindObjectOfType<PlayerEventHandler>();
                return instance != null ? instance.m_LocalPlayer : FindObjectOfType<PlayerEventHandler>();
            }
        }

        public static AudioUtils Audio { get { return s_Audio; } }

        public static InputManager InputManager
        {
            get { return Instance.m_InputManager ?? (Instance.m_InputManager = new InputManager(Instance.m_Buttons)); }
        }
    }

    /// <summary>2D sound helpers. This port has no audio output, so nothing is played.</summary>
    public class AudioUtils
    {
        public void Play2D(AudioClip clip, float volume = 1f)
        {
        }

        public void LerpVolumeOverTime(AudioSource source, float targetVolume, float duration)
        {
        }
    }

    public static class TransformExtensions
    {
        /// <summary>The first descendant (inactive ones too) with this name; null when none.</summary>
        public static Transform FindDeepChild(this Transform parent, string name)
        {
            foreach (var child in parent.GetComponentsInChildren<Transform>(true))
                if (child != parent && child.name == name)
                    return child;
            return null;
        }
    }
}

namespace UltimateSurvival.InputSystem
{
    /// <summary>The key bound to each named input button.</summary>
    public class InputManager
    {
        [Serializable]
        public class Button
        {
            public string Name;
            public KeyCode Key;
        }

        private readonly List<Button> m_Buttons;

        public InputManager(List<Button> buttons)
        {
            m_Buttons = buttons;
        }

        /// <summary>The bound key; KeyCode.None for an unknown button.</summary>
        public KeyCode GetButtonKeyCode(string buttonName)
        {
            var button = m_Buttons.Find(x => x.Name == buttonName);
            return button != null ? button.Key : default(KeyCode);
        }

        /// <summary>Held: the touch button's key is down.</summary>
        public bool GetButton(string buttonName) { return Velnotia.UI.MobileInputUtils.GetKey(GetButtonKeyCode(buttonName)); }

        /// <summary>Released: true once per release.</summary>
        public bool GetButtonUp(string buttonName) { return Velnotia.UI.MobileInputUtils.GetKeyUp(GetButtonKeyCode(buttonName)); }

        /// <summary>The engine's axis of that name.</summary>
        public float GetAxis(string axisName)
        {
            return Input.GetAxis(axisName);
        }
    }
}
