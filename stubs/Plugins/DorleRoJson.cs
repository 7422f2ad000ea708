// Stand-in for the copy of MiniJSON's Json that the DorleRo module SDK carries in its own
// namespace (outside code, not available here): DorleRoControler calls `Json` with only
// `using DorleRo;`. It hands the work to MiniJSON.Json.
namespace DorleRo
{
	public static class Json
	{
		public static object Deserialize(string json) => MiniJSON.Json.Deserialize(json);

		public static string Serialize(object obj) => MiniJSON.Json.Serialize(obj);
	}
}
