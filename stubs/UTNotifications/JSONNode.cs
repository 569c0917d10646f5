// Stand-in for the UTNotifications plugin's JSON node, for running the scripts outside the engine:
// Parse keeps the parsed tree; the game's files call nothing else on it.
using System.Text.Json.Nodes;

namespace UTNotifications
{
	public class JSONNode
	{
		readonly JsonNode node;
		JSONNode(JsonNode node) => this.node = node;
		public static JSONNode Parse(string aJSON) => new JSONNode(JsonNode.Parse(aJSON));
	}
}
