namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Queues the next method as a script, with its own finish event.
    /// </summary>
    public class OnFinishCallNextMethod : OnFinishEvent
    {
        private readonly ExternalMethod scriptCallback;
        private readonly OnFinishEvent onFinishEvent;

        public OnFinishCallNextMethod(ExternalMethod scriptCallback, OnFinishEvent onFinishEvent)
        {
            this.scriptCallback = scriptCallback;
            this.onFinishEvent = onFinishEvent;
        }

        public override void Run()
        {
            Game1.GR.FireFromMainThread(scriptCallback, onFinishEvent);
        }
    }
}
