/*
 * Desktop entry point that builds the same script delegates and runs an XNAGame. The static
 * Release flag decides whether debugging trace is allowed and whether exceptions escape Main.
 */
using System;

using Mivivex.XAGE.dll;
using Mivivex.XAGE.Global;

namespace XAGE_EXE
{
    public static class Program
    {
        public static bool Release = true;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            var scriptDelegates = new ScriptDelegates(Awakener.CSharpScript.Load, Awakener.CSharpScript.Serialize, Awakener.CSharpScript.Deserialize, typeof(Awakener.CSharpScript));

            // debug always ends up as the inverse of Release.
            var debug = false;
            if (!Release)
                debug = true;

            if (!Release)        // Debug
                using (var game = new XNAGame(scriptDelegates))
                {
                    // DebuggingAllowed is static and is set after construction but before Run.
                    XNAGame.DebuggingAllowed = debug;  // allow debugging for trace 
                    game.Run();
                }
            else               // Release
            {
                // In release, any exception from creating or running the game is caught and
                // discarded. The using block disposes the game first, so the process ends quietly.
                try
                {
                    using (var game = new XNAGame(scriptDelegates))
                    {
                        XNAGame.DebuggingAllowed = debug;  // allow debugging trace 
                        game.Run();
                    }
                }
                catch (Exception) { }
            }
        }
    }
}
