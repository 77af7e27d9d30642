// Stand-in for I2 Localization: the language source, the current language and the term lookup.
// The source is the text asset "I2Languages" (Resources.Load), a CSV whose header is
// "Key,<Language> [<CODE>],..." and whose rows are "<term>,<text per language>"; an empty cell
// falls back to the first language. "{[NAME]}" in a translation is replaced by the value that an
// enabled RegisterGlobalParameters gives for NAME.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc {
    public class LanguageSource {
        internal readonly List<string> Names = new List<string>();
        internal readonly List<string> Codes = new List<string>();
        internal readonly Dictionary<string, string[]> Terms = new Dictionary<string, string[]>();

        internal LanguageSource(string csv) {
            List<List<string>> rows = ReadCsv(csv);
            if (rows.Count == 0) return;
            for (int i = 1; i < rows[0].Count; i++) {
                string cell = rows[0][i].Trim();
                int open = cell.LastIndexOf('[');
                int close = cell.LastIndexOf(']');
                bool hasCode = open >= 0 && close > open;
                Names.Add(hasCode ? cell.Substring(0, open).Trim() : cell);
                Codes.Add(hasCode ? cell.Substring(open + 1, close - open - 1).Trim() : cell);
            }
            for (int r = 1; r < rows.Count; r++) {
                List<string> row = rows[r];
                if (row[0].Length == 0) continue;
                string[] texts = new string[Names.Count];
                for (int i = 0; i < texts.Length; i++) texts[i] = i + 1 < row.Count ? row[i + 1] : "";
                Terms[row[0]] = texts;
            }
        }

        // The text in the language with this code, or in the first language when that cell is empty.
        internal bool TryGetText(string term, string code, out string text) {
            text = null;
            string[] texts;
            if (term == null || !Terms.TryGetValue(term, out texts)) return false;
            int index = Codes.FindIndex(c => string.Equals(c, code, StringComparison.OrdinalIgnoreCase));
            text = index >= 0 && texts[index].Length > 0 ? texts[index] : texts[0];
            return text.Length > 0;
        }

        // Quoted cells may hold commas, doubled quotes and line breaks.
        static List<List<string>> ReadCsv(string text) {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = text.Length > 0 && text[0] == '\uFEFF' ? 1 : 0; i < text.Length; i++) {
                char c = text[i];
                if (quoted) {
                    if (c != '"') cell.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                    else quoted = false;
                } else if (c == '"') {
                    quoted = true;
                } else if (c == ',') {
                    row.Add(cell.ToString());
                    cell.Clear();
                } else if (c == '\r' || c == '\n') {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(cell.ToString());
                    cell.Clear();
                    rows.Add(row);
                    row = new List<string>();
                } else {
                    cell.Append(c);
                }
            }
            if (cell.Length > 0 || row.Count > 0) {
                row.Add(cell.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }

    public static class LocalizationManager {
        const string SourceAsset = "I2Languages";

        public static readonly List<LanguageSource> Sources = new List<LanguageSource>();
        internal static readonly List<RegisterGlobalParameters> ParamManagers = new List<RegisterGlobalParameters>();

        static string _language;
        static string _languageCode;

        public static void UpdateSources() {
            Sources.Clear();
            TextAsset asset = Resources.Load<TextAsset>(SourceAsset);
            if (asset == null) {
                Debug.LogWarning("I2 Localization: no language source '" + SourceAsset + "' found");
                return;
            }
            Sources.Add(new LanguageSource(asset.text));
        }

        static void EnsureSources() {
            if (Sources.Count == 0) UpdateSources();
        }

        // Before any language is set, the first language of the source.
        public static string CurrentLanguage {
            get {
                EnsureSources();
                if (_language == null && Sources.Count > 0 && Sources[0].Names.Count > 0) {
                    _language = Sources[0].Names[0];
                    _languageCode = Sources[0].Codes[0];
                }
                return _language ?? "";
            }
            set { SetLanguage(value, false); }
        }

        public static string CurrentLanguageCode {
            get {
                string language = CurrentLanguage;
                return _languageCode ?? language;
            }
            set { SetLanguage(value, true); }
        }

        // A name or code (compared case-insensitively) that no source holds leaves the language as it is.
        static void SetLanguage(string value, bool byCode) {
            EnsureSources();
            foreach (LanguageSource source in Sources) {
                List<string> keys = byCode ? source.Codes : source.Names;
                int index = keys.FindIndex(k => string.Equals(k, value, StringComparison.OrdinalIgnoreCase));
                if (index < 0) continue;
                if (source.Names[index] == _language && source.Codes[index] == _languageCode) return;
                _language = source.Names[index];
                _languageCode = source.Codes[index];
                LocalizeAll();
                return;
            }
            Debug.LogWarning("I2 Localization: unknown language " + (byCode ? "code '" : "'") + value + "'");
        }

        /// <summary>
        /// SkipDisabled is ignored here, since this stub has no disabled languages; in I2
        /// Localization, true leaves disabled languages out of the list.
        /// </summary>
        public static List<string> GetAllLanguages(bool SkipDisabled = true) {
            EnsureSources();
            List<string> languages = new List<string>();
            foreach (LanguageSource source in Sources)
                foreach (string name in source.Names)
                    if (!languages.Contains(name)) languages.Add(name);
            return languages;
        }

        public static bool TryGetTermTranslation(string Term, out string Translation) {
            string code = CurrentLanguageCode;
            foreach (LanguageSource source in Sources) {
                if (source.TryGetText(Term, code, out Translation)) {
                    Translation = ApplyParameters(Translation);
                    return true;
                }
            }
            Translation = null;
            return false;
        }

        // An unknown term gives the term itself.
        public static string GetTranslation(string Term) {
            string translation;
            return TryGetTermTranslation(Term, out translation) ? translation : Term;
        }

        // Tells every live Localize component to show its term again.
        internal static void LocalizeAll() {
            foreach (Localize localize in Localize.Live.ToArray()) {
                if (localize == null) Localize.Live.Remove(localize);
                else localize.OnLocalize();
            }
        }

        static string ApplyParameters(string text) {
            int start = text.IndexOf("{[", StringComparison.Ordinal);
            while (start >= 0) {
                int end = text.IndexOf("]}", start + 2, StringComparison.Ordinal);
                if (end < 0) break;
                string value = ParameterValue(text.Substring(start + 2, end - start - 2));
                if (value == null) {
                    start = text.IndexOf("{[", end + 2, StringComparison.Ordinal);
                } else {
                    text = text.Substring(0, start) + value + text.Substring(end + 2);
                    start = text.IndexOf("{[", start + value.Length, StringComparison.Ordinal);
                }
            }
            return text;
        }

        static string ParameterValue(string name) {
            foreach (RegisterGlobalParameters manager in ParamManagers.ToArray()) {
                if (manager == null) continue;
                string value = manager.GetParameterValue(name);
                if (value != null) return value;
            }
            return null;
        }
    }
}
