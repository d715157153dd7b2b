/*
 * Single-argument callback signatures taken by the InternalMethod call wrappers.
 */
using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.dll
{
    public delegate void IntMethod(int value);

    public delegate void StringMethod(string value);

    public delegate void Vector2Method(Vector2 value);
}
