// Stand-in for the game's server, http://game.example:8080/games3/api?func=… (GameManagerInterface), which cannot be
// had. loginByDevNo gives a device a session and an id; exchangeGood_NS pays out the codes the server was started
// with, each once. The game reaches it through the http_proxy setting:
//   dotnet run --project stubs/GameServer -- --urls http://127.0.0.1:5080 --code ABC=coins5b --code XYZ=biggift
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

ConcurrentDictionary<string, string> codes = new ConcurrentDictionary<string, string>();
ConcurrentDictionary<string, int> devices = new ConcurrentDictionary<string, int>();
List<string> rest = new List<string>();
for (int i = 0; i < args.Length; i++)
{
	if (args[i] == "--code" && i + 1 < args.Length)
	{
		string[] kv = args[++i].Split('=', 2);
		codes[kv[0]] = kv.Length > 1 ? kv[1] : "";
	}
	else rest.Add(args[i]);
}

WebApplication app = WebApplication.Create(rest.ToArray());
app.MapPost("/games3/api", async (HttpRequest request) =>
{
	JsonObject body = null;
	try { body = JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync()) as JsonObject; }
	catch (System.Text.Json.JsonException) { }
	if (body == null) return Answer(2, "bad request", new JsonObject());
	switch ((string)request.Query["func"])
	{
		case "loginByDevNo":
			string devn = (string)body["devn"];
			if (string.IsNullOrEmpty(devn)) return Answer(1, "no device number", new JsonObject());
			int id = devices.GetOrAdd(devn, _ => devices.Count + 1);
			return Answer(0, "ok", new JsonObject
			{
				["sesn"] = Guid.NewGuid().ToString("N"), ["id"] = id.ToString(),
				["name"] = (string)body["name"], ["himg"] = (string)body["himg"], ["data"] = true
			});
		case "exchangeGood_NS":
			string good;
			return codes.TryRemove((string)body["code"] ?? "", out good)
				? Answer(0, "ok", new JsonObject { ["good_id"] = good })
				: Answer(1, "invalid code", new JsonObject());
	}
	return Answer(3, "unknown func", new JsonObject());
});
app.Run();

static IResult Answer(int rc, string msg, JsonObject data)
{
	return Results.Text(new JsonObject { ["rc"] = rc, ["msg"] = msg, ["data"] = data }.ToJsonString(), "application/json");
}
