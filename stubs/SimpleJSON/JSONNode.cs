// Stand-in for SimpleJSON's JSONNode: parsing hands on to System.Text.Json, which throws on malformed text.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;

        JSONNode(JsonNode node)
        {
            this.node = node;
        }

        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }

        /// <summary>
        /// Compact JSON text; the JSON literal null parses to no node and prints as "null".
        /// </summary>
        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString();
        }
    }
}
