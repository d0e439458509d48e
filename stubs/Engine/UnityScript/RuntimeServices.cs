// UnityScript runtime replacement: Boo.Lang.Runtime.RuntimeServices, the members the decompiled
// UnityScript code calls (coercion, equality, string concatenation). Written for this project.
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Converts value to toType: an instance passes as is, numbers/strings/enums convert,
        /// otherwise a user-defined implicit/explicit operator is used; anything else is an invalid cast.</summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null)
            {
                if (toType.IsValueType && Nullable.GetUnderlyingType(toType) == null)
                    throw new InvalidCastException("Cannot coerce null to " + toType);
                return null;
            }
            if (toType.IsInstanceOfType(value))
                return value;
            Type target = Nullable.GetUnderlyingType(toType) ?? toType;
            if (target.IsEnum)
                return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if ((target.IsPrimitive || target == typeof(decimal) || target == typeof(string)) && value is IConvertible)
            {
                // A fraction cast to an integral type drops its decimals, as a cast does.
                if ((value is float || value is double) && target != typeof(float) && target != typeof(double) && target != typeof(string))
                    value = Math.Truncate(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            MethodInfo op = FindConversion(value.GetType(), value.GetType(), target) ?? FindConversion(target, value.GetType(), target);
            if (op != null)
                return op.Invoke(null, new[] { value });
            throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
        }

        private static MethodInfo FindConversion(Type owner, Type from, Type to)
        {
            foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && to.IsAssignableFrom(m.ReturnType))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(from))
                        return m;
                }
            }
            return null;
        }

        /// <summary>The == of UnityScript on untyped values: numbers compare by value across types,
        /// arrays element by element, a type's own == operator is honoured, else Equals.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (ReferenceEquals(lhs, rhs))
                return true;
            MethodInfo op = FindEquality(lhs) ?? FindEquality(rhs);
            if (op != null)
                return (bool)op.Invoke(null, new[] { lhs, rhs });
            if (lhs == null || rhs == null)
                return false;
            if (IsNumber(lhs) && IsNumber(rhs))
            {
                if (lhs is decimal || rhs is decimal)
                    return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
                return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            }
            if (lhs is Array la && rhs is Array ra)
                return op_Equality(la, ra);
            return lhs.Equals(rhs);
        }

        private static MethodInfo FindEquality(object operand)
        {
            if (operand == null)
                return null;
            for (Type t = operand.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod("op_Equality", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly,
                    null, new[] { t, t }, null);
                if (m != null)
                    return m;
            }
            return null;
        }

        private static bool IsNumber(object o)
        {
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: case TypeCode.Char:
                    return true;
            }
            return false;
        }

        /// <summary>Arrays are equal when both are null, or of the same length with equal elements.</summary>
        public static bool op_Equality(Array lhs, Array rhs)
        {
            if (ReferenceEquals(lhs, rhs))
                return true;
            if (lhs == null || rhs == null || lhs.Length != rhs.Length)
                return false;
            for (int i = 0; i < lhs.Length; i++)
            {
                if (!EqualityOperator(lhs.GetValue(i), rhs.GetValue(i)))
                    return false;
            }
            return true;
        }

        public static string op_Addition(string lhs, string rhs)
        {
            return string.Concat(lhs, rhs);
        }
    }
}
