using System;

namespace Mivivex.XAGE.Global
{
    // Attribute that marks a method as one that does not support blocking.
    public class NoBlockMethod : Attribute
    {
    }
}
