// Stand-in for the Boo and UnityScript runtime members the converted scripts call
// (Boo.Lang.Runtime.RuntimeServices.EqualityOperator, UnityScript.Lang.Extensions.get_length),
// with their semantics: own code written from the callers.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's ==: nulls are equal only to null, numbers compare by value whatever their types,
		// anything else by Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null)
				return lhs == rhs;
			if (lhs is IConvertible && rhs is IConvertible && IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		static bool IsNumber(object o)
		{
			TypeCode code = Type.GetTypeCode(o.GetType());
			return code >= TypeCode.Char && code <= TypeCode.Decimal;
		}
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(this Array a)
		{
			return a.Length;
		}
	}
}
