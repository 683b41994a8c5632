// Stand-in for the UnityScript runtime library: the growable Array that the scripts still use.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    /// <summary>UnityScript's Array: a list of objects that grows as values are pushed.</summary>
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();
        public Array(params object[] values) { items.AddRange(values); }
        public int length { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } }
        public void Push(object value) { items.Add(value); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
