// Stand-in for the game's server: answers each endpoint of TTKURL.cs (known by its file name) from
// what it is sent, in the key=value&key=value form WWWMana parses. Its data stays in memory and in
// text files under its folder; settings.txt there makes the Info.php answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

public class GameServer
{
	// The key GetKakinSerber.Send_Second sends: it asks whether the purchase database is up.
	const string SecondQueryKey = "YOUR_SECOND_QUERY_KEY";

	public readonly string folder;
	private HttpListener listener;
	private Thread loop;
	private Table settings, mids, nids, clouds, ranks;

	public GameServer(string folder)
	{
		this.folder = Path.GetFullPath(folder);
	}

	public void Start(int port)
	{
		Directory.CreateDirectory(folder);
		settings = new Table(Path.Combine(folder, "settings.txt"), "the Info.php answer; massage, newApp and kupdtime/kupdvar other than 0 send a message, a new-app notice, an update notice");
		bool made = settings.rows.Count == 0;
		// Every key SarberInfo reads; what settings.txt leaves out is sent with its empty or 0 value, as a server's row would.
		foreach (var k in new[] { "baGogl", "baApbn", "baNend", "dougaADF", "dougaAdm" }) settings.rows.TryAdd(k, "10");
		foreach (var k in new[] { "massage", "massageButton", "massageButtonNO", "messageID", "messageHyouziTImes", "newApp", "kupdtime", "kupdvar",
			"nativeAdOn", "nAdOnNA", "nAdNAPT", "rebyuOn", "netK1", "netK2", "netK3", "fsRe", "reBugHoukoku" }) settings.rows.TryAdd(k, "0");
		foreach (var k in new[] { "massageURL", "newAppURL" }) settings.rows.TryAdd(k, "");
		if (made) settings.Save();
		mids = new Table(Path.Combine(folder, "mid.txt"), "the MID made for each player id");
		nids = new Table(Path.Combine(folder, "nid.txt"), "the NID made for each player id");
		clouds = new Table(Path.Combine(folder, "cloud.txt"), "the cloud save of each player (gmail/gid/id)");
		ranks = new Table(Path.Combine(folder, "ranking.txt"), "the best floor of each player by day/league/mode/mid");
		listener = new HttpListener();
		listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		listener.Prefixes.Add($"http://localhost:{port}/");
		listener.Start();
		loop = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
		loop.Start();
	}

	public void Stop()
	{
		listener.Close();
		loop.Join();
	}

	private void Serve()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try { ctx = listener.GetContext(); }
			catch (Exception) { return; } // closed by Stop
			var req = ctx.Request;
			var fields = new Dictionary<string, string>();
			var files = new Dictionary<string, byte[]>();
			foreach (string k in req.QueryString) if (k != null) fields[k] = req.QueryString[k];
			var body = new MemoryStream();
			req.InputStream.CopyTo(body);
			string type = req.ContentType ?? "";
			if (type.StartsWith("multipart/form-data"))
				ReadMultipart(body.ToArray(), Regex.Match(type, "boundary=\"?([^\";]+)").Groups[1].Value, fields, files);
			else
			{
				var form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body.ToArray()));
				foreach (string k in form) if (k != null) fields[k] = form[k];
			}
			string answer;
			int status = 200;
			try { answer = Answer(Path.GetFileName(req.Url.AbsolutePath), fields, files); }
			catch (Exception ex) { answer = ex.Message; status = 500; } // a request it can't read, as PHP would fail
			if (answer == null) status = 404;
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "text/html; charset=UTF-8";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}
	}

	private static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	// The ranking day: it changes at 0:00 UTC, as TRankTool.getDayID counts it.
	private static long Day() => Now() / 86400;

	private static string Join(params (string key, object value)[] pairs) => string.Join("&", pairs.Select(p => p.key + "=" + p.value));

	private string Answer(string endpoint, Dictionary<string, string> f, Dictionary<string, byte[]> files)
	{
		string F(string key) => f.TryGetValue(key, out var v) ? v : "";
		switch (endpoint)
		{
			case "GetTIME.php":
				return Join(("time", Now()));
			case "GetTimeAndVar.php":
				return Join(("time", Now()), ("kupdtime", settings.rows["kupdtime"]), ("kupdvar", settings.rows["kupdvar"]));
			case "Info.php":
				return string.Join("&", settings.rows.Select(r => r.Key + "=" + r.Value).Append("time=" + Now()));
			case "GetMID_WriteRead.php":
				return Join(("mid", MakeOnce(mids, F("s_id"), 100001)));
			case "GetNID.php":
				return Join(("nid", MakeOnce(nids, F("s_id"), 500001)));
			case "GetNIDCheck.php":
				return Join(("check", nids.rows.GetValueOrDefault(F("s_id")) == F("s_nid") ? 1 : 0));
			case "DebugTest.php":
				return string.Join("&", f.Select(p => p.Key + "=" + p.Value).Append("time=" + Now()));
			case "CloudSave.php":
				clouds.rows[F("s_gmail") + "/" + F("s_gid") + "/" + F("s_id")] = F("s_mdata");
				clouds.Save();
				return Join(("save", 1), ("time", Now()));
			case "CloudLoad.php":
				return clouds.rows.TryGetValue(F("s_gmail") + "/" + F("s_gid") + "/" + F("s_id"), out var data)
					? Join(("sdata", data), ("time", Now()))
					: Join(("time", Now()));
			case "TiRaCurrentData.php":
				return Join(("date", DateTime.UtcNow.ToString("yyyy-MM-dd")), ("time", Now()));
			case "TiRaSendFl.php":
			{
				string day = $"{Day()}/{F("s_league")}/{F("s_playMode")}/";
				int floor = int.Parse(F("s_floor"));
				if (!ranks.rows.TryGetValue(day + F("s_mid"), out var best) || int.Parse(best) < floor)
				{
					ranks.rows[day + F("s_mid")] = floor.ToString();
					ranks.Save();
				}
				return Rank(day, F("s_mid"), "sendFloor");
			}
			case "TiRaGetZyuni.php":
			{
				string day = $"{F("s_dayID")}/{F("s_league")}/{F("s_playMode")}/";
				return ranks.rows.ContainsKey(day + F("s_mid")) ? Rank(day, F("s_mid"), "GetScore") : Join(("time", Now()));
			}
			case "GetCheckSereber_Read.php":
				// Its answer begins with a byte order mark, which GetKakinSerber looks for.
				return "\uFEFF" + (F("s_key") == SecondQueryKey ? Join(("dbok", 1)) : Join(("time", Now())));
			case "BuyCheckMID_and_Write.php":
			case "BuyCheckMID_ios_Write.php":
				Keep(endpoint, f);
				// No store can be asked here to confirm the receipt: the purchase stays unconfirmed.
				return Join(("ch", 0));
			case "BuyZyun_Write.php":
			case "PlayerDataAndPlayer_Write.php":
			case "PlayerData_Write.php":
			case "PlayerDataAndPlayerItem_Write.php":
				Keep(endpoint, f);
				return Join(("ok", 1));
			case "sendMail.php":
				KeepMail(f, files);
				return Join(("ok", 1));
		}
		return null;
	}

	private static string MakeOnce(Table t, string id, int first)
	{
		if (!t.rows.TryGetValue(id, out var made))
		{
			made = (first + t.rows.Count).ToString();
			t.rows[id] = made;
			t.Save();
		}
		return made;
	}

	// The player's floor, how many took part that day in that league and mode, and the player's place.
	private string Rank(string day, string mid, string floorKey)
	{
		int mine = int.Parse(ranks.rows[day + mid]);
		var all = ranks.rows.Where(r => r.Key.StartsWith(day)).Select(r => int.Parse(r.Value)).ToList();
		return Join((floorKey, mine), ("GetSum", all.Count), ("GetRank", 1 + all.Count(v => v > mine)), ("time", Now()));
	}

	private void Keep(string endpoint, Dictionary<string, string> f)
	{
		string path = Path.Combine(folder, Path.ChangeExtension(endpoint, ".txt"));
		if (!File.Exists(path)) File.WriteAllText(path, $"# Stand-in for the game's server: what {endpoint} was sent, one request a line\n");
		File.AppendAllText(path, "time=" + Now() + "&" + string.Join("&", f.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value))) + "\n");
	}

	// A bug report: mail/N.txt with its subject and message, and mail/N.zip with the zipped save when one came.
	private void KeepMail(Dictionary<string, string> f, Dictionary<string, byte[]> files)
	{
		string dir = Path.Combine(folder, "mail");
		Directory.CreateDirectory(dir);
		int n = Directory.GetFiles(dir, "*.txt").Length + 1;
		var text = new StringBuilder("# Stand-in for the game's server: a bug report sent to sendMail.php\n");
		foreach (var k in new[] { "subject", "mid", "s_time" }) text.Append(k).Append(": ").Append(f.GetValueOrDefault(k, "")).Append('\n');
		foreach (var file in files)
		{
			File.WriteAllBytes(Path.Combine(dir, $"{n}.zip"), file.Value);
			text.Append("zip: ").Append(n).Append(".zip\n");
		}
		text.Append('\n').Append(f.GetValueOrDefault("message", "")).Append('\n');
		File.WriteAllText(Path.Combine(dir, $"{n}.txt"), text.ToString());
	}

	private static void ReadMultipart(byte[] body, string boundary, Dictionary<string, string> fields, Dictionary<string, byte[]> files)
	{
		byte[] delim = Encoding.ASCII.GetBytes("--" + boundary);
		byte[] headEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
		int pos = body.AsSpan().IndexOf(delim);
		while (pos >= 0)
		{
			int start = pos + delim.Length + 2;
			int next = start > body.Length ? -1 : body.AsSpan(start).IndexOf(delim);
			if (next < 0) break;
			next += start;
			int dataStart = start + body.AsSpan(start).IndexOf(headEnd) + 4;
			string head = Encoding.UTF8.GetString(body, start, dataStart - 4 - start);
			byte[] data = body[dataStart..(next - 2)];
			string name = Regex.Match(head, "\\bname=\"?([^\";\r\n]+)").Groups[1].Value;
			if (Regex.IsMatch(head, "\\bfilename=")) files[name] = data;
			else fields[name] = Encoding.UTF8.GetString(data);
			pos = next;
		}
	}

	// key=value lines (both escaped) under a first line saying what the file is.
	private class Table
	{
		private readonly string path, about;
		public readonly Dictionary<string, string> rows = new Dictionary<string, string>();

		public Table(string path, string about)
		{
			this.path = path;
			this.about = about;
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				int i = line.IndexOf('=');
				if (line.StartsWith("#") || i < 0) continue;
				rows[Uri.UnescapeDataString(line[..i])] = Uri.UnescapeDataString(line[(i + 1)..]);
			}
		}

		public void Save() => File.WriteAllLines(path, rows.Select(r => Uri.EscapeDataString(r.Key) + "=" + Uri.EscapeDataString(r.Value))
			.Prepend("# Stand-in for the game's server: " + about));
	}
}
