// Stand-in for the Unity engine's WWW and WWWForm: real HTTP requests. The setting GAME_SERVER
// (default http://127.0.0.1:8080, the game-server stand-in) sends every request to that address
// instead of the one in the URL, so no run reaches the addresses the game names.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<(string name, string value)> fields = new List<(string, string)>();
		internal readonly List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();

		public void AddField(string fieldName, string value) => fields.Add((fieldName, value ?? ""));

		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) =>
			files.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));

		internal HttpContent Content()
		{
			if (files.Count == 0)
				return new FormUrlEncodedContent(fields.ConvertAll(f => new KeyValuePair<string, string>(f.name, f.value)));
			var m = new MultipartFormDataContent();
			foreach (var f in fields) m.Add(new StringContent(f.value, Encoding.UTF8), f.name);
			foreach (var f in files)
			{
				var b = new ByteArrayContent(f.data);
				b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime);
				m.Add(b, f.name, f.file);
			}
			return m;
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		private static readonly List<Task> pending = new List<Task>();
		private volatile bool done;
		private byte[] body = new byte[0];
		private string err;

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Track(Task.Run(() => Send(url, form?.Content())));
		}

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Track(Task.Run(() => Send(url, new ByteArrayContent(postData ?? new byte[0]))));
		}

		public string url { get; }

		private static void Track(Task t) { lock (pending) pending.Add(t); }

		/// <summary>Game time stands still while a request is on its way: the loop waits for the answers
		/// before the next frame, so a run does not depend on the machine's speed.</summary>
		internal static void AwaitPending()
		{
			Task[] now;
			lock (pending) { now = pending.ToArray(); pending.Clear(); }
			if (now.Length > 0) Task.WaitAll(now, TimeSpan.FromSeconds(25));
		}

		/// <summary>The address the request really goes to: the setting GAME_SERVER replaces the URL's scheme, host and port.</summary>
		public static string Route(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server)) server = "http://127.0.0.1:8080";
			return Uri.TryCreate(url, UriKind.Absolute, out var u) ? server.TrimEnd('/') + u.PathAndQuery : url;
		}

		private async Task Send(string url, HttpContent content)
		{
			try
			{
				var target = Route(url);
				using var resp = content == null ? await client.GetAsync(target) : await client.PostAsync(target, content);
				body = await resp.Content.ReadAsByteArrayAsync();
				if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
			}
			catch (Exception ex)
			{
				err = ex.GetBaseException().Message;
			}
			done = true;
		}

		public override bool keepWaiting => !done;

		public string error => done ? err : null;

		public byte[] bytes => done ? body : new byte[0];

		/// <summary>The body as UTF-8; a leading byte order mark stays in the text.</summary>
		public string text => done ? Encoding.UTF8.GetString(body) : "";

		public void Dispose() { }

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

		public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
	}
}
