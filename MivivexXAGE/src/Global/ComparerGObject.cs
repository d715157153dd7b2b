using System;
using System.Collections.Generic;

namespace Mivivex.XAGE.Global
{
    public class ComparerGObject : IComparer<GObject>
    {
        bool reverse;

        public ComparerGObject(bool reverse) { this.reverse = reverse; }

        public int Compare(GObject first, GObject second)
        {
            // With reverse set, swapping the arguments inverts GObject.CompareTo's order, so a
            // sort using this comparer puts the largest first.
            if (this.reverse) { return second.CompareTo(first); }
            else { return first.CompareTo(second); }
        }
    }
}
