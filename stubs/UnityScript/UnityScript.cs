// Stand-in for Unity's UnityScript runtime (Boo.Lang.Runtime and UnityScript.Lang), which the converted scripts
// call: RuntimeServices' + and ==, the growing Array, parseInt. Only the members the scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
        public static string op_Addition(object lhs, string rhs) => lhs + rhs;

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == rhs;
            if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
                return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            return lhs.Equals(rhs);
        }
    }
}

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();
        public Array(params object[] items) { this.items.AddRange(items); }
        public int length => items.Count;
        public object this[int index]
        {
            get => items[index];
            set { while (items.Count <= index) items.Add(null); items[index] = value; }
        }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            int end = 0;
            value = value.Trim();
            if (end < value.Length && (value[end] == '-' || value[end] == '+')) end++;
            while (end < value.Length && char.IsDigit(value[end])) end++;
            return int.TryParse(value.Substring(0, end), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0;
        }
    }
}
