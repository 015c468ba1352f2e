// Stand-in for Boo.Lang.Runtime.RuntimeServices (the Boo runtime, not served on NuGet): the untyped
// addition and coercion that the game's scripts, compiled from UnityScript, call.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;

		/// <summary>Addition of untyped values: a string with anything concatenates, two numbers add.</summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (operatorName != "op_Addition") throw new MissingMethodException(operatorName);
			if (lhs is string || rhs is string) return Text(lhs) + Text(rhs);
			if (lhs is int a && rhs is int b) return a + b;
			return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) + Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
		}

		static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

		public static object Coerce(object value, Type toType) =>
			value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
	}
}
