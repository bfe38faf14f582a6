// Stand-in for Boomlagoon.JSON's JSONObject: a JSON object (keys in insertion order); Parse reads JSON text, ToString writes it.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		readonly List<string> keys = new List<string>();
		readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

		public JSONValue this[string key]
		{
			get { JSONValue v; return values.TryGetValue(key, out v) ? v : null; }
			set { Add(key, value); }
		}

		public void Add(string key, JSONValue value)
		{
			if (!values.ContainsKey(key)) keys.Add(key);
			values[key] = value;
		}

		public bool ContainsKey(string key) { return values.ContainsKey(key); }

		public JSONObject GetObject(string key)
		{
			JSONValue v = this[key];
			return v == null ? null : v.Obj;
		}

		public void Remove(string key)
		{
			if (values.Remove(key)) keys.Remove(key);
		}

		public void Clear()
		{
			keys.Clear();
			values.Clear();
		}

		public override string ToString()
		{
			List<string> parts = new List<string>();
			foreach (string k in keys)
			{
				JSONValue v = values[k];
				parts.Add(JSONValue.Quote(k) + ":" + (v == null ? "null" : v.ToString()));
			}
			return "{" + string.Join(",", parts) + "}";
		}

		// Returns null when the text is not a JSON object.
		public static JSONObject Parse(string text)
		{
			if (string.IsNullOrEmpty(text)) return null;
			try
			{
				int pos = 0;
				JSONValue v = ParseValue(text, ref pos);
				SkipSpace(text, ref pos);
				return pos == text.Length && v.Type == JSONValueType.Object ? v.Obj : null;
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		static void SkipSpace(string s, ref int pos)
		{
			while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
		}

		static void Expect(string s, ref int pos, char c)
		{
			SkipSpace(s, ref pos);
			if (s[pos] != c) throw new System.FormatException("expected " + c);
			pos++;
		}

		static JSONValue ParseValue(string s, ref int pos)
		{
			SkipSpace(s, ref pos);
			char c = s[pos];
			if (c == '{')
			{
				JSONObject obj = new JSONObject();
				pos++;
				SkipSpace(s, ref pos);
				if (s[pos] == '}') { pos++; return obj; }
				while (true)
				{
					SkipSpace(s, ref pos);
					string key = ParseString(s, ref pos);
					Expect(s, ref pos, ':');
					obj.Add(key, ParseValue(s, ref pos));
					SkipSpace(s, ref pos);
					if (s[pos++] == '}') return obj;
					if (s[pos - 1] != ',') throw new System.FormatException("expected ,");
				}
			}
			if (c == '[')
			{
				JSONArray arr = new JSONArray();
				pos++;
				SkipSpace(s, ref pos);
				if (s[pos] == ']') { pos++; return arr; }
				while (true)
				{
					arr.Add(ParseValue(s, ref pos));
					SkipSpace(s, ref pos);
					if (s[pos++] == ']') return arr;
					if (s[pos - 1] != ',') throw new System.FormatException("expected ,");
				}
			}
			if (c == '"') return ParseString(s, ref pos);
			if (Word(s, ref pos, "true")) return true;
			if (Word(s, ref pos, "false")) return false;
			if (Word(s, ref pos, "null")) return new JSONValue(JSONValueType.Null);
			int start = pos;
			while (pos < s.Length && "+-0123456789.eE".IndexOf(s[pos]) >= 0) pos++;
			return double.Parse(s.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		static bool Word(string s, ref int pos, string w)
		{
			if (string.CompareOrdinal(s, pos, w, 0, w.Length) != 0) return false;
			pos += w.Length;
			return true;
		}

		static string ParseString(string s, ref int pos)
		{
			if (s[pos] != '"') throw new System.FormatException("expected string");
			StringBuilder sb = new StringBuilder();
			pos++;
			while (s[pos] != '"')
			{
				char c = s[pos++];
				if (c != '\\') { sb.Append(c); continue; }
				c = s[pos++];
				switch (c)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u': sb.Append((char)System.Convert.ToInt32(s.Substring(pos, 4), 16)); pos += 4; break;
					default: sb.Append(c); break;
				}
			}
			pos++;
			return sb.ToString();
		}
	}
}
