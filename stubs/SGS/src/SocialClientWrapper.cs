// Stand-in for the SGS client library's connection, for running the game outside its vendor's client.
// Wire protocol, one JSON object per line (UTF-8):
//   client: {"t":"login","uid":7,"sid":"..","gid":1,"gs":7}  ("loc":"<location>" in place of "gs")
//           {"t":"logic","name":"..","params":"<text>"}  {"t":"ping"}
//   server: {"t":"login_ok"}  {"t":"logic","name":"..","params":"<text>"}  {"t":"pong"}
//           {"t":"error","reason":".."}, after which it closes the connection.
// Connection events and logic messages wait in a queue until ProcessMessageQueue hands them over.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using Gamedesire.SGS.Applogic;
using Gamedesire.SGS.Applogic.MessageArgs.LogMessageArgs;
using Gamedesire.SGS.Events;
using Gamedesire.SGS.Services;

namespace Gamedesire.SGS
{
	public class SocialClientWrapper
	{
		const int PingAfterMs = 5000, InactiveAfterMs = 15000, RetryMs = 1000, ConnectTimeoutMs = 5000;

		readonly ILoggerChannel logger;
		readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
		readonly InactivityDetector inactivity = new InactivityDetector();
		readonly object sync = new object();
		Session current;
		volatile ConnectionStatuses status;

		public event EventHandler<ConnectionStatusArgs> OnConnect, OnDisconnect, OnReconnectionBegin, OnReconnectionSuccess, OnReconnectionTimeout;
		public event EventHandler<LogicMsgArgs> OnLogicMessageRecived;

		public SocialClientWrapper(ILoggerChannel logger)
		{
			this.logger = logger;
		}

		public ConnectionStatuses ConnectionStatus { get { return status; } }

		public SimpleConnectionStatuses SimpleConnectionStatus { get { return Simple(status); } }

		public void Init(string host, string ports, int userId, int gamestateId, string sid, int gid, bool reconnect, int reconnectionTimeout)
		{
			Start(new Session(host, ports, Login(userId, sid, gid, "gs", gamestateId), reconnect, reconnectionTimeout));
		}

		public void Init(string host, string ports, int userId, string location, string sid, int gid, bool reconnect, int reconnectionTimeout)
		{
			Start(new Session(host, ports, Login(userId, sid, gid, "loc", location), reconnect, reconnectionTimeout));
		}

		public void SendLogicMessage(string name, string parameters)
		{
			var s = current;
			if (s == null || status != ConnectionStatuses.AUTHENTICATED)
			{
				Log.Write(logger, "not connected, dropped " + name);
				return;
			}
			s.Send(Line(new Dictionary<string, object> { ["t"] = "logic", ["name"] = name, ["params"] = parameters ?? "" }));
		}

		public void ProcessMessageQueue()
		{
			Action next;
			while (queue.TryDequeue(out next))
				next();
		}

		public int GetRemainingMessagesCount()
		{
			return queue.Count;
		}

		public void SuspendInactivityDetector() { inactivity.Suspend(); }

		public void ResumeInactivityDetector() { inactivity.Resume(); }

		/// <summary>Closes the connection; a disconnect the client asked for raises no event.</summary>
		public void Disconnect()
		{
			var s = current;
			if (s == null)
				return;
			Set(s, ConnectionStatuses.DISCONNECTED, a => { }, "Disconnected by client", true);
			s.Close();
		}

		void Start(Session s)
		{
			var old = current;
			if (old != null)
			{
				old.Done = true;
				old.Close();
			}
			lock (sync)
			{
				current = s;
				status = ConnectionStatuses.CONNECTING;
			}
			s.Timer = new Timer(_ => Tick(s), null, 1000, 1000);
			new Thread(() => Run(s)) { IsBackground = true, Name = "SGS client" }.Start();
		}

		void Run(Session s)
		{
			bool wasReady = false;
			long deadline = 0;
			while (!s.Done)
			{
				try
				{
					s.Open(ConnectTimeoutMs);
					s.Send(s.LoginLine);
					using (var reply = JsonDocument.Parse(s.Reader.ReadLine() ?? "{}"))
					{
						if (Str(reply, "t") != "login_ok")
						{
							Set(s, ConnectionStatuses.DISCONNECTED, a => OnDisconnect?.Invoke(this, a), Str(reply, "reason") ?? "Connection dropped", true);
							break;
						}
					}
					inactivity.Touch();
					Set(s, ConnectionStatuses.AUTHENTICATED, wasReady ? (Action<ConnectionStatusArgs>)(a => OnReconnectionSuccess?.Invoke(this, a)) : a => OnConnect?.Invoke(this, a), null);
					wasReady = true;
					deadline = 0;
					if (Receive(s))
						break;
				}
				catch (Exception e) when (!s.Done)
				{
					Log.Write(logger, "connection lost: " + e.Message);
				}
				catch
				{
					break;
				}
				s.Close();
				if (s.Done)
					break;
				if (!wasReady || !s.Reconnect)
					Set(s, ConnectionStatuses.DISCONNECTED, a => OnDisconnect?.Invoke(this, a), "Connection dropped", true);
				else if (deadline == 0)
				{
					deadline = Environment.TickCount64 + s.ReconnectionTimeout;
					Set(s, ConnectionStatuses.RECONNECTING, a => OnReconnectionBegin?.Invoke(this, a), "Connection dropped");
				}
				else if (Environment.TickCount64 > deadline)
					Set(s, ConnectionStatuses.DISCONNECTED, a => OnReconnectionTimeout?.Invoke(this, a), "ReconnectionTimeout", true);
				if (!s.Done)
					Thread.Sleep(RetryMs);
			}
			s.Close();
		}

		/// <summary>Reads until the connection ends; true when the server closed it with an error.</summary>
		bool Receive(Session s)
		{
			string line;
			while ((line = s.Reader.ReadLine()) != null)
			{
				inactivity.Touch();
				using (var msg = JsonDocument.Parse(line))
				{
					switch (Str(msg, "t"))
					{
						case "logic":
							var args = new LogicMsgArgs(Str(msg, "name"), Str(msg, "params"));
							lock (sync)
								if (!s.Done)
									queue.Enqueue(() => OnLogicMessageRecived?.Invoke(this, args));
							break;
						case "error":
							Set(s, ConnectionStatuses.DISCONNECTED, a => OnDisconnect?.Invoke(this, a), Str(msg, "reason"), true);
							return true;
					}
				}
			}
			return false;
		}

		void Tick(Session s)
		{
			if (s.Done || status != ConnectionStatuses.AUTHENTICATED)
				return;
			if (inactivity.IsInactive(InactiveAfterMs))
			{
				Log.Write(logger, "server inactive, dropping the connection");
				s.Close();
			}
			else if (Environment.TickCount64 - s.LastSend > PingAfterMs)
				s.Send("{\"t\":\"ping\"}");
		}

		void Set(Session s, ConnectionStatuses newStatus, Action<ConnectionStatusArgs> raise, string reason, bool last = false)
		{
			lock (sync)
			{
				if (s.Done)
					return;
				s.Done = last;
				status = newStatus;
				var args = new ConnectionStatusArgs(Simple(newStatus), reason);
				queue.Enqueue(() => raise(args));
			}
			Log.Write(logger, newStatus + (reason == null ? "" : ": " + reason));
		}

		static SimpleConnectionStatuses Simple(ConnectionStatuses s)
		{
			switch (s)
			{
				case ConnectionStatuses.NOT_INITIALIZED: return SimpleConnectionStatuses.NOT_INITIALIZED;
				case ConnectionStatuses.AUTHENTICATED: return SimpleConnectionStatuses.Ready;
				case ConnectionStatuses.RECONNECTING: return SimpleConnectionStatuses.RECONNECTING;
				default: return SimpleConnectionStatuses.NOT_CONNECTED;
			}
		}

		static string Login(int userId, string sid, int gid, string key, object target)
		{
			return Line(new Dictionary<string, object> { ["t"] = "login", ["uid"] = userId, ["sid"] = sid, ["gid"] = gid, [key] = target });
		}

		static string Line(Dictionary<string, object> fields) { return JsonSerializer.Serialize(fields); }

		static string Str(JsonDocument doc, string key)
		{
			JsonElement e;
			return doc.RootElement.TryGetProperty(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : null;
		}

		class Session
		{
			readonly string host;
			readonly string[] ports;
			TcpClient tcp;
			StreamWriter writer;
			public readonly string LoginLine;
			public readonly bool Reconnect;
			public readonly int ReconnectionTimeout;
			public StreamReader Reader;
			public Timer Timer;
			public volatile bool Done;
			public long LastSend;

			public Session(string host, string ports, string loginLine, bool reconnect, int reconnectionTimeout)
			{
				this.host = host;
				this.ports = ports.Split(',');
				LoginLine = loginLine;
				Reconnect = reconnect;
				ReconnectionTimeout = reconnectionTimeout;
			}

			/// <summary>Connects to the first of the ports that answers.</summary>
			public void Open(int timeoutMs)
			{
				Exception error = null;
				foreach (var port in ports)
				{
					var client = new TcpClient { NoDelay = true };
					try
					{
						if (!client.ConnectAsync(host, int.Parse(port.Trim())).Wait(timeoutMs))
							throw new TimeoutException("connect timed out");
					}
					catch (Exception e)
					{
						client.Dispose();
						error = e.InnerException ?? e;
						continue;
					}
					lock (this)
					{
						tcp = client;
						Reader = new StreamReader(client.GetStream(), Encoding.UTF8);
						writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { NewLine = "\n" };
					}
					if (Done)
						Close();
					return;
				}
				throw error;
			}

			public void Send(string line)
			{
				lock (this)
				{
					try
					{
						writer.WriteLine(line);
						writer.Flush();
						LastSend = Environment.TickCount64;
					}
					catch (Exception)
					{
						// A broken connection shows up on the reading side.
					}
				}
			}

			public void Close()
			{
				if (Done)
					Timer?.Dispose();
				lock (this)
				{
					tcp?.Dispose();
					tcp = null;
				}
			}
		}
	}
}
