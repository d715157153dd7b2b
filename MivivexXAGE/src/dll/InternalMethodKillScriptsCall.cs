/*
 * Defers a call to a method taking a string and a flag, both fixed at construction; Call passes
 * them in order, exceptContaining first and killRepeating second.
 */
using System;

namespace Mivivex.XAGE.dll
{
    public class InternalMethodKillScriptsCall : ExternalMethod
    {
        private readonly Action<string, bool> method;
        private readonly string exceptContaining;
        private readonly bool killRepeating;

        public InternalMethodKillScriptsCall(string name, Action<string, bool> method, string exceptContaining, bool killRepeating)
            : base(name)
        {
            this.method = method;
            this.exceptContaining = exceptContaining;
            this.killRepeating = killRepeating;
        }

        public override void Call()
        {
            method(exceptContaining, killRepeating);
        }
    }
}
