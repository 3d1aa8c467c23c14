/*
 * Stand-in for the game's web server: players and their best scores, the global leaderboard, team
 * totals, and the settings and bad-word lists from data files, with blank icons. State lives in
 * memory. Bodies are read as JSON whatever their content type.
 */
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer;

public static class Server
{
	class Player { public string DId, Key, Uid, Name; public Dictionary<int, (int Score, int Balls)> Best = new(); }

	public static void Main(string[] args)
	{
		var urls = args.SkipWhile(a => a != "--urls").Skip(1).FirstOrDefault() ?? "http://127.0.0.1:5080";
		Create(urls).Run();
	}

	/// <summary>Builds the server on the given loopback address, with fresh state.</summary>
	public static WebApplication Create(string urls)
	{
		var builder = WebApplication.CreateSlimBuilder();
		builder.WebHost.UseUrls(urls);
		builder.Logging.ClearProviders();
		var app = builder.Build();
		string data = Path.Combine(AppContext.BaseDirectory, "data");
		var players = new List<Player>();
		var teams = new[] { "IND", "AUS", "SA", "NZ", "PAK", "SL", "WI", "ENG" }.ToDictionary(t => t, t => 0);
		var gate = new object();

		app.MapGet("/settings", (HttpRequest req) => Results.Text(
			File.ReadAllText(Path.Combine(data, "settings.json")).Replace("{server}", req.Scheme + "://" + req.Host), "application/json"));
		app.MapGet("/badwords", () => Results.Text(File.ReadAllText(Path.Combine(data, "badwords.json")), "application/json"));
		app.MapGet("/icons/{name}", (string name) => Results.File(Path.Combine(data, "icons", "blank.png"), "image/png"));

		app.MapPost("/register", async (HttpRequest req) =>
		{
			var body = await Body(req);
			lock (gate)
			{
				var player = players.FirstOrDefault(p => p.DId == Text(body, "dId")) ?? players.FirstOrDefault(p => Text(body, "uid") != "" && p.Uid == Text(body, "uid"));
				if (player == null && Text(body, "uid") == "") return Results.Json(new { result = false });
				if (player == null)
					players.Add(player = new Player { DId = Guid.NewGuid().ToString("N"), Key = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(), Uid = Text(body, "uid") });
				player.Name = Text(body, "pName");
				return Results.Json(new { result = true, data = new { key = player.Key, dId = player.DId, name = player.Name } });
			}
		});

		app.MapPost("/update_score", async (HttpRequest req) =>
		{
			var body = await Body(req);
			lock (gate)
			{
				var player = players.FirstOrDefault(p => p.DId == Text(body, "dId"));
				string score = Text(body, "score");
				if (player == null || !int.TryParse(score, out int points) || Text(body, "hash") != Hash(score + player.Key))
					return Results.Json(new { result = false });
				int level = int.Parse(Text(body, "level"));
				if (!player.Best.TryGetValue(level, out var best) || points > best.Score)
					player.Best[level] = (points, int.TryParse(Text(body, "ball"), out int balls) ? balls : 0);
				return Results.Json(new { result = true });
			}
		});

		app.MapPost("/get_leaderboard", async (HttpRequest req) =>
		{
			var body = await Body(req);
			lock (gate)
			{
				int level = int.Parse(Text(body, "level"));
				var ranked = players.Where(p => p.Best.ContainsKey(level)).OrderByDescending(p => p.Best[level].Score).ThenBy(p => p.Best[level].Balls).ToList();
				var me = players.FirstOrDefault(p => p.DId == Text(body, "dId"));
				return Results.Json(new
				{
					result = true,
					data = new
					{
						leaderboard = ranked.Take(50).Select(p => new { name = p.Name, highscore = p.Best[level].Score, balls = p.Best[level].Balls }),
						// A player with no score at that level has no row.
						position = ranked.Where(p => p == me).Select(p => new { rank = ranked.IndexOf(p) + 1, name = p.Name, highscore = p.Best[level].Score, balls = p.Best[level].Balls })
					}
				});
			}
		});

		app.MapPost("/team_score", async (HttpRequest req) =>
		{
			var body = await Body(req);
			lock (gate)
			{
				string team = Text(body, "team");
				if (teams.ContainsKey(team) && int.TryParse(Text(body, "score"), out int score)) teams[team] += score;
				return Results.Json(teams.OrderByDescending(t => t.Value).Select(t => new { Team = t.Key, Score = t.Value }), new JsonSerializerOptions());
			}
		});
		return app;
	}

	static async Task<JsonObject> Body(HttpRequest req)
	{
		try { return JsonNode.Parse(await new StreamReader(req.Body).ReadToEndAsync()) as JsonObject ?? new JsonObject(); }
		catch (JsonException) { return new JsonObject(); }
	}

	/// <summary>A field's text, whether it came as a string or a number; empty when missing.</summary>
	static string Text(JsonObject body, string name) =>
		body[name] is JsonValue v ? (v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString()) : "";

	public static string Hash(string text) => Convert.ToHexString(SHA1.HashData(Encoding.ASCII.GetBytes(text))).ToLowerInvariant();
}
