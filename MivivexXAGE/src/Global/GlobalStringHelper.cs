using System.Collections.Generic;
using System.Globalization;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Text pieces for the readable descriptions of actions and items.
    /// </summary>
    public static class GlobalStringHelper
    {
        /// <summary>
        /// "(a, b)" for the parameter list, "()" for an empty one.
        /// </summary>
        public static string GetParamatersString(List<AItem> paramaters)
        {
            return "(" + ActionRunScript.GetParametersString(paramaters) + ")";
        }

        /// <summary>
        /// "1 second", otherwise "N seconds".
        /// </summary>
        public static string GetSecondsString(string seconds)
        {
            return seconds + (seconds == "1" ? " second" : " seconds");
        }

        /// <summary>
        /// Appended to another description: ", then pauses for N seconds"; on its own:
        /// "Pause for N seconds".
        /// </summary>
        public static string GetPauseString(string seconds, bool appended)
        {
            if (appended)
                return ", then pauses for " + GetSecondsString(seconds);
            return "Pause for " + GetSecondsString(seconds);
        }

        /// <summary>
        /// True for text that Convert.ToSingle reads as a number in the current culture.
        /// </summary>
        public static bool IsNumeric(string str)
        {
            float number;
            return float.TryParse(str, NumberStyles.Float, CultureInfo.CurrentCulture, out number);
        }
    }
}
