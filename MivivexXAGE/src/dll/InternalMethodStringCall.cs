/*
 * Binds a StringMethod to a string fixed at construction; every Call passes that same reference,
 * null included if null was given.
 */
namespace Mivivex.XAGE.dll
{
    public class InternalMethodStringCall : ExternalMethod
    {
        private readonly StringMethod method;
        private readonly string arg;

        public InternalMethodStringCall(string name, StringMethod method, string arg)
            : base(name)
        {
            this.method = method;
            this.arg = arg;
        }

        public override void Call()
        {
            method(arg);
        }
    }
}
