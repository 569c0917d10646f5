// Stand-in for the engine's WWW and WWWForm: real HTTP through HttpClient, run in the background.
// Only this machine is reached: loopback hosts directly, other hosts through UNITY_STANDIN_HOSTS
// ("host=port" or "host=127.0.0.1:port", comma-separated; "*" maps every other host); an unmapped
// host fails the request with an error and is never contacted.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		byte[] body = new byte[0];
		Texture2D texture0;

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form.data) { }

		// With a body it is a POST of form data.
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			task = Task.Run(() => Send(postData));
		}

		readonly string url;
		public override bool keepWaiting => !task.IsCompleted;
		public string error { get; private set; }
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public string text { get { task.Wait(); return Encoding.UTF8.GetString(body); } }
		// The body is not decoded: an image is a blank texture, a bundle one that holds placeholders.
		public Texture2D texture => texture0 ??= new Texture2D(2, 2);
		public AssetBundle assetBundle => task.IsCompleted && error == null ? new AssetBundle { name = new Uri(url).Segments.Last().Trim('/') } : null;

		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
		public void Dispose() { }

		async Task Send(byte[] postData)
		{
			try
			{
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Route(new Uri(url)));
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				using var response = await client.SendAsync(request);
				body = await response.Content.ReadAsByteArrayAsync();
				foreach (var h in response.Headers.Concat(response.Content.Headers))
					responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e is HttpRequestException || e is TaskCanceledException ? "Cannot connect to destination host" : e.Message;
			}
		}

		// The address to ask: loopback as given, a mapped host at its local port (over plain http).
		static Uri Route(Uri uri)
		{
			if (uri.IsLoopback) return uri;
			var map = (Environment.GetEnvironmentVariable("UNITY_STANDIN_HOSTS") ?? "")
				.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
				.Select(e => e.Split('=', 2)).Where(p => p.Length == 2)
				.ToDictionary(p => p[0].Trim().ToLowerInvariant(), p => p[1].Trim());
			if (!map.TryGetValue(uri.Host.ToLowerInvariant(), out var target) && !map.TryGetValue("*", out target))
				throw new InvalidOperationException("Host " + uri.Host + " is not mapped to this machine (UNITY_STANDIN_HOSTS)");
			var local = new UriBuilder("http://" + (target.Contains(':') ? target : "127.0.0.1:" + target));
			if (!new Uri(local.Uri, "/").IsLoopback)
				throw new InvalidOperationException("UNITY_STANDIN_HOSTS maps " + uri.Host + " off this machine");
			return new UriBuilder(uri) { Scheme = "http", Host = local.Host, Port = local.Port }.Uri;
		}
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) =>
			fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value ?? ""));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
		internal byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
	}

	public static class Caching
	{
		public static bool ready => true;
	}

	// A downloaded bundle: it holds no real assets, so every asset asked for by name is a blank placeholder.
	public class AssetBundle : Object
	{
		public bool Contains(string name) => true;
		public T LoadAsset<T>(string name) where T : Object
		{
			var o = (T)Resources.Placeholder(typeof(T), name);
			o.name = name;
			return o;
		}
		public Object[] LoadAllAssets() => new Object[0];
		public T[] LoadAllAssets<T>() where T : Object => new T[0];
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => new AssetBundleRequest(LoadAsset<T>(name), null);
		public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object => new AssetBundleRequest(null, LoadAllAssets<T>());
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object asset, Object[] all) { this.asset = asset; allAssets = all ?? new Object[0]; }
		public Object asset { get; }
		public Object[] allAssets { get; }
	}
}
