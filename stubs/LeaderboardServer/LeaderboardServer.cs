// Stand-in of the game's leaderboard web server (the one VelrinorBoard posts to), in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public class LeaderboardServer
{
	class Profile
	{
		public string Name;
		public List<string> Emails = new List<string>();
	}

	class Entry
	{
		public string Device;
		public int Score;
		public DateTime Time;
	}

	// endpoint (end of the path) -> the request type posted there
	static readonly Dictionary<string, string> Endpoints = new Dictionary<string, string>
	{
		{ "/api/parse", "check device Id" },
		{ "/sendscoreapi/parse", "update and send score" },
		{ "/fetchScoreAndRankApi/parse", "fetch Scores And Ranks" },
		{ "/fetchscoreapi/parse", "fetch scores" },
		{ "/updateuserapi/parse", "update userProfile" },
	};

	static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, Profile> profiles = new Dictionary<string, Profile>();
	readonly Dictionary<string, Dictionary<string, Entry>> boards = new Dictionary<string, Dictionary<string, Entry>>();
	readonly object gate = new object();
	Thread loop;

	public string Url { get; }

	public LeaderboardServer(int port)
	{
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
	}

	public void Start()
	{
		listener.Start();
		loop = new Thread(Serve) { IsBackground = true };
		loop.Start();
	}

	public void Stop()
	{
		listener.Close();
		loop?.Join(2000);
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
				string path = ctx.Request.Url.AbsolutePath;
				string endpoint = Endpoints.Keys.FirstOrDefault(k => path.EndsWith(k, StringComparison.Ordinal));
				JsonObject answer;
				if (ctx.Request.HttpMethod != "POST" || endpoint == null)
				{
					Console.WriteLine("unknown endpoint: " + ctx.Request.HttpMethod + " " + path);
					ctx.Response.StatusCode = 404;
					answer = Answer("1004", "unknown endpoint", null);
				}
				else
				{
					lock (gate)
						answer = Handle(Endpoints[endpoint], body);
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString(JsonOut));
				ctx.Response.ContentType = "application/json; charset=utf-8";
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
			catch (Exception)
			{
				ctx.Response.Abort();
			}
		}
	}

	JsonObject Handle(string expectedType, string body)
	{
		string requestId = null, type = null, device = null;
		try
		{
			string form = body.Split('&').Select(p => p.Split('=', 2)).Where(kv => kv.Length == 2 && WebUtility.UrlDecode(kv[0]) == "request").Select(kv => WebUtility.UrlDecode(kv[1])).FirstOrDefault();
			JsonNode data = form == null ? null : JsonNode.Parse(form)?["data"];
			requestId = Text(data?["request_id"]);
			type = Text(data?["request"]?["type"]);
			device = Text(data?["deviceId"]) ?? Text(data?["device_info"]?["deviceId"]);
			device = device == null ? null : WebUtility.UrlDecode(device);
			JsonNode args = data?["request"]?["data"];
			if (requestId == null || device == null || type != expectedType)
				return Fail(type, device, requestId);
			Profile profile = GetProfile(device);
			JsonObject answer = Answer("0000", "success", requestId);
			if (type == "check device Id")
			{
				answer["userprofile"] = ProfileJson(profile);
			}
			else if (type == "update userProfile")
			{
				string name = Text(args?["userName"]);
				if (name == null)
					return Fail(type, device, requestId);
				if (args["email"] is JsonArray emails)
					profile.Emails = emails.Select(Text).Where(e => e != null).ToList();
				profile.Name = name;
				answer["userprofile"] = ProfileJson(profile);
			}
			else if (type == "fetch scores")
			{
				if (!int.TryParse(Text(args?["startingrank"]), out int first) || !int.TryParse(Text(args?["endingrank"]), out int last))
					return Fail(type, device, requestId);
				answer["rankedPlayers"] = Players(Recent(Ranked(requestId)), first, last);
			}
			else
			{
				Dictionary<string, Entry> board = Board(requestId);
				bool send = type == "update and send score";
				if (send)
				{
					if (!int.TryParse(Text(args?["score"]), out int score))
						return Fail(type, device, requestId);
					if (!board.TryGetValue(device, out Entry entry) || score > entry.Score)
						board[device] = new Entry { Device = device, Score = score, Time = DateTime.UtcNow };
				}
				List<Entry> all = Ranked(requestId), recent = Recent(all);
				answer[send ? "scores" : "rankedPlayers"] = new JsonObject
				{
					["globalrank"] = RankOf(all, device),
					["24hrsrank"] = RankOf(recent, device),
					[send ? "5top24hrsPlayers" : "topRankedPlayers"] = Players(recent, 1, 5),
				};
			}
			Console.WriteLine(type + " <- " + device + " (" + requestId + ")");
			return answer;
		}
		catch (Exception)
		{
			return Fail(type, device, requestId);
		}
	}

	static JsonObject Fail(string type, string device, string requestId)
	{
		Console.WriteLine("bad request: " + (type ?? "?") + " <- " + (device ?? "?"));
		return Answer("1001", "bad request", requestId);
	}

	static JsonObject Answer(string code, string result, string requestId)
	{
		return new JsonObject { ["data"] = new JsonObject { ["code"] = code, ["result"] = result, ["requestid"] = requestId ?? "" } };
	}

	static string Text(JsonNode node)
	{
		return node is JsonValue ? node.ToString() : null;
	}

	Profile GetProfile(string device)
	{
		if (!profiles.TryGetValue(device, out Profile profile))
			profiles[device] = profile = new Profile { Name = "Player" + (profiles.Count + 1) };
		return profile;
	}

	static JsonObject ProfileJson(Profile profile)
	{
		return new JsonObject { ["userName"] = profile.Name, ["email"] = new JsonArray(profile.Emails.Select(e => (JsonNode)e).ToArray()) };
	}

	Dictionary<string, Entry> Board(string requestId)
	{
		if (!boards.TryGetValue(requestId, out Dictionary<string, Entry> board))
			boards[requestId] = board = new Dictionary<string, Entry>();
		return board;
	}

	List<Entry> Ranked(string requestId)
	{
		return Board(requestId).Values.OrderByDescending(e => e.Score).ThenBy(e => e.Time).ThenBy(e => e.Device, StringComparer.Ordinal).ToList();
	}

	static List<Entry> Recent(List<Entry> ranked)
	{
		DateTime since = DateTime.UtcNow.AddHours(-24);
		return ranked.Where(e => e.Time >= since).ToList();
	}

	// "rank/players"; a player not in the list comes right after it
	static string RankOf(List<Entry> ranked, string device)
	{
		int index = ranked.FindIndex(e => e.Device == device);
		return (index < 0 ? ranked.Count + 1 : index + 1) + "/" + ranked.Count;
	}

	JsonArray Players(List<Entry> ranked, int first, int last)
	{
		JsonArray list = new JsonArray();
		for (int i = Math.Max(first, 1); i <= Math.Min(last, ranked.Count); i++)
			list.Add(new JsonObject { ["rank"] = i, ["userName"] = GetProfile(ranked[i - 1].Device).Name, ["score"] = ranked[i - 1].Score.ToString() });
		return list;
	}
}
