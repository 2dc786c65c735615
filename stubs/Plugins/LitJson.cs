// Stand-in for LitJson: JsonMapper and JsonData, handed on to System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LitJson {
	public class JsonData {
		readonly JsonNode node;
		internal JsonData(JsonNode node) { this.node = node; }
		internal static JsonData Of(JsonNode node) { return node == null ? null : new JsonData(node); }
		// A missing key gives null; indexing a value that is not an object throws.
		public JsonData this[string prop_name] {
			get { return Of(node.AsObject()[prop_name]); }
			set { node.AsObject()[prop_name] = value == null ? null : value.node.DeepClone(); }
		}
		// A string gives itself; anything else its JSON text.
		public override string ToString() {
			string s;
			return node is JsonValue v && v.TryGetValue(out s) ? s : node.ToJsonString();
		}
	}

	public static class JsonMapper {
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj); }
		public static JsonData ToObject(string json) { return JsonData.Of(JsonNode.Parse(json)); }
	}
}
