using System.Collections;
using System.Collections.Generic;

namespace Lormero.Collections.Generic
{
    /// <summary>
    /// Read-only view of a set; changes to the wrapped set show through.
    /// </summary>
    public class ReadOnlySet<T> : IReadOnlyCollection<T>
    {
        private readonly HashSet<T> set;

        public ReadOnlySet(HashSet<T> set)
        {
            this.set = set;
        }

        public int Count => this.set.Count;

        public IEnumerator<T> GetEnumerator() => this.set.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
