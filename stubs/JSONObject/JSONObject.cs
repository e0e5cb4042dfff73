// Stand-in for JSONObject (Matt Schoen, Defective Studios): a JSON tree read with System.Text.Json; ToString() gives a string's value unquoted, a number's text, JSON text otherwise.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL, BAKED }
	public Type type = Type.NULL;
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();
	string str;
	double num;
	bool b;

	public JSONObject()
	{
	}

	public JSONObject(string text)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(text ?? ""))
				Load(doc.RootElement);
		}
		catch (JsonException)
		{
		}
	}

	JSONObject(JsonElement e)
	{
		Load(e);
	}

	void Load(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			type = Type.OBJECT;
			foreach (JsonProperty p in e.EnumerateObject())
			{
				keys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			foreach (JsonElement c in e.EnumerateArray())
				list.Add(new JSONObject(c));
			break;
		case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
		case JsonValueKind.Number: type = Type.NUMBER; num = e.GetDouble(); break;
		case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
		}
	}

	public float n { get { return (float)num; } }

	public JSONObject this[int index] { get { return list[index]; } }

	public JSONObject GetField(string name)
	{
		int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
		return i < 0 ? null : list[i];
	}

	public bool HasField(string name)
	{
		return GetField(name) != null;
	}

	public void AddField(string name, JSONObject obj)
	{
		type = Type.OBJECT;
		keys.Add(name);
		list.Add(obj);
	}

	public void AddField(string name, int val)
	{
		AddField(name, new JSONObject { type = Type.NUMBER, num = val });
	}

	public override string ToString()
	{
		// The library's ToString wraps a string value in quotes like any other JSON text. This one
		// returns the bare value.
		if (type == Type.STRING)
			return str;
		StringBuilder sb = new StringBuilder();
		Write(sb);
		return sb.ToString();
	}

	static string Quote(string s)
	{
		return "\"" + JsonEncodedText.Encode(s, JavaScriptEncoder.UnsafeRelaxedJsonEscaping) + "\"";
	}

	void Write(StringBuilder sb)
	{
		switch (type)
		{
		case Type.STRING: sb.Append(Quote(str)); break;
		case Type.NUMBER: sb.Append(num == Math.Floor(num) && Math.Abs(num) < 1e15 ? ((long)num).ToString(CultureInfo.InvariantCulture) : num.ToString("R", CultureInfo.InvariantCulture)); break;
		case Type.BOOL: sb.Append(b ? "true" : "false"); break;
		case Type.NULL: sb.Append("null"); break;
		default:
			bool obj = type == Type.OBJECT;
			sb.Append(obj ? '{' : '[');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				if (obj)
					sb.Append(Quote(keys[i])).Append(':');
				list[i].Write(sb);
			}
			sb.Append(obj ? '}' : ']');
			break;
		}
	}
}
