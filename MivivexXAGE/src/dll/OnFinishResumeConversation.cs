using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Shows the conversation's options again, if it is still the running one.
    /// </summary>
    public class OnFinishResumeConversation : OnFinishEvent
    {
        private readonly Conversation conversation;

        public OnFinishResumeConversation(Conversation conversation)
        {
            this.conversation = conversation;
        }

        public override void Run()
        {
            conversation.Return(true);
        }
    }
}
