// Stand-in for the SimpleJSON library, which no registry here serves: the parsing is System.Text.Json's.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            try
            {
                return new JSONNode(JsonDocument.Parse(text).RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    /// <summary>A value of the document; a missing entry is a node that equals null.</summary>
    public class JSONNode
    {
        readonly JsonElement element;
        readonly bool missing;

        internal JSONNode(JsonElement element, bool missing = false)
        {
            this.element = element;
            this.missing = missing;
        }

        static readonly JSONNode Missing = new JSONNode(default, true);

        /// <summary>
        /// Nodes here are read-only: the indexers have no setter, where SimpleJSON's nodes can be
        /// written and built up.
        /// </summary>
        public JSONNode this[string key] => !missing && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out var v) ? new JSONNode(v) : Missing;

        public JSONNode this[int index] => !missing && element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength() ? new JSONNode(element[index]) : Missing;

        public int Count => missing ? 0 : element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;

        public string Value => missing ? null : element.ValueKind == JsonValueKind.String ? element.GetString() : element.ValueKind == JsonValueKind.Null ? null : element.GetRawText();

        public int AsInt => int.TryParse(Value, out int i) ? i : (int)(double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d) ? d : 0);

        public static implicit operator string(JSONNode node) => node?.Value;

        public override string ToString() => missing ? "" : element.GetRawText();

        public static bool operator ==(JSONNode a, object b) => b == null ? a is null || a.missing : ReferenceEquals(a, b);
        public static bool operator !=(JSONNode a, object b) => !(a == b);
        public override bool Equals(object obj) => this == obj;
        public override int GetHashCode() => element.GetHashCode();
    }
}
