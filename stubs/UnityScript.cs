// Stand-in for the UnityScript and Boo runtime libraries that the converted scripts still call:
// UnityScript's growable Array and its length extension, the runtime helpers the converter left
// behind for foreach loops, and Boo's RuntimeServices for casts, truth tests, unboxing and string
// concatenation. Only the members the scripts call are here.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityScript.Lang
{
    /// <summary>UnityScript's Array: a list of objects that grows when an index past its end is set.</summary>
    public class Array : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        /// <summary>Makes an array holding the given items, in order (none gives an empty array).</summary>
        public Array(params object[] values)
        {
            if (values != null)
            {
                items.AddRange(values);
            }
        }

        /// <summary>The number of items.</summary>
        public int length
        {
            get { return items.Count; }
        }

        /// <summary>Reading past the end throws; setting past the end first fills the gap with nulls.</summary>
        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException("index", index, "Array index cannot be negative.");
                }
                while (items.Count <= index)
                {
                    items.Add(null);
                }
                items[index] = value;
            }
        }

        /// <summary>Appends one item at the end.</summary>
        public void Push(object value)
        {
            items.Add(value);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>UnityScript's extension properties on built-in types, as the converter calls them.</summary>
    public static class Extensions
    {
        /// <summary>The `length` property of a built-in array.</summary>
        public static int get_length(System.Array array)
        {
            return array.Length;
        }
    }
}

/// <summary>UnityScript's helpers for `for (x in collection)` loops.</summary>
public static class UnityRuntimeServices
{
    /// <summary>The enumerator of a collection (an enumerator is taken as it is; null walks nothing).</summary>
    public static IEnumerator GetEnumerator(object collection)
    {
        if (collection == null)
        {
            return new object[0].GetEnumerator();
        }
        IEnumerator enumerator = collection as IEnumerator;
        if (enumerator != null)
        {
            return enumerator;
        }
        IEnumerable enumerable = collection as IEnumerable;
        if (enumerable != null)
        {
            return enumerable.GetEnumerator();
        }
        throw new InvalidCastException("Cannot iterate over an object of type " + collection.GetType().FullName + ".");
    }

    /// <summary>Writes a loop variable back to its collection; nothing to do for the collections used here.</summary>
    public static void Update(IEnumerator enumerator, object newValue)
    {
    }
}

namespace Boo.Lang.Runtime
{
    /// <summary>Boo's dynamic helpers that the converted code calls.</summary>
    public static class RuntimeServices
    {
        /// <summary>
        /// Turns a value into the given type: kept as it is when it already is one, converted for
        /// numbers, booleans, strings and enums, or through a conversion operator of either type.
        /// </summary>
        public static object Coerce(object value, Type toType)
        {
            if (toType == null)
            {
                throw new ArgumentNullException("toType");
            }
            if (value == null)
            {
                if (toType.IsValueType && Nullable.GetUnderlyingType(toType) == null)
                {
                    throw new InvalidCastException("Cannot convert null to " + toType.FullName + ".");
                }
                return null;
            }
            if (toType.IsInstanceOfType(value))
            {
                return value;
            }
            Type target = Nullable.GetUnderlyingType(toType) ?? toType;
            if (target.IsEnum && value is IConvertible)
            {
                return Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
            {
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            MethodInfo conversion = FindConversion(value.GetType(), value.GetType(), target)
                ?? FindConversion(target, value.GetType(), target);
            if (conversion != null)
            {
                return conversion.Invoke(null, new object[] { value });
            }
            throw new InvalidCastException("Cannot convert " + value.GetType().FullName + " to " + toType.FullName + ".");
        }

        /// <summary>
        /// The truth of a value: null, false, zero and the empty string are false; an object with a
        /// conversion to bool (a destroyed engine object) answers through it; anything else is true.
        /// </summary>
        public static bool ToBool(object value)
        {
            if (value == null)
            {
                return false;
            }
            if (value is bool)
            {
                return (bool)value;
            }
            string text = value as string;
            if (text != null)
            {
                return text.Length != 0;
            }
            if (value is char)
            {
                return (char)value != '\0';
            }
            if (value.GetType().IsPrimitive || value is decimal)
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0.0;
            }
            if (value is Enum)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0L;
            }
            MethodInfo toBool = FindConversion(value.GetType(), value.GetType(), typeof(bool));
            if (toBool != null)
            {
                return (bool)toBool.Invoke(null, new object[] { value });
            }
            return true;
        }

        /// <summary>A boxed boolean (or a value convertible to one; null is false).</summary>
        public static bool UnboxBoolean(object value)
        {
            if (value is bool)
            {
                return (bool)value;
            }
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        /// <summary>A boxed number as a float (null is 0).</summary>
        public static float UnboxSingle(object value)
        {
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        /// <summary>String concatenation with any value (null adds nothing).</summary>
        public static string op_Addition(string lhs, object rhs)
        {
            return string.Concat(lhs, rhs);
        }

        // A public static op_Implicit/op_Explicit declared on `owner` taking `from` (or a base of it)
        // and giving `to`.
        private static MethodInfo FindConversion(Type owner, Type from, Type to)
        {
            foreach (MethodInfo method in owner.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
            {
                if ((method.Name == "op_Implicit" || method.Name == "op_Explicit") && method.ReturnType == to)
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(from))
                    {
                        return method;
                    }
                }
            }
            return null;
        }
    }
}
