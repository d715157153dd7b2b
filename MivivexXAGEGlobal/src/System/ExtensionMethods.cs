namespace System
{
    /// Class for defining extension methods.
    public static class ExtensionMethods
    {
        /// Simple synonym for the .Day property, but more semantically meaningful.
        public static int DayOfMonth(this DateTime dateTime)
        {
            // Day of the month, 1 to 31.
            return dateTime.Day;
        }

        /// Get time in ticks for the DateTime object.
        public static int RawTime(this DateTime dateTime)
        {
            // The explicit cast keeps only the low 32 bits of the 64-bit tick count, so the result
            // can be negative and wraps rather than grows steadily.
            return (int)dateTime.Ticks;
        }

        /// <summary>
        /// Truncates a given string to a maximum length.
        /// </summary>
        /// <param name="str">A string to truncate.</param>
        /// <param name="length">The maximum length of the string.</param>
        /// <returns>The given string unadulterated, or otherwise truncated to the maximum length.</returns>
        public static string Truncate(this string str, int length)
        {
            // A length equal to or greater than the string's length returns the same instance; a
            // negative length makes Substring throw.
            if (str.Length <= length)
            {
                return str;
            }

            // Example: "Hello" truncated to 3 gives "Hel".
            return str.Substring(0, length);
        }

        /// <summary>
        /// Appends a given string to the end of another string.
        /// </summary>
        /// <param name="str">A string to append to.</param>
        /// <param name="appendText">A string to append to it.</param>
        /// <returns>A string consisting of the given string plus the given appendix string.</returns>
        public static string Append(this string str, string appendText)
        {
            // String concatenation treats a null appendText as empty.
            return str + appendText;
        }

        /// <summary>
        /// Appends a given character to the end of a given string.
        /// </summary>
        /// <param name="str">A string to append to.</param>
        /// <param name="extraChar">A character to append to it.</param>
        /// <returns>A string consisting of the given string plus the given extra character.</returns>
        public static string AppendChar(this string str, char extraChar)
        {
            return str + extraChar;
        }

        /// <summary>
        /// Similar to string.Compare, but case-insensitive by default.
        /// </summary>
        /// <param name="str">A string to be compared.</param>
        /// <param name="otherString">A string to compare with.</param>
        /// <param name="caseSensitive">Whether the comparison should be case-sensitive.</param>
        /// <returns>An integer less than one indicating that the two string objects are not the same (where the negative sign indicates which of the two objects is "greater"), and zero indicating that the two strings are the same.</returns>
        public static int CompareTo(this string str, string otherString, bool caseSensitive = false)
        {
            // Ordinal comparison: less than zero when str sorts first, zero when equal, greater
            // than zero otherwise. The default ignores case, so "abc" compared with "ABC" gives
            // zero.
            return String.Compare(str, otherString, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies a given string.
        /// </summary>
        /// <param name="str">The string to copy.</param>
        /// <returns>A copy of the given string.</returns>
        public static string Copy(this string str)
        {
            // Strings are immutable, so the same reference is returned.
            return str;
        }

        /// <summary>
        /// Determines whether a string ends with another string.
        /// </summary>
        /// <param name="str">The string to check for endings.</param>
        /// <param name="endsWithText">The string that must end this string, in order for this to return true.</param>
        /// <param name="caseSensitive">Whether the comparison should be case-sensitive.</param>
        /// <returns>True if the given string ends with the given ending; otherwise false.</returns>
        public static bool EndsWith(this string str, string endsWithText, bool caseSensitive = false)
        {
            // Defaults to a case-insensitive ordinal match, unlike string.EndsWith(string), which
            // is culture-sensitive and case-sensitive.
            return str.EndsWith(endsWithText, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converts a given string to all uppercase.
        /// </summary>
        /// <param name="str">A string to convert.</param>
        /// <returns>A string consisting of the given string converted to all uppercase.</returns>
        public static string UpperCase(this string str)
        {
            // Uses the current culture's casing rules.
            return str.ToUpper();
        }

        /// <summary>
        /// Converts a given string to all lowercase.
        /// </summary>
        /// <param name="str">A string to convert.</param>
        /// <returns>A string consisting of the given string converted to all lowercase.</returns>
        public static string LowerCase(this string str)
        {
            // Uses the current culture's casing rules.
            return str.ToLower();
        }

        /// <summary>
        /// Replaces one substring in a string with a different substring.
        /// </summary>
        /// <param name="str">A string to search.</param>
        /// <param name="lookForText">A string to find in the first string.</param>
        /// <param name="replaceWithText">A string with which to replace the instances of the second string.</param>
        /// <param name="caseSensitive">Whether the comparison should be case-sensitive.</param>
        /// <returns>A string consisting of the given string with all instances of the "lookForText" string replaced with the "replaceWithText" string.</returns>
        public static string Replace(this string str, string lookForText, string replaceWithText, bool caseSensitive = false)
        {
            return str.Replace(lookForText, replaceWithText, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Replaces a character at a specific position in a given string.
        /// </summary>
        /// <param name="str">A string in which to search.</param>
        /// <param name="index">An position at which to search.</param>
        /// <param name="newChar">A character to replace with.</param>
        /// <returns>A string consisting of the given string with the character at the given position replaced with the given character.</returns>
        public static string ReplaceCharAt(this string str, int index, char newChar)
        {
            // An index at or past the end leaves the string unchanged; a negative index makes the
            // StringBuilder indexer throw.
            if (index >= str.Length)
            {
                return str;
            }

            // StringBuilder allows in-place character assignment, which string does not.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(str);
            stringBuilder[index] = newChar;
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Determines whether a string begins with another string.
        /// </summary>
        /// <param name="str">The string to check for starts with.</param>
        /// <param name="startsWithText">The string that must begin this string, in order for this to return true.</param>
        /// <param name="caseSensitive">Whether the comparison should be case-sensitive.</param>
        /// <returns>True if the given string starts with the given ending; otherwise false.</returns>
        public static bool StartsWith(this string str, string startsWithText, bool caseSensitive = false)
        {
            // Defaults to a case-insensitive ordinal match, unlike string.StartsWith(string).
            return str.StartsWith(startsWithText, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Parses a string into a floating point number.
        /// </summary>
        /// <param name="str">A string containing a floating point number.</param>
        /// <returns>The floating point value of the string.</returns>
        public static float AsFloat(this string str)
        {
            float result;

            // A failed parse leaves result at 0, so unparsable, null and empty input all yield 0
            // rather than throwing. Parsing follows the current culture's decimal separator.
            float.TryParse(str, out result);

            return result;
        }

        /// <summary>
        /// Parses a string into an integer.
        /// </summary>
        /// <param name="str">A string containing an integer.</param>
        /// <returns>The integer value of the string.</returns>
        public static int AsInt(this string str)
        {
            int result;

            // A failed parse, including null, empty or out-of-range input, yields 0 rather than
            // throwing.
            int.TryParse(str, out result);

            return result;
        }

        /// <summary>
        /// Convert the string to an array of characters.
        /// </summary>
        /// <param name="str">The original string.</param>
        /// <returns>An array of characters representing characters from the string.</returns>
        public static char[] Chars(this string str)
        {
            return str.ToCharArray();
        }

        /// <summary>
        /// Determines whether two ids are the same, ignoring case, as ids are compared elsewhere.
        /// </summary>
        /// <param name="str">An id.</param>
        /// <param name="other">An id to compare with.</param>
        /// <returns>True if the ids match regardless of case; otherwise false.</returns>
        public static bool StrEquals(this string str, string other)
        {
            return String.Compare(str, other, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Clamps a value to the given inclusive range.
        /// </summary>
        /// <param name="value">The value to clamp.</param>
        /// <param name="min">The lowest allowed value.</param>
        /// <param name="max">The highest allowed value.</param>
        /// <returns>min if the value is below it, max if above it; otherwise the value.</returns>
        public static int EnforceIntBoundaries(this int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }

        public static void LanvodexTester()
        {
        }
    }
}
