// Stand-in for the Boo and UnityScript runtime pieces the compiled scripts call:
// RuntimeServices.op_Addition, UnityScript's Array(n).ToBuiltin and parseInt.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string a, int b)
		{
			return a + b;
		}

		public static string op_Addition(string a, string b)
		{
			return a + b;
		}
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
		private int length;

		public Array(int length)
		{
			this.length = length;
		}

		// A typed array of the length's default elements.
		public System.Array ToBuiltin(Type type)
		{
			return System.Array.CreateInstance(type, length);
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
