namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// What to do on the main thread once a queued method has finished.
    /// </summary>
    public abstract class OnFinishEvent
    {
        public abstract void Run();
    }
}
