using System;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Engine log: trace output goes to the debugger, errors to the standard error stream.
    /// </summary>
    public static class DebugInfo
    {
        public static void Output(string message)
        {
            System.Diagnostics.Debug.WriteLine(message);
        }

        public static void OutputError(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
