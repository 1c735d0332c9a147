namespace BelroRen
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Encapsulates logic to match a string against keyword filter.
    /// All keywords must be present in the string to be considered "a match".
    /// Keywords are seperated by a space(s).
    /// </summary>
    internal class KeywordMatcher
    {
        private string[] _arrFilter = null;

        /// <summary>
        /// Runs of spaces count as one separator, e.g. "  loan   rate " gives the keywords "loan"
        /// and "rate". Only spaces split; a tab stays inside a keyword.
        /// </summary>
        public KeywordMatcher(string sKeywords)
        {
            // Split on space(s)
            this._arrFilter = sKeywords.Trim().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
        }

        public bool IsSet()
        {
            if (_arrFilter == null || _arrFilter.Length < 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns true if the string matches the filter.
        /// A string matches the filter when all keywords are present in the string.
        /// </summary>
        /// <param name="sText">The string to test.</param>
        /// <returns></returns>
        public bool Matches(string sText)
        {
            // With no keywords every non-null string matches. A null string never matches.
            // Keywords match as case-insensitive substrings, so "LOAN" matches "Loans".
            if (sText == null)
                return false;
            bool bMatches = true;
            for (int i = 0; i < _arrFilter.Length; i++)
            {
                string sKeyword = _arrFilter[i];
                if (sKeyword.Length > 0)
                {
                    if (sText.IndexOf(sKeyword, StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        bMatches = false;
                        break;
                    }
                }
            }

            return bMatches;
        }
    }
}
