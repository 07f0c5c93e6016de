// Stand-in for the LitJson library (JsonMapper.ToObject and JsonData): parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace LitJson
{
	/// <summary>
	/// Objects and arrays give their raw JSON here, while LitJson gives the fixed texts JsonData
	/// object and JsonData array.
	/// </summary>
	public class JsonMapper
	{
		public static JsonData ToObject(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return new JsonData(doc.RootElement.Clone());
			}
		}
	}

	public class JsonData
	{
		private readonly JsonElement element;

		public JsonData(JsonElement element)
		{
			this.element = element;
		}

		public JsonData this[string key]
		{
			get
			{
				JsonElement value;
				if (element.ValueKind != JsonValueKind.Object || !element.TryGetProperty(key, out value))
				{
					throw new KeyNotFoundException("The given key '" + key + "' was not present in the JSON object.");
				}
				return new JsonData(value);
			}
		}

		public JsonData this[int index]
		{
			get { return new JsonData(element[index]); }
		}

		public int Count
		{
			get
			{
				if (element.ValueKind == JsonValueKind.Object)
				{
					return element.EnumerateObject().Count();
				}
				return element.GetArrayLength();
			}
		}

		public override string ToString()
		{
			return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
		}
	}
}
