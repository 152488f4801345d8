// Plain stand-in for the Facebook SDK's MiniJSON: the parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Gives dictionaries, lists, strings, longs or doubles, bools and null; null for text that
		/// is not JSON.
		/// </summary>
		public static object Deserialize (string json)
		{
			if (json == null)
				return null;
			try {
				using (JsonDocument document = JsonDocument.Parse (json))
					return Value (document.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object Value (JsonElement element)
		{
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dictionary = new Dictionary<string, object> ();
				foreach (JsonProperty property in element.EnumerateObject ())
					dictionary[property.Name] = Value (property.Value);
				return dictionary;
			case JsonValueKind.Array:
				List<object> list = new List<object> ();
				foreach (JsonElement item in element.EnumerateArray ())
					list.Add (Value (item));
				return list;
			case JsonValueKind.String:
				return element.GetString ();
			case JsonValueKind.Number:
				long whole;
				if (element.TryGetInt64 (out whole))
					return whole;
				return element.GetDouble ();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
