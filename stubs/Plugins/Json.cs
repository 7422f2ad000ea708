// Stand-in for MiniJSON's Json (outside code, not available here): reads JSON text into
// Dictionary<string, object>, List<object>, string, long, double, bool and null, and writes
// such values back as JSON text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MiniJSON
{
	public static class Json
	{
		// Returns null when the text is null or not valid JSON.
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			var reader = new Reader(json);
			try
			{
				object value = reader.ReadValue();
				reader.SkipSpace();
				return reader.AtEnd ? value : null;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			var sb = new StringBuilder();
			Write(sb, obj);
			return sb.ToString();
		}

		static void Write(StringBuilder sb, object value)
		{
			if (value == null)
				sb.Append("null");
			else if (value is string s)
				WriteString(sb, s);
			else if (value is bool b)
				sb.Append(b ? "true" : "false");
			else if (value is IDictionary dict)
			{
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry e in dict)
				{
					if (!first) sb.Append(',');
					first = false;
					WriteString(sb, e.Key.ToString());
					sb.Append(':');
					Write(sb, e.Value);
				}
				sb.Append('}');
			}
			else if (value is IList list)
			{
				sb.Append('[');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0) sb.Append(',');
					Write(sb, list[i]);
				}
				sb.Append(']');
			}
			else if (value is char c)
				WriteString(sb, c.ToString());
			else if (value is float f)
				sb.Append(f.ToString("R", CultureInfo.InvariantCulture));
			else if (value is double || value is decimal)
				sb.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
			else if (value is int || value is long || value is short || value is sbyte
				|| value is uint || value is ulong || value is ushort || value is byte)
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			else
				WriteString(sb, value.ToString());
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < 32 || c > 126)
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		sealed class Reader
		{
			readonly string text;
			int pos;

			public Reader(string text) { this.text = text; }

			public bool AtEnd => pos >= text.Length;

			public void SkipSpace()
			{
				while (pos < text.Length && char.IsWhiteSpace(text[pos]))
					pos++;
			}

			char Next()
			{
				if (pos >= text.Length)
					throw new FormatException("unexpected end of JSON");
				return text[pos++];
			}

			public object ReadValue()
			{
				SkipSpace();
				if (AtEnd)
					throw new FormatException("no value");
				char c = text[pos];
				switch (c)
				{
					case '{': return ReadObject();
					case '[': return ReadArray();
					case '"': return ReadString();
					case 't': Expect("true"); return true;
					case 'f': Expect("false"); return false;
					case 'n': Expect("null"); return null;
				}
				if (c == '-' || char.IsDigit(c))
					return ReadNumber();
				throw new FormatException("unexpected character '" + c + "'");
			}

			void Expect(string word)
			{
				if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
					throw new FormatException("expected " + word);
				pos += word.Length;
			}

			Dictionary<string, object> ReadObject()
			{
				var result = new Dictionary<string, object>();
				pos++; // '{'
				SkipSpace();
				if (!AtEnd && text[pos] == '}') { pos++; return result; }
				while (true)
				{
					SkipSpace();
					if (AtEnd || text[pos] != '"')
						throw new FormatException("expected a key");
					string key = ReadString();
					SkipSpace();
					if (Next() != ':')
						throw new FormatException("expected ':'");
					result[key] = ReadValue();
					SkipSpace();
					char c = Next();
					if (c == '}') return result;
					if (c != ',') throw new FormatException("expected ',' or '}'");
				}
			}

			List<object> ReadArray()
			{
				var result = new List<object>();
				pos++; // '['
				SkipSpace();
				if (!AtEnd && text[pos] == ']') { pos++; return result; }
				while (true)
				{
					result.Add(ReadValue());
					SkipSpace();
					char c = Next();
					if (c == ']') return result;
					if (c != ',') throw new FormatException("expected ',' or ']'");
				}
			}

			string ReadString()
			{
				var sb = new StringBuilder();
				pos++; // opening quote
				while (true)
				{
					char c = Next();
					if (c == '"')
						return sb.ToString();
					if (c != '\\')
					{
						sb.Append(c);
						continue;
					}
					char e = Next();
					switch (e)
					{
						case '"': case '\\': case '/': sb.Append(e); break;
						case 'b': sb.Append('\b'); break;
						case 'f': sb.Append('\f'); break;
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						case 't': sb.Append('\t'); break;
						case 'u':
							if (pos + 4 > text.Length)
								throw new FormatException("short \\u escape");
							sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
							pos += 4;
							break;
						default: throw new FormatException("bad escape \\" + e);
					}
				}
			}

			// Whole numbers come back as long, others as double.
			object ReadNumber()
			{
				int start = pos;
				while (pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
					pos++;
				string number = text.Substring(start, pos - start);
				if (number.IndexOfAny(new[] { '.', 'e', 'E' }) < 0
					&& long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long whole))
					return whole;
				if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
					return d;
				throw new FormatException("bad number " + number);
			}
		}
	}
}
