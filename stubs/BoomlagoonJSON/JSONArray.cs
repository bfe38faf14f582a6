// Stand-in for Boomlagoon.JSON's JSONArray: an ordered list of JSON values.
using System.Collections.Generic;

namespace Boomlagoon.JSON
{
	public class JSONArray
	{
		readonly List<JSONValue> values = new List<JSONValue>();

		public int Length { get { return values.Count; } }

		public JSONValue this[int index]
		{
			get { return values[index]; }
			set { values[index] = value; }
		}

		public void Add(JSONValue value) { values.Add(value); }

		public void Clear() { values.Clear(); }

		public static implicit operator JSONValue[](JSONArray array) { return array == null ? null : array.values.ToArray(); }

		public override string ToString()
		{
			List<string> parts = new List<string>();
			foreach (JSONValue v in values) parts.Add(v == null ? "null" : v.ToString());
			return "[" + string.Join(",", parts) + "]";
		}
	}
}
