// Stands in for the JSONObject helper: parses with System.Text.Json; an object's keys and values, an array's list, a value's plain text.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	public List<string> keys = new List<string>();
	public List<JSONObject> list = new List<JSONObject>();
	readonly string text;

	public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement) { }

	JSONObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				foreach (JsonProperty p in e.EnumerateObject())
				{
					keys.Add(p.Name);
					list.Add(new JSONObject(p.Value));
				}
				break;
			case JsonValueKind.Array:
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(new JSONObject(item));
				break;
		}
		switch (e.ValueKind)
		{
			case JsonValueKind.String: text = e.GetString(); break;
			case JsonValueKind.True: text = "True"; break;
			case JsonValueKind.False: text = "False"; break;
			default: text = e.GetRawText(); break;
		}
	}

	public int Count { get { return list.Count; } }

	public override string ToString() { return text; }
}
