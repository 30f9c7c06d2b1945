// Stand-in for Umeng's SimpleJSON node: JSONNode hands on to System.Text.Json (keys, positions, Value).
using System.Text.Json;

namespace Umeng
{
    public class JSONNode
    {
        readonly JsonElement element;

        JSONNode(JsonElement element)
        {
            this.element = element;
        }

        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON))
            {
                return new JSONNode(document.RootElement.Clone());
            }
        }

        public JSONNode this[string aKey]
        {
            // A missing key throws KeyNotFoundException here; SimpleJSON instead returns a
            // placeholder node.
            get { return new JSONNode(element.GetProperty(aKey)); }
        }

        public JSONNode this[int aIndex]
        {
            get { return new JSONNode(element[aIndex]); }
        }

        public string Value
        {
            get { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText(); }
        }
    }
}
