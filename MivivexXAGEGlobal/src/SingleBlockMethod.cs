using System;

namespace Mivivex.XAGE.Global
{
    // Attribute that marks a block method as one where it is unsafe to
    // call it multiple times.
    public class SingleBlockMethod : Attribute
    {
    }
}
