// Stand-in for I2.Loc (I2 Localization asset): Localize component and LocalizationManager, texts from Resources "Localization" ({ "Language": { "Term": "Text" } }).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string LanguageFile = "I2Language.txt";
        static Dictionary<string, Dictionary<string, string>> _sources;
        static string _language;
        internal static readonly List<Localize> Enabled = new List<Localize>();

        static LocalizationManager()
        {
            EngineLoop.OnReset += () => { _sources = null; _language = null; Enabled.Clear(); OnLocalizeEvent = null; };
        }

        /// <summary>Raised after a language change, once every enabled Localize shows the new language.</summary>
        public static event Action OnLocalizeEvent;

        /// <summary>The chosen language is kept in a file under Application.persistentDataPath, so it survives a restart
        /// (default "English").</summary>
        public static string CurrentLanguage
        {
            get
            {
                if (_language == null)
                {
                    var path = Path.Combine(Application.persistentDataPath ?? "", LanguageFile);
                    _language = File.Exists(path) ? File.ReadAllText(path).Trim() : "";
                    if (_language == "") _language = "English";
                }
                return _language;
            }
            set
            {
                if (string.IsNullOrEmpty(value) || value == CurrentLanguage) return;
                _language = value;
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(Path.Combine(Application.persistentDataPath, LanguageFile), value);
                foreach (var l in Enabled.ToArray())
                    if (l != null && l.isActiveAndEnabled) l.OnLocalize();
                OnLocalizeEvent?.Invoke();
            }
        }

        /// <summary>Text of the term in the current language, else in English, else the term itself.</summary>
        public static string GetTranslation(string term)
        {
            if (string.IsNullOrEmpty(term)) return term;
            var sources = Sources;
            if (sources.TryGetValue(CurrentLanguage, out var lang) && lang.TryGetValue(term, out var text)) return text;
            if (sources.TryGetValue("English", out lang) && lang.TryGetValue(term, out text)) return text;
            return term;
        }

        static Dictionary<string, Dictionary<string, string>> Sources
        {
            get
            {
                if (_sources != null) return _sources;
                var asset = Resources.Load<TextAsset>("Localization");
                if (asset == null) return new Dictionary<string, Dictionary<string, string>>();
                return _sources = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(asset.text)
                                  ?? new Dictionary<string, Dictionary<string, string>>();
            }
        }
    }

    /// <summary>Shows its term's text in the TextMeshProUGUI on the same GameObject.</summary>
    public class Localize : MonoBehaviour
    {
        [SerializeField] string mTerm;

        public string Term
        {
            get { return mTerm; }
            set { SetTerm(value); }
        }

        /// <summary>Sets the term and updates the text at once.</summary>
        public void SetTerm(string term)
        {
            mTerm = term;
            OnLocalize();
        }

        public void OnLocalize()
        {
            if (string.IsNullOrEmpty(mTerm)) return;
            var label = GetComponent<TextMeshProUGUI>();
            if (label != null) label.text = LocalizationManager.GetTranslation(mTerm);
        }

        void OnEnable()
        {
            if (!LocalizationManager.Enabled.Contains(this)) LocalizationManager.Enabled.Add(this);
            OnLocalize();
        }

        void OnDisable() { LocalizationManager.Enabled.Remove(this); }
    }
}
