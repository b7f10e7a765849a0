// Replacement of I2 Localization (I2.Loc): LanguageSource, a table of terms per language imported from CSV.
using System.Collections.Generic;
using System.Text;

namespace I2.Loc
{
    /// <summary>
    /// I2's eSpreadsheetUpdateMode also has None and AddNewTerms, so these two members carry other
    /// numeric values here.
    /// </summary>
    public enum eSpreadsheetUpdateMode { Replace, Merge }

    public class LanguageData { public string Name; }

    public class TermData
    {
        public string Term;
        public List<string> Languages = new List<string>();
    }

    public class LanguageSource
    {
        public List<TermData> mTerms = new List<TermData>();
        public List<LanguageData> mLanguages = new List<LanguageData>();
        readonly Dictionary<string, TermData> index = new Dictionary<string, TermData>();

        /// <summary>Reads `Key;Type;Desc;Lang1;Lang2;...` (header first, names as "Name" or "Name [code]").
        /// Replace clears the source first; Merge adds languages and terms. Returns "" or an error.</summary>
        public string Import_CSV(string Category, string CSVstring, eSpreadsheetUpdateMode UpdateMode, char Separator)
        {
            var rows = ReadCSV(CSVstring ?? "", Separator);
            if (rows.Count == 0 || rows[0].Count < 4) return "Bad CSV header";
            if (UpdateMode == eSpreadsheetUpdateMode.Replace) { mTerms.Clear(); mLanguages.Clear(); }
            var header = rows[0];
            var cols = new int[header.Count];
            for (int c = 3; c < header.Count; c++)
            {
                string name = header[c].Trim();
                int br = name.IndexOf('[');
                // The bracketed code is dropped, so "English [en]" becomes plain English; I2 keeps
                // such a code on the language, a field LanguageData lacks in this stub.
                if (br > 0 && name.EndsWith("]")) name = name.Substring(0, br).Trim();
                cols[c] = mLanguages.FindIndex(l => l.Name == name);
                if (cols[c] < 0) { cols[c] = mLanguages.Count; mLanguages.Add(new LanguageData { Name = name }); }
            }
            RebuildIndex();
            for (int r = 1; r < rows.Count; r++)
            {
                var row = rows[r];
                if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
                string key = string.IsNullOrEmpty(Category) ? row[0] : Category + "/" + row[0];
                if (!index.TryGetValue(key, out var term))
                {
                    term = new TermData { Term = key };
                    mTerms.Add(term);
                    index[key] = term;
                }
                for (int c = 3; c < header.Count; c++)
                {
                    while (term.Languages.Count <= cols[c]) term.Languages.Add("");
                    term.Languages[cols[c]] = c < row.Count ? row[c] : "";
                }
            }
            return "";
        }

        public TermData GetTermData(string term)
        {
            if (index.Count != mTerms.Count) RebuildIndex();
            return term != null && index.TryGetValue(term, out var t) ? t : null;
        }

        /// <summary>Index of a language by name; "German" and "German (Standard)" are the same language.</summary>
        public int GetLanguageIndex(string language)
        {
            int i = mLanguages.FindIndex(l => l.Name == language);
            return i >= 0 || language == null ? i : mLanguages.FindIndex(l => BaseName(l.Name) == BaseName(language));
        }

        static string BaseName(string name) { int p = name.IndexOf(" ("); return p >= 0 ? name.Substring(0, p) : name; }

        void RebuildIndex() { index.Clear(); foreach (var t in mTerms) index[t.Term] = t; }

        // Fields may be quoted ("" is a quote inside); quoted fields may hold separators and line breaks.
        static List<List<string>> ReadCSV(string csv, char sep)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i < csv.Length; i++)
            {
                char ch = csv[i];
                if (quoted)
                {
                    if (ch != '"') field.Append(ch);
                    else if (i + 1 < csv.Length && csv[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (ch == '"') { quoted = true; any = true; }
                else if (ch == sep) { row.Add(field.ToString()); field.Clear(); any = true; }
                else if (ch == '\n' || ch == '\r')
                {
                    if (ch == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n') i++;
                    if (any || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
                    row = new List<string>(); field.Clear(); any = false;
                }
                else field.Append(ch);
            }
            if (any || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
            return rows;
        }
    }
}
