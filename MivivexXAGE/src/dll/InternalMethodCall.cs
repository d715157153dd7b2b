/*
 * Lets a parameterless Action go wherever an ExternalMethod is expected, under a name; Call simply
 * runs it.
 */
using System;

namespace Mivivex.XAGE.dll
{
    public class InternalMethodCall : ExternalMethod
    {
        private readonly Action method;

        public InternalMethodCall(string name, Action method)
            : base(name)
        {
            this.method = method;
        }

        public override void Call()
        {
            method();
        }
    }
}
