// Stand-in for the SmartLocalization package's LanguageManager: a language's texts are plain
// key=value lines in Resources/Localization/Language.<code>.txt.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        public static readonly LanguageManager Instance = new LanguageManager();

        public event Action<LanguageManager> OnChangeLanguage;

        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public void ChangeLanguage(string languageCode)
        {
            texts.Clear();
            foreach (string line in Resources.Load<TextAsset>("Localization/Language." + languageCode).text.Split('\n'))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                    texts[line.Substring(0, equals)] = line.Substring(equals + 1).TrimEnd('\r');
            }
            OnChangeLanguage?.Invoke(this);
        }

        public string GetTextValue(string key)
        {
            return texts.TryGetValue(key, out string value) ? value : null;
        }
    }
}
