using System;
using System.Globalization;

namespace BelroRen
{
    public class Sorting
    {
        /// <summary>
        /// Numeric IDs first, in numeric order; then the others by text, ignoring case.
        /// </summary>
        public static int SortByNumberThenLetters(string x, string y)
        {
            long nX, nY;
            bool bX = long.TryParse(x, NumberStyles.None, CultureInfo.InvariantCulture, out nX);
            bool bY = long.TryParse(y, NumberStyles.None, CultureInfo.InvariantCulture, out nY);
            if (bX && bY) return nX.CompareTo(nY);
            if (bX) return -1;
            if (bY) return 1;
            return String.Compare(x, y, StringComparison.OrdinalIgnoreCase);
        }
    }
}
