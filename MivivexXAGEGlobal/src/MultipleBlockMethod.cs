using System;

namespace Mivivex.XAGE.Global
{
    // Attribute that marks a block method as one that can support two
    // simultaneous instances.
    public class MultipleBlockMethod : Attribute
    {
    }
}
