// Stand-in for the game's server, for running the game on this machine: the web paths that the game requests
// (HTTP) and the SGS logic messages (TCP, the wire protocol of stubs/SGS), both on 127.0.0.1 only.
// Usage: GameServer [--http-port N] [--sgs-port N] [--stdin]
//   ports default to 8085 / 8086; with --stdin it stops when its standard input closes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
	static class Program
	{
		static readonly CancellationTokenSource stop = new CancellationTokenSource(), closing = new CancellationTokenSource();
		static readonly Dictionary<int, StreamWriter> online = new Dictionary<int, StreamWriter>();
		static readonly Dictionary<int, StreamWriter> tables = new Dictionary<int, StreamWriter>();
		static int httpPort, sgsPort;

		static int Main(string[] args)
		{
			httpPort = Option(args, "--http-port", 8085);
			sgsPort = Option(args, "--sgs-port", 8086);
			if (args.Contains("--stdin"))
				new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Cancel(); }) { IsBackground = true }.Start();

			var http = new HttpListener();
			http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
			var sgs = new TcpListener(IPAddress.Loopback, sgsPort);
			try
			{
				http.Start();
				sgs.Start();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: cannot listen: " + e.Message);
				return 1;
			}
			Console.WriteLine("GameServer: http://127.0.0.1:{0}/  sgs 127.0.0.1:{1}", httpPort, sgsPort);
			// Sent off the caller's thread, which holds the players' lock.
			Game.Push = (to, name, payload) => Task.Run(() =>
			{
				StreamWriter w;
				lock (online)
					online.TryGetValue(to.Id, out w);
				if (w != null)
					Send(w, new JsonObject { ["t"] = "logic", ["name"] = name, ["params"] = payload.ToJsonString() });
			});
			Table.Push = (to, name, payload) => Task.Run(() =>
			{
				StreamWriter w;
				lock (tables)
					tables.TryGetValue(to.Id, out w);
				if (w != null)
					Send(w, new JsonObject { ["t"] = "logic", ["name"] = name, ["params"] = payload.ToJsonString() });
			});
			var serving = Task.WhenAll(ServeHttp(http), ServeSgs(sgs));
			stop.Token.WaitHandle.WaitOne();
			http.Stop();
			sgs.Stop();
			lock (online)
				foreach (var w in online.Values)
					Send(w, new JsonObject { ["t"] = "error", ["reason"] = "Server shutting down" });
			closing.Cancel();
			try { serving.Wait(2000); }
			catch (AggregateException) { }
			Console.WriteLine("GameServer: stopped");
			return 0;
		}

		static int Option(string[] args, string name, int fallback)
		{
			int i = Array.IndexOf(args, name);
			return i >= 0 && i + 1 < args.Length && int.TryParse(args[i + 1], out int n) ? n : fallback;
		}

		static async Task ServeHttp(HttpListener http)
		{
			while (!stop.IsCancellationRequested)
			{
				HttpListenerContext context;
				try { context = await http.GetContextAsync(); }
				catch { break; }
				try { Answer(context); }
				catch (Exception e) { Console.Error.WriteLine("GameServer: http: " + e.Message); }
			}
		}

		/// <summary>Routes by path alone, whatever host the game named.</summary>
		static void Answer(HttpListenerContext context)
		{
			var request = context.Request;
			string path = request.Url.AbsolutePath, r = request.QueryString["r"];
			var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
			Console.WriteLine("http {0} {1}", request.HttpMethod, request.Url.PathAndQuery);
			JsonObject body;
			if (path == "/mobile/android-guest/" && r == null)
			{
				Player p;
				lock (Game.Players)
					p = Game.Login(form["guest_id"]);
				body = new JsonObject
				{
					["host"] = "127.0.0.1", ["port"] = sgsPort.ToString(), ["user_id"] = p.Id, ["sid"] = p.Sid, ["group_id"] = "1",
					["affiliate_id"] = 1, ["use_count"] = p.UseCount, ["country"] = p.Country,
				};
			}
			else if (path == "/mobile/android-guest/" && r == "datafeed/mobileVersion")
				body = new JsonObject { ["status"] = "OK", ["version"] = "1.0" };
			else if (path == "/mobile/android-guest/" && r == "user/linkGuest")
				lock (Game.Players)
					body = new JsonObject { ["converted"] = Game.Players.Any(p => p.GuestId == form["guest_id"]) };
			else if (path == "/mobile/google/actionpool/" || path == "/mobile/ios/actionpool/")
				body = new JsonObject { ["status"] = "FAIL" };
			else if (path == "/actionpool-assets/versions.json" || path == "/")
				body = new JsonObject();
			else if (path.StartsWith("/crm/") && path.EndsWith(".json"))
				body = new JsonObject { ["hdpi_normal"] = "http://cdn.example" + path.Replace(".json", ".png") };
			else if (path.StartsWith("/crm/") && path.EndsWith(".png"))
			{
				// An offer's banner image: the game reads only its type.
				context.Response.ContentType = "image/png";
				context.Response.Close();
				return;
			}
			else
			{
				context.Response.StatusCode = 404;
				body = new JsonObject { ["error"] = "Not found" };
			}
			var bytes = Encoding.UTF8.GetBytes(body.ToJsonString());
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		static async Task ServeSgs(TcpListener sgs)
		{
			var clients = new List<Task>();
			while (!stop.IsCancellationRequested)
			{
				try { clients.Add(ServeClient(await sgs.AcceptTcpClientAsync())); }
				catch { break; }
			}
			await Task.WhenAll(clients);
		}

		static async Task ServeClient(TcpClient client)
		{
			Player p = null;
			StreamWriter writer = null;
			try
			{
				using (client)
				{
					var stream = client.GetStream();
					var reader = new StreamReader(stream, Encoding.UTF8);
					writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n" };
					using (closing.Token.Register(client.Close))
					{
						var login = JsonNode.Parse(await reader.ReadLineAsync() ?? "{}") as JsonObject;
						Table table = null;
						lock (Game.Players)
						{
							p = Game.Players.FirstOrDefault(x => x.Id == (int?)login?["uid"] && x.Sid == (string)login?["sid"]);
							if (p != null && login["loc"] != null && Table.All.TryGetValue((string)login["loc"], out var t) && t.Side(p) >= 0)
								table = t;
						}
						Cup cup;
						lock (Game.Players)
							cup = p == null ? null : Cup.Find((string)login?["loc"], p);
						string refusal = (string)login?["t"] != "login" || p == null ? "Invalid session" : login.ContainsKey("loc") && table == null && cup == null ? "Unknown location" : null;
						if (refusal != null)
						{
							Send(writer, new JsonObject { ["t"] = "error", ["reason"] = refusal });
							return;
						}
						if (table != null)
						{
							await ServeTable(p, table, reader, writer);
							return;
						}
						if (cup != null)
						{
							await cup.Serve(p, reader, writer);
							return;
						}
						lock (online)
						{
							StreamWriter previous;
							if (online.TryGetValue(p.Id, out previous))
								Send(previous, new JsonObject { ["t"] = "error", ["reason"] = "Logged in elsewhere" });
							online[p.Id] = writer;
						}
						Send(writer, new JsonObject { ["t"] = "login_ok" });
						Console.WriteLine("sgs {0} logged in", p.Id);
						string line;
						while ((line = await reader.ReadLineAsync()) != null)
							Receive(p, writer, JsonNode.Parse(line) as JsonObject);
					}
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException || e is ObjectDisposedException || e is SocketException))
					Console.Error.WriteLine("GameServer: sgs: " + e.Message);
			}
			finally
			{
				if (p != null)
					lock (online)
						if (online.TryGetValue(p.Id, out var w) && w == writer)
						{
							online.Remove(p.Id);
							lock (Game.Players)
								p.SearchingTable = -1;
						}
			}
		}

		/// <summary>A player's connection to their table's location: its logic messages go to the table, and what the table
		/// answers to the seats' table connections.</summary>
		static async Task ServeTable(Player p, Table table, StreamReader reader, StreamWriter writer)
		{
			lock (tables)
				tables[p.Id] = writer;
			Send(writer, new JsonObject { ["t"] = "login_ok" });
			Console.WriteLine("sgs {0} at table {1}", p.Id, table.Location);
			var message = new JsonObject { ["t"] = "logic", ["name"] = "join", ["params"] = "{}" };
			try
			{
				do
				{
					if ((string)message?["t"] == "ping")
						Send(writer, new JsonObject { ["t"] = "pong" });
					if ((string)message?["t"] != "logic")
						continue;
					string name = (string)message["name"], text = (string)message["params"];
					Console.WriteLine("table {0} <- {1} {2}", p.Id, name, text?.Length > 300 ? text.Substring(0, 300) + "…" : text);
					List<(Player, string, JsonNode)> sent;
					lock (Game.Players)
						sent = table.Handle(p, name, string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text) as JsonObject ?? new JsonObject());
					foreach (var (to, replyName, payload) in sent)
					{
						StreamWriter w;
						lock (tables)
							tables.TryGetValue(to.Id, out w);
						if (w != null)
							Send(w, new JsonObject { ["t"] = "logic", ["name"] = replyName, ["params"] = payload.ToJsonString() });
					}
				}
				while ((message = JsonNode.Parse(await reader.ReadLineAsync() ?? "null") as JsonObject) != null);
			}
			finally
			{
				bool left;
				lock (tables)
					if (left = tables.TryGetValue(p.Id, out var w) && w == writer)
						tables.Remove(p.Id);
				if (left)
					lock (Game.Players)
						table.Leave(p);
			}
		}

		static void Receive(Player p, StreamWriter writer, JsonObject message)
		{
			if ((string)message?["t"] == "ping")
			{
				Send(writer, new JsonObject { ["t"] = "pong" });
				return;
			}
			if ((string)message?["t"] != "logic")
				return;
			string name = (string)message["name"], text = (string)message["params"];
			Console.WriteLine("sgs {0} <- {1} {2}", p.Id, name, text);
			List<(string, JsonNode)> replies;
			lock (Game.Players)
			{
				try { replies = Game.Handle(p, name, string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text) as JsonObject ?? new JsonObject()); }
				catch (Exception e)
				{
					replies = new List<(string, JsonNode)> { (name, new JsonObject { ["error"] = "Bad parameters: " + e.Message }) };
				}
			}
			foreach (var (replyName, payload) in replies)
			{
				string json = payload.ToJsonString();
				Console.WriteLine("sgs {0} -> {1} {2}", p.Id, replyName, json.Length > 300 ? json.Substring(0, 300) + "…" : json);
				Send(writer, new JsonObject { ["t"] = "logic", ["name"] = replyName, ["params"] = json });
			}
		}

		public static void Send(StreamWriter writer, JsonObject message)
		{
			lock (writer)
			{
				try
				{
					writer.WriteLine(message.ToJsonString());
					writer.Flush();
				}
				catch (Exception e) when (e is IOException || e is ObjectDisposedException)
				{
				}
			}
		}
	}
}
