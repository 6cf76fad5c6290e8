// Stand-in for the game's server and the PlayFab sign-in service: the HTTP side.
// Listens on 127.0.0.1, answers GET /<File>.php?Type=... with text/plain UTF-8 (always HTTP 200, since the
// client treats any other status as a network error) and the two PlayFab JSON POSTs. Requests are answered
// one at a time on one thread, under a lock on State, so tests may also lock State and read or change it.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace GameServer;

public sealed class Server : IDisposable
{
	public const string DefaultMaintenanceText = "\n잠시 후 다시 접속해주세요.";

	readonly HttpListener listener = new HttpListener();
	Thread thread;

	public int Port { get; }
	public string BaseUrl => "http://127.0.0.1:" + Port;
	public State State { get; } = new State();
	/// <summary>Where each request and its answer are written (null: nowhere).</summary>
	public TextWriter Log { get; set; }

	/// <param name="port">0 picks a free loopback port (see Port).</param>
	public Server(int port = 0, bool maintenance = false, string maintenanceText = DefaultMaintenanceText)
	{
		Port = port == 0 ? FreePort() : port;
		State.Maintenance = maintenance;
		State.MaintenanceText = maintenanceText;
		listener.Prefixes.Add(BaseUrl + "/");
	}

	/// <summary>A loopback port that is free right now.</summary>
	public static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public void Start()
	{
		listener.Start();
		thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
		thread.Start();
	}

	public void Dispose()
	{
		try { listener.Close(); } catch (Exception) { }
		thread?.Join(2000);
	}

	void Loop()
	{
		while (true)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); }
			catch (Exception) { return; }
			try { Serve(c); }
			catch (Exception e)
			{
				Log?.WriteLine(e);
				try { c.Response.Abort(); } catch (Exception) { }
			}
		}
	}

	void Serve(HttpListenerContext c)
	{
		if (c.Request.HasEntityBody) // the PlayFab JSON bodies: read, not needed
			c.Request.InputStream.CopyTo(Stream.Null);

		string path = c.Request.Url.AbsolutePath;
		string answer = Answer(c.Request.RawUrl);
		Log?.WriteLine(c.Request.HttpMethod + " " + Uri.UnescapeDataString(c.Request.RawUrl) + " -> " +
			(answer == null ? "404" : answer.Length > 300 ? answer.Substring(0, 300) + "..." : answer));

		var res = c.Response;
		byte[] bytes = new UTF8Encoding(false).GetBytes(answer ?? "not found");
		res.StatusCode = answer == null ? 404 : 200;
		res.ContentType = path.EndsWith(".php", StringComparison.OrdinalIgnoreCase) || answer == null
			? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
		res.ContentLength64 = bytes.Length;
		res.OutputStream.Write(bytes, 0, bytes.Length);
		res.Close();
	}

	/// <summary>The answer to one request, e.g. Answer("/Member.php?Type=loaddon&amp;qID=abc"); null = no such path.</summary>
	public string Answer(string pathAndQuery)
	{
		int qm = pathAndQuery.IndexOf('?');
		string path = qm < 0 ? pathAndQuery : pathAndQuery.Substring(0, qm);
		var q = new Query(qm < 0 ? "" : pathAndQuery.Substring(qm + 1));
		string file = path.Substring(path.LastIndexOf('/') + 1).ToLowerInvariant();

		var culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; // plain ASCII numbers in and out
		try
		{
			lock (State)
			{
				switch (file)
				{
					case "member.php": return MemberPhp.Answer(State, q);
					case "character.php": return CharacterPhp.Answer(State, q);
					case "news.php": return NewsPhp.Answer(State, q);
					case "inven.php": return InvenPhp.Answer(State, q);
					case "checkj.php": return CheckjPhp.Answer(State, q);
					case "coupon.php": return CouponPhp.Answer(State, q);
				}
				// PlayFab (GameManager.PlayfabLogIn → wwwLoginRecieved → wwwCouponStatus). The body is not needed.
				if (path.EndsWith("/Client/LoginWithAndroidDeviceID", StringComparison.OrdinalIgnoreCase))
					return "{\"code\":200,\"status\":\"OK\",\"data\":{\"SessionTicket\":\"" + State.NewTicket() + "\"}}";
				if (path.EndsWith("/Admin/GetTitleData", StringComparison.OrdinalIgnoreCase))
					return "{\"code\":200,\"status\":\"OK\",\"data\":{\"Data\":{\"coupon\":\"" + State.CouponTitleData + "\"}}}";
			}
			return null;
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}
}

/// <summary>The query string of a request, URL-decoded as UTF-8 ('+' is kept as is, as the client never means a space by it).</summary>
public sealed class Query
{
	readonly Dictionary<string, string> values = new Dictionary<string, string>();

	public Query(string query)
	{
		foreach (string part in query.Split('&'))
		{
			if (part.Length == 0) continue;
			int eq = part.IndexOf('=');
			string key = Uri.UnescapeDataString(eq < 0 ? part : part.Substring(0, eq));
			values[key] = eq < 0 ? "" : Uri.UnescapeDataString(part.Substring(eq + 1));
		}
	}

	public string this[string key] => values.TryGetValue(key, out string v) ? v : "";
	public bool Has(string key) => values.ContainsKey(key);
	public int Int(string key, int fallback = 0) =>
		int.TryParse(this[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : fallback;
	public long Long(string key, long fallback = 0) =>
		long.TryParse(this[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : fallback;
}
