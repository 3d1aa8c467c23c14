/*
 * Stand-in for the SimpleJSON library: a read-only node over System.Text.Json, where a missing key
 * or index gives an empty node.
 */
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement);
	}

	public class JSONNode
	{
		readonly JsonElement? e;
		internal JSONNode(JsonElement? e) { this.e = e; }

		/// <summary>
		/// A missing key gives a node that does not equal null here, whereas SimpleJSON's
		/// placeholder node for a missing key compares equal to null.
		/// </summary>
		public JSONNode this[string key] =>
			new JSONNode(e?.ValueKind == JsonValueKind.Object && e.Value.TryGetProperty(key, out var v) ? v : null);
		public JSONNode this[int index] =>
			new JSONNode(e?.ValueKind == JsonValueKind.Array && index < e.Value.GetArrayLength() ? e.Value[index] : null);

		public int Count => e?.ValueKind == JsonValueKind.Array ? e.Value.GetArrayLength()
			: e?.ValueKind == JsonValueKind.Object ? e.Value.EnumerateObject().Count() : 0;

		public string Value => e == null || e.Value.ValueKind == JsonValueKind.Null ? ""
			: e.Value.ValueKind == JsonValueKind.String ? e.Value.GetString() : e.Value.GetRawText();

		public int AsInt => double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? (int)d : 0;
		public bool AsBool => bool.TryParse(Value, out var b) ? b : AsInt != 0;

		public static explicit operator string(JSONNode node) => node.Value;
	}
}
