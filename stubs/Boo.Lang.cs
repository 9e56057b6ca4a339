// A plain stand-in for Boo's runtime, not Boo itself: only the members that the Boo-compiled scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Sets a property, or else a public field, of the target by its name.</summary>
		public static object SetProperty(object target, string name, object value)
		{
			var property = target.GetType().GetProperty(name);
			if (property != null)
				property.SetValue(target, value);
			else
				target.GetType().GetField(name).SetValue(target, value);
			return value;
		}

		/// <summary>op_Multiply and op_Division on boxed numbers, in floats.</summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			float left = Convert.ToSingle(lhs), right = Convert.ToSingle(rhs);
			switch (operatorName)
			{
				case "op_Multiply":
					return left * right;
				case "op_Division":
					return left / right;
				default:
					throw new NotSupportedException(operatorName);
			}
		}

		public static float UnboxSingle(object value) => Convert.ToSingle(value);
	}
}
