// UnityScript runtime replacement: UnityScript.Lang.UnityRuntimeServices, the helpers behind
// UnityScript's "for (x in collection)" loops. Written for this project.
using System.Collections;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        /// <summary>Enumerates a collection; a list is walked by index so that Update can write back.</summary>
        public static IEnumerator GetEnumerator(object obj)
        {
            if (obj == null)
                return new object[0].GetEnumerator();
            if (obj is IEnumerator e)
                return e;
            if (obj is IList list)
                return new ListEnumerator(list);
            return ((IEnumerable)obj).GetEnumerator();
        }

        /// <summary>Stores newValue (the loop variable after the loop body changed it) at the
        /// enumerator's current position, when the collection can take it.</summary>
        public static void Update(IEnumerator enumerator, object newValue)
        {
            if (enumerator is ListEnumerator le)
                le.Set(newValue);
        }

        private sealed class ListEnumerator : IEnumerator
        {
            private readonly IList list;
            private int index = -1;

            public ListEnumerator(IList list)
            {
                this.list = list;
            }

            public object Current
            {
                get { return list[index]; }
            }

            public bool MoveNext()
            {
                return ++index < list.Count;
            }

            public void Reset()
            {
                index = -1;
            }

            public void Set(object value)
            {
                if (!list.IsReadOnly)
                    list[index] = value;
            }
        }
    }
}
