/*
 * Stub helpers that unimplemented methods call to report themselves and hand back a placeholder
 * value. Each Return method passes the method name to LogOrThrow, which reads the shared static
 * NIAction setting and then does nothing, counts the call in a static dictionary keyed by name, or
 * throws NotImplementedException. GetLoggedItems turns that dictionary into two CSV sections, one
 * for missing methods and one for partially implemented ones. SaveLoggedItemsToDisk writes that
 * text to a file through XFile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
    public static class NotImplemented
    {
        public enum NotImplementedAction
	    {
            Ignore,
            Log,
            Throw
	    }

        /// <summary>
        /// Shared by every caller, and read on each call, so a change applies from the next call
        /// onward; the default Log counts calls instead of ignoring or throwing.
        /// </summary>
        public static NotImplementedAction NIAction = NotImplementedAction.Log;
        /// <summary>
        /// Holds one entry per distinct method name, so repeated calls raise that entry's Count
        /// instead of adding new entries.
        /// </summary>
        private static Dictionary<string, NotImplementedItem> dictionaryNotImplementedItems =
            new Dictionary<string, NotImplementedItem>();

        public static void ReturnVoid(string methodName, bool partiallyImplemented = false)
        {
            LogOrThrow(methodName, partiallyImplemented);
        }

        public static bool ReturnBool(string methodName, bool partiallyImplemented = false)
        {
            LogOrThrow(methodName, partiallyImplemented);
            return false;
        }

        public static int ReturnInt(string methodName, bool partiallyImplemented = false)
        {
            LogOrThrow(methodName, partiallyImplemented);
            // The placeholder is -1 rather than 0, so callers cannot tell it apart from a real -1
            // result.
            return -1;
        }

        public static float ReturnFloat(string methodName, bool partiallyImplemented = false)
        {
            LogOrThrow(methodName, partiallyImplemented);
            return -1;
        }

        public static string ReturnString(string methodName, bool partiallyImplemented = false)
        {
            LogOrThrow(methodName, partiallyImplemented);
            return string.Empty;
        }

        public static T ReturnGeneric<T>(string methodName, bool partiallyImplemented = false)
        {
            LogOrThrow(methodName, partiallyImplemented);
            // default(T) gives null for reference types and zero or false for value types.
            return default(T);
        }

        private static string GetMethodExceptionMessage(string methodName)
        {
            return "Method '" + methodName + "' is not yet implemented - please email developer@mail.example if you would like this prioritised.";
        }

        private static void LogOrThrow(string methodName, bool partiallyImplemented)
        {
            switch (NIAction)
            {
                case NotImplementedAction.Ignore: break;
                case NotImplementedAction.Log: LogIt(methodName, partiallyImplemented); break;
                // Throwing leaves the switch before the Return method's placeholder line runs, so
                // the caller gets no value.
                case NotImplementedAction.Throw: throw new NotImplementedException(GetMethodExceptionMessage(methodName));
            }
        }

        private static void LogIt(string itemName, bool partiallyImplemented)
        {
            // The first call creates an entry whose constructor sets Count to 1, and later calls
            // add to it, so three calls give Count 3. The partiallyImplemented flag from the first
            // call is kept and later flags are not read.
            if (!dictionaryNotImplementedItems.ContainsKey(itemName))
            {
                NotImplementedItem newItem = new NotImplementedItem(itemName, partiallyImplemented);
                dictionaryNotImplementedItems.Add(itemName, newItem);
            }
            else
            {
                NotImplementedItem changeItem = dictionaryNotImplementedItems[itemName];
                // NotImplementedItem is a class, so incrementing through this reference updates
                // the stored entry.
                changeItem.Count++;
            }
        }

        public static string GetLoggedItems()
        {
            if (dictionaryNotImplementedItems == null)
                return null;

            StringBuilder sb = new StringBuilder();
            // Example output: this header, rows such as "Foo,3", a blank line, then the second
            // header and its rows.
            sb.AppendLine("Not Implemented,Times Called");

            foreach (NotImplementedItem ni in dictionaryNotImplementedItems.Values)
                if (!ni.PartiallyImplemented)
                    sb.Append(ni.GetAsCSV());

            sb.AppendLine();
            sb.AppendLine("Partially Implemented,Times Called");

            foreach (NotImplementedItem ni in dictionaryNotImplementedItems.Values)
                if (ni.PartiallyImplemented)
                    sb.Append(ni.GetAsCSV());

            return sb.ToString();
        }

        public static void SaveLoggedItemsToDisk()
        {
            string logText = GetLoggedItems();
            if (logText == null || logText == string.Empty)
                return;

            // Uses a fixed file name opened in write mode.
            XFile logFile = XFile.Open("X-NotImplementedLog.csv", FileMode.eFileWrite);
            logFile.WriteString(logText);
            logFile.Close();
        }

        private class NotImplementedItem
        {
            public NotImplementedItem(string itemName, bool partiallyImplemented)
            {
                ItemName = itemName;
                Count = 1;
                PartiallyImplemented = partiallyImplemented;
            }

            public string ItemName;
            public int Count;
            public bool PartiallyImplemented;

            public override string ToString()
            {
                return ItemName + " (" + Count + ")";
            }

            public string GetAsCSV()
            {
                // Ends with a newline so that each Append in GetLoggedItems yields one row.
                return ItemName + "," + Count + Environment.NewLine;
            }
        }
    }
}
