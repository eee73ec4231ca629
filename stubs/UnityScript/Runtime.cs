// Stand-in for the UnityScript runtime that the decompiled scripts call (Boo.Lang.Runtime.RuntimeServices;
// UnityScript.Lang.Array, UnityRuntimeServices, UnityBuiltins): no registry serves it, so this holds
// just the called members, written from their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte || o is uint || o is decimal;

        /// <summary>The value as the type: itself when it already is one, text for string, else a conversion.</summary>
        public static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>UnityScript's ==: numbers by value, anything else by Equals.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == null && rhs == null;
            if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return lhs.Equals(rhs);
        }

        /// <summary>UnityScript's + where text is involved: the two joined as text.</summary>
        public static string op_Addition(object lhs, object rhs) =>
            Convert.ToString(lhs, CultureInfo.InvariantCulture) + Convert.ToString(rhs, CultureInfo.InvariantCulture);

        public static int UnboxInt32(object value) => Convert.ToInt32(value, CultureInfo.InvariantCulture);
        public static float UnboxSingle(object value) => Convert.ToSingle(value, CultureInfo.InvariantCulture);

        /// <summary>UnityScript's truth: null, false, zero and "" are false.</summary>
        public static bool ToBool(object value) =>
            value is bool b ? b : value is string s ? s.Length > 0 : IsNumber(value) ? Convert.ToDouble(value) != 0 : value != null;
    }
}

namespace UnityScript.Lang
{
    /// <summary>UnityScript's dynamic array.</summary>
    public class Array : IEnumerable
    {
        readonly List<object> items;
        public Array(params object[] items) { this.items = new List<object>(items ?? new object[0]); }
        public int length => items.Count;
        public object this[int index] => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class UnityRuntimeServices
    {
        /// <summary>The enumerator of what a for-in loop walks.</summary>
        public static IEnumerator GetEnumerator(object collection) =>
            collection is IEnumerable enumerable ? enumerable.GetEnumerator() : new[] { collection }.GetEnumerator();

        /// <summary>Writes a changed loop variable back into a collection of value types; the
        /// collections walked here (a Transform's children) hold references, so there is nothing to write.</summary>
        public static void Update(IEnumerator enumerator, object newValue) { }
    }

    public class UnityBuiltins
    {
        public static float parseFloat(string value) => float.Parse(value, CultureInfo.InvariantCulture);
        public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
    }
}
