// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Collections.Generic;

namespace IQToolkit
{
    /// <summary>
    /// Keeps the most recently used compiled row readers of a provider, at most maxSize of them.
    /// </summary>
    public class QueryCache
    {
        private readonly int maxSize;
        private readonly LinkedList<KeyValuePair<string, Delegate>> items = new LinkedList<KeyValuePair<string, Delegate>>();

        public QueryCache(int maxSize)
        {
            this.maxSize = maxSize;
        }

        internal Delegate GetOrAdd(string key, Func<Delegate> create)
        {
            lock (items)
            {
                for (var node = items.First; node != null; node = node.Next)
                {
                    if (node.Value.Key == key)
                    {
                        items.Remove(node);
                        items.AddFirst(node);
                        return node.Value.Value;
                    }
                }
            }
            Delegate result = create();
            lock (items)
            {
                items.AddFirst(new KeyValuePair<string, Delegate>(key, result));
                while (items.Count > Math.Max(maxSize, 0))
                    items.RemoveLast();
            }
            return result;
        }
    }
}
