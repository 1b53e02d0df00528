using System;
using System.Globalization;
using System.Text;

// Text helpers of the CYREVIA.Framework.Text namespace that the Library's classes import (the
// Framework assembly has no such namespace): similarity of names, cleaning of typed and imported
// text, and day bounds of a date.
namespace CYREVIA.Framework.Text
{
    /// <summary>
    /// Similarity of two texts as a percentage (0 to 100), used by the person checks that compare
    /// a stored name with a typed one against the COMPPERCERROR setting. Case and surrounding
    /// blanks are ignored; the score is 100 less the share of edits (insert, delete, replace)
    /// needed to turn one text into the other, relative to the longer text.
    /// </summary>
    public static class Compare
    {
        public static double CompareValues(string pValue1, string pValue2)
        {
            string a = (pValue1 ?? string.Empty).Trim().ToUpperInvariant();
            string b = (pValue2 ?? string.Empty).Trim().ToUpperInvariant();
            int longer = System.Math.Max(a.Length, b.Length);
            if (longer == 0)
                return 100;

            int[] previous = new int[b.Length + 1];
            int[] current = new int[b.Length + 1];
            for (int j = 0; j <= b.Length; j++)
                previous[j] = j;
            for (int i = 1; i <= a.Length; i++)
            {
                current[0] = i;
                for (int j = 1; j <= b.Length; j++)
                {
                    int cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    current[j] = System.Math.Min(System.Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
                }
                int[] swap = previous; previous = current; current = swap;
            }

            return (1.0 - (double)previous[b.Length] / longer) * 100.0;
        }
    }

    /// <summary>
    /// Cleaning of text fields typed by users or read from import files.
    /// </summary>
    public static class Field
    {
        /// <summary>
        /// Accented letters become their plain letter, other characters outside printable ASCII
        /// become a blank, so a fixed-width line keeps every column where it was.
        /// </summary>
        public static string CleanStringSpecialCharacters(string pValue)
        {
            if (pValue == null)
                return null;

            StringBuilder result = new StringBuilder(pValue.Length);
            foreach (char c in pValue)
            {
                char plain = RemoveAccent(c);
                result.Append(plain >= ' ' && plain <= '~' ? plain : ' ');
            }
            return result.ToString();
        }

        /// <summary>
        /// For names: accents removed, only letters, digits and single blanks kept, trimmed.
        /// </summary>
        public static string CleanField(string pValue)
        {
            if (pValue == null)
                return null;

            StringBuilder result = new StringBuilder(pValue.Length);
            foreach (char c in pValue)
            {
                char plain = RemoveAccent(c);
                if (char.IsLetterOrDigit(plain) && plain <= '~')
                    result.Append(plain);
                else if (result.Length > 0 && result[result.Length - 1] != ' ')
                    result.Append(' ');
            }
            return result.ToString().Trim();
        }

        internal static char RemoveAccent(char c)
        {
            string decomposed = c.ToString().Normalize(NormalizationForm.FormD);
            foreach (char d in decomposed)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(d) != UnicodeCategory.NonSpacingMark)
                    return d;
            }
            return c;
        }
    }

    /// <summary>
    /// The cleaning of Field as extension methods on a text.
    /// </summary>
    public static class FieldExtensions
    {
        public static string CleanStringSpecialCharacters(this string pValue)
        {
            return Field.CleanStringSpecialCharacters(pValue);
        }
    }

    /// <summary>
    /// Day bounds used as BETWEEN limits in date filters.
    /// </summary>
    public static class DateFormat
    {
        public static DateTime ToBeginDateTime(DateTime pDate)
        {
            return pDate.Date;
        }

        public static DateTime ToEndDateTime(DateTime pDate)
        {
            return pDate.Date.AddDays(1).AddSeconds(-1);
        }
    }

}

namespace CYREVIA.Mercury.Utility
{
    /// <summary>
    /// Accent removal for city names compared with the CITIES table.
    /// </summary>
    public static class RemoveAcento
    {
        public static string removerAcentos(string pValue)
        {
            if (pValue == null)
                return null;

            StringBuilder result = new StringBuilder(pValue.Length);
            foreach (char c in pValue)
                result.Append(CYREVIA.Framework.Text.Field.RemoveAccent(c));
            return result.ToString();
        }
    }
}
