/*
 * Binds a Vector2Method to a vector stored at construction; Vector2 is a struct, so later changes
 * to the caller's variable do not reach the stored copy.
 */
using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.dll
{
    public class InternalMethodVector2Call : ExternalMethod
    {
        private readonly Vector2Method method;
        private readonly Vector2 arg;

        public InternalMethodVector2Call(string name, Vector2Method method, Vector2 arg)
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
