// Stand-in for the UnityScript and Boo runtime libraries that the converted scripts still call:
// UnityScript's growable Array and its length extension, the helpers the converter left behind
// for foreach loops, and Boo's RuntimeServices for casts, truth tests, unboxing and string
// concatenation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    /// <summary>UnityScript's Array: a list of objects that grows when an index past its end is set.</summary>
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();
        public Array(params object[] values) { items.AddRange(values); }
        public int length { get { return items.Count; } }
        public object this[int index]
        {
            get { return items[index]; }
            set { while (items.Count <= index) items.Add(null); items[index] = value; }
        }
        public void Push(object value) { items.Add(value); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public static class Extensions
    {
        public static int get_length(System.Array array) { return array.Length; }
    }
}

/// <summary>UnityScript's helpers for `for (x in collection)` loops.</summary>
public static class UnityRuntimeServices
{
    public static IEnumerator GetEnumerator(object collection) { return ((IEnumerable)collection).GetEnumerator(); }
    public static void Update(IEnumerator enumerator, object newValue) { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }
        /// <summary>The truth of a value: null, false, zero, "" and a destroyed engine object are false.</summary>
        public static bool ToBool(object value)
        {
            if (value is UnityEngine.Object o) return o;
            if (value is string s) return s.Length > 0;
            if (value is bool b) return b;
            if (value is IConvertible) return Convert.ToDouble(value) != 0;
            return value != null;
        }
        public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value); }
        public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
        public static string op_Addition(string left, object right) { return left + right; }
    }
}
