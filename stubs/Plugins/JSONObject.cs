// Stand-in for the JSONObject parser (not its code): reads a JSON text through System.Text.Json into str, n, list and named fields.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

public class JSONObject
{
	/// <summary>A string's value, or a number's or true/false's text; null otherwise.</summary>
	public string str;
	/// <summary>A number's value, or a string's if it reads as one; 0 otherwise.</summary>
	public float n;
	/// <summary>An array's elements, or an object's field values in order; empty otherwise.</summary>
	public List<JSONObject> list = new List<JSONObject>();
	readonly Dictionary<string, JSONObject> fields = new Dictionary<string, JSONObject>();

	/// <summary>An unreadable text gives an object with no fields.</summary>
	public JSONObject(string text)
	{
		try
		{
			using (JsonDocument document = JsonDocument.Parse(text ?? string.Empty))
				Read(document.RootElement);
		}
		catch (JsonException)
		{
		}
	}

	JSONObject(JsonElement element)
	{
		Read(element);
	}

	public bool HasField(string name)
	{
		return name != null && fields.ContainsKey(name);
	}

	public JSONObject GetField(string name)
	{
		JSONObject field;
		return name != null && fields.TryGetValue(name, out field) ? field : null;
	}

	void Read(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				foreach (JsonProperty property in element.EnumerateObject())
				{
					JSONObject value = new JSONObject(property.Value);
					fields[property.Name] = value;
					list.Add(value);
				}
				break;
			case JsonValueKind.Array:
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(new JSONObject(item));
				break;
			case JsonValueKind.String:
				str = element.GetString();
				float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out n);
				break;
			case JsonValueKind.Number:
				str = element.GetRawText();
				double number;
				if (element.TryGetDouble(out number))
					n = (float)number;
				break;
			case JsonValueKind.True:
			case JsonValueKind.False:
				str = element.GetRawText();
				break;
		}
	}
}
