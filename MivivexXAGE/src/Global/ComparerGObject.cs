using System;
using System.Collections.Generic;

namespace Mivivex.XAGE.Global
{
    public class ComparerGObject : IComparer<GObject>
    {
        bool reverse;

        public ComparerGObject(bool reverse) { this.reverse = reverse; }

        public int Compare(GObject obj1, GObject obj2)
        {
            // Swapping operands reverses the order without negating, so int.MinValue results stay
            // valid.
            if (this.reverse) { return obj2.CompareTo(obj1); }
            else { return obj1.CompareTo(obj2); }
        }
    }
}
