// UnityScript runtime replacement: UnityScript.Lang.Array, the growable untyped list of
// UnityScript, with the members the decompiled code calls. Written for this project.
using System;
using System.Collections;

namespace UnityScript.Lang
{
    // CollectionBase gives Clear, RemoveAt, enumeration and the IList view.
    public class Array : CollectionBase
    {
        private ArrayList items
        {
            get { return InnerList; }
        }

        public int length
        {
            get { return items.Count; }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(object value)
        {
            items.Add(value);
        }

        /// <summary>Removes and returns the first element; null when empty.</summary>
        public object Shift()
        {
            if (items.Count == 0)
                return null;
            object first = items[0];
            items.RemoveAt(0);
            return first;
        }

        /// <summary>A typed built-in array (e.g. Transform[]) holding the elements in order.</summary>
        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
                result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(items[i], type), i);
            return result;
        }
    }
}
