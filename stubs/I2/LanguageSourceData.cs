// Stand-in for I2 Localization's LanguageSourceData: the languages and terms of one source, read from a CSV table.
using System;
using System.Collections.Generic;
using System.Text;

namespace I2.Loc
{
    [Serializable]
    public class LanguageData
    {
        public string Name;
    }

    [Serializable]
    public class TermData
    {
        public string Term;
        public string[] Languages;
    }

    [Serializable]
    public class LanguageSourceData
    {
        public List<LanguageData> mLanguages = new List<LanguageData>();
        public List<TermData> mTerms = new List<TermData>();

        /// <summary>
        /// Reads a table whose header is Key,Language1,Language2... and whose rows are a term and its
        /// translations (quotes as in RFC 4180); rows add terms or replace their translations.
        /// Returns an error text, or empty on success.
        /// </summary>
        public string Import_CSV(string Category, string CSVstring, char Separator = ',')
        {
            List<string[]> rows = ReadCSV(CSVstring, Separator);
            if (rows.Count == 0 || rows[0].Length < 2) return "The CSV has no header of Key and languages";

            string[] header = rows[0];
            var columnLanguage = new int[header.Length];
            // Every column after Key is taken as a language here, while I2's own import reads Type
            // and Desc columns as term data, not as languages.
            for (int column = 1; column < header.Length; column++)
            {
                int index = GetLanguageIndex(header[column]);
                if (index < 0)
                {
                    mLanguages.Add(new LanguageData { Name = header[column] });
                    foreach (TermData existing in mTerms) Array.Resize(ref existing.Languages, mLanguages.Count);
                    index = mLanguages.Count - 1;
                }
                columnLanguage[column] = index;
            }

            for (int row = 1; row < rows.Count; row++)
            {
                string[] cells = rows[row];
                if (cells.Length == 0 || string.IsNullOrEmpty(cells[0])) continue;
                string termName = string.IsNullOrEmpty(Category) ? cells[0] : Category + "/" + cells[0];
                TermData term = GetTermData(termName);
                if (term == null)
                {
                    term = new TermData { Term = termName, Languages = new string[mLanguages.Count] };
                    mTerms.Add(term);
                }
                for (int column = 1; column < header.Length && column < cells.Length; column++)
                    term.Languages[columnLanguage[column]] = cells[column];
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the full name matches here, with case ignored; I2's GetLanguageIndex by default
        /// also matches a name without its region.
        /// </summary>
        public int GetLanguageIndex(string language) =>
            mLanguages.FindIndex(l => string.Equals(l.Name, language, StringComparison.OrdinalIgnoreCase));

        public TermData GetTermData(string term) => mTerms.Find(t => t.Term == term);

        /// <summary>The term's text in that language; false if the source does not have the term.</summary>
        public bool TryGetTranslation(string term, out string translation, string language)
        {
            translation = null;
            TermData data = GetTermData(term);
            if (data == null) return false;
            int index = GetLanguageIndex(language);
            if (index >= 0 && index < data.Languages.Length) translation = data.Languages[index];
            return true;
        }

        private static List<string[]> ReadCSV(string text, char separator)
        {
            var rows = new List<string[]>();
            var row = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else cell.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == separator) { row.Add(cell.ToString()); cell.Clear(); }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(cell.ToString());
                    cell.Clear();
                    rows.Add(row.ToArray());
                    row.Clear();
                }
                else cell.Append(c);
            }
            if (cell.Length > 0 || row.Count > 0)
            {
                row.Add(cell.ToString());
                rows.Add(row.ToArray());
            }
            return rows;
        }
    }
}
