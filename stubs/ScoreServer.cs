// Stand-in for the game's high-score server, which can't be had here: a small HTTP server on
// 127.0.0.1, on a free port, keeping the scores in memory. addscore.php stores a name and score when
// the hash is the MD5 of name, score and the secret key, and refuses otherwise; display.php returns
// the scores, best first, one "name TAB score" a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

public sealed class ScoreServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly string secretKey;
	readonly List<(string name, float score)> scores = new List<(string, float)>();

	/// <summary>Where the two pages are: url + "addscore.php?" and url + "display.php".</summary>
	public readonly string url;

	public ScoreServer(string secretKey)
	{
		this.secretKey = secretKey;
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/highscores/";
		probe.Stop();
		listener.Prefixes.Add(url);
		listener.Start();
		Task.Run(Serve);
	}

	public (string name, float score)[] Scores()
	{
		lock (scores) return scores.OrderByDescending(s => s.score).ToArray();
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { return; }
			var page = context.Request.Url.AbsolutePath;
			var query = context.Request.QueryString;
			var body = "";
			if (page.EndsWith("/addscore.php"))
			{
				string name = query["name"] ?? "", score = query["score"] ?? "";
				var hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(name + score + secretKey)));
				if (hash == query["hash"] && float.TryParse(score, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
					lock (scores) scores.Add((name, value));
				else context.Response.StatusCode = 403;
			}
			else if (page.EndsWith("/display.php"))
				body = string.Concat(Scores().Select(s => s.name + "\t" + s.score.ToString(CultureInfo.InvariantCulture) + "\n"));
			else context.Response.StatusCode = 404;
			var bytes = Encoding.UTF8.GetBytes(body);
			await context.Response.OutputStream.WriteAsync(bytes);
			context.Response.Close();
		}
	}

	public void Dispose() => listener.Close();
}
