/*
 * Binds an IntMethod to an int fixed at construction, so every Call passes that same value.
 */
namespace Mivivex.XAGE.dll
{
    public class InternalMethodIntCall : ExternalMethod
    {
        private readonly IntMethod method;
        private readonly int arg;

        public InternalMethodIntCall(string name, IntMethod method, int arg)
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
