// Stand-in for SmartLocalization: LanguageManager reading key=value language files from Resources/Localization.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        static LanguageManager() { Engine.OnReset += () => instance = null; }

        LanguageManager()
        {
            LoadedLanguage = "en";
            Load("en");
        }

        public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }

        public string LoadedLanguage { get; private set; }

        public event Action<LanguageManager> OnChangeLanguage;

        bool Load(string code)
        {
            TextAsset asset = Resources.Load<TextAsset>("Localization/" + code);
            if (asset == null) { Debug.Log("LanguageManager: no language file for " + code); return false; }
            var d = new Dictionary<string, string>();
            foreach (string line in asset.text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0) d[line.Substring(0, i).Trim()] = line.Substring(i + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
            texts = d;
            LoadedLanguage = code;
            return true;
        }

        public void ChangeLanguage(string code)
        {
            // A code with no file leaves the loaded language and texts as they were and raises no
            // event.
            if (!Load(code)) return;
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }

        // An unknown key gives the key itself, so callers that format or display it never see null.
        public string GetTextValue(string key)
        {
            string v;
            return key != null && texts.TryGetValue(key, out v) ? v : key;
        }
    }
}
