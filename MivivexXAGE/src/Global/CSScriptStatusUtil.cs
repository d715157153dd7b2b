namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Blocking actions call these after they start: the running script waits until the action's
    /// owner advances it. On the main thread nothing blocks.
    /// </summary>
    public static class CSScriptStatusUtil
    {
        /// <summary>
        /// Stores the running script in the caller's field, so the action's owner can resume it,
        /// then blocks it. Outside a script the field becomes null.
        /// </summary>
        public static void Block(ref TaskScript script)
        {
            script = TaskScript.Current;
            if (script != null)
                script.Block();
        }

        public static void BlockOrNot(BlockingStyle blockingStyle, ref TaskScript script)
        {
            if (blockingStyle == BlockingStyle.eBlock)
                Block(ref script);
        }
    }
}
