// Stand-in for Boomlagoon.JSON's JSONValue: one JSON value (string, number, object, array, boolean or null).
using System.Globalization;
using System.Text;

namespace Boomlagoon.JSON
{
	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public string Str { get; set; }
		public double Number { get; set; }
		public JSONObject Obj { get; set; }
		public JSONArray Array { get; set; }
		public bool Boolean { get; set; }

		public JSONValue(JSONValueType type) { Type = type; }
		public JSONValue(string str) { Type = JSONValueType.String; Str = str; }
		public JSONValue(double number) { Type = JSONValueType.Number; Number = number; }
		public JSONValue(JSONObject obj) { Type = obj == null ? JSONValueType.Null : JSONValueType.Object; Obj = obj; }
		public JSONValue(JSONArray array) { Type = array == null ? JSONValueType.Null : JSONValueType.Array; Array = array; }
		public JSONValue(bool boolean) { Type = JSONValueType.Boolean; Boolean = boolean; }

		public static implicit operator JSONValue(string str) { return new JSONValue(str); }
		public static implicit operator JSONValue(double number) { return new JSONValue(number); }
		public static implicit operator JSONValue(JSONObject obj) { return new JSONValue(obj); }
		public static implicit operator JSONValue(JSONArray array) { return new JSONValue(array); }
		public static implicit operator JSONValue(bool boolean) { return new JSONValue(boolean); }

		public override string ToString()
		{
			switch (Type)
			{
				case JSONValueType.String: return Quote(Str);
				case JSONValueType.Number: return Number.ToString("R", CultureInfo.InvariantCulture);
				case JSONValueType.Object: return Obj.ToString();
				case JSONValueType.Array: return Array.ToString();
				case JSONValueType.Boolean: return Boolean ? "true" : "false";
				default: return "null";
			}
		}

		internal static string Quote(string s)
		{
			if (s == null) return "null";
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			return sb.Append('"').ToString();
		}
	}
}
