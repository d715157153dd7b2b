namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// A fixed ring of reusable objects, made on first use. GetNewValidObject hands them out in
    /// turn, so an object comes back after capacity further calls with whatever state it was left
    /// in; callers reset the fields they use.
    /// </summary>
    public class QuickPool<T> where T : new()
    {
        private readonly T[] items;
        private int next;

        public QuickPool(int capacity)
        {
            items = new T[capacity];
        }

        public T GetNewValidObject()
        {
            lock (items)
            {
                if (items[next] == null)
                    items[next] = new T();

                T item = items[next];
                next = (next + 1) % items.Length;
                return item;
            }
        }
    }
}
