// Stand-in for the UnityScript and Boo runtimes (UnityScript.Lang, Boo.Lang.Runtime) that the scripts
// decompiled from UnityScript call: its Array, parseInt, parseFloat, length and string addition.
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();
		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void push(object value) => items.Add(value);
		public void clear() => items.Clear();
		public void RemoveAt(int index) => items.RemoveAt(index);

		public object pop()
		{
			var last = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			return last;
		}

		public object shift()
		{
			var first = items[0];
			items.RemoveAt(0);
			return first;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
		public static int parseInt(float value) => (int)value;
		public static float parseFloat(string value) => float.Parse(value, CultureInfo.InvariantCulture);
	}

	public static class Extensions
	{
		public static int get_length(string value) => value.Length;
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string a, string b) => a + b;
		public static string op_Addition(string a, object b) => a + b;
	}
}
