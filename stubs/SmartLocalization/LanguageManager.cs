// Stand-in for the SmartLocalization library: reads the current language's file from the game's
// localization data (Localization/<culture code>.txt, one key=value a line), starting in en-GB.
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        public static LanguageManager Instance => instance ?? (instance = new LanguageManager());

        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        LanguageManager() => ChangeLanguage("en-GB");

        public void ChangeLanguage(string cultureCode)
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Localization", cultureCode + ".txt");
            if (!File.Exists(file)) return;
            texts.Clear();
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) texts[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
        }

        /// <summary>The key's text in the current language, or null where the file lacks it.</summary>
        public string GetTextValue(string key) => texts.TryGetValue(key, out string value) ? value : null;
    }
}
