/*
 * A plain holder: the constructor copies the method, its finish event and the CallInTask flag into
 * settable properties, and nothing here acts on them.
 */
namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// An entry in Game1's main-thread queue.
    /// </summary>
    public class ExternalMethodToCall
    {
        public ExternalMethod Method { get; set; }
        public OnFinishEvent OnFinishEvent { get; set; }
        public bool CallInTask { get; set; }

        public ExternalMethodToCall(ExternalMethod method, OnFinishEvent onFinishEvent, bool callInTask)
        {
            Method = method;
            OnFinishEvent = onFinishEvent;
            CallInTask = callInTask;
        }
    }
}
