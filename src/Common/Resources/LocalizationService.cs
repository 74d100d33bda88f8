using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace Common.Resources
{
    /// <summary>
    /// Texts by key, from the embedded Strings.json (one language serves every culture).
    /// A string that is no key comes back unchanged.
    /// </summary>
    public static class LocalizationService
    {
        static readonly Dictionary<string, string> texts = Load();
        static CultureInfo dictionaryCulture = new CultureInfo("bg-BG");

        public static CultureInfo DictionaryCulture
        {
            get => dictionaryCulture;
            set => dictionaryCulture = value ?? new CultureInfo("bg-BG");
        }

        public static string GetValue(string key)
        {
            if (key == null) return null;
            return texts.TryGetValue(key, out var text) ? text : key;
        }

        static Dictionary<string, string> Load()
        {
            using Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Common.Resources.Strings.json");
            return JsonSerializer.Deserialize<Dictionary<string, string>>(stream);
        }
    }
}
