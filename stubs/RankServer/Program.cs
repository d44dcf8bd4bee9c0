// Stands in for the game's online ranking web server (the sf.* hosts' /html/... pages).
// Plain HTTP on 127.0.0.1, data in memory, optionally seeded from "nick score" lines.
// The game reaches it through http_proxy, so only the path of the request is looked at.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class RankServer
{
	class Entry { public string Nick; public string Device; public int Score; }

	readonly List<Entry> entries = new List<Entry>();
	readonly object gate = new object();
	TcpListener listener;

	public int Port { get; private set; }

	public RankServer(IEnumerable<string> seedLines = null)
	{
		foreach (string line in seedLines ?? new string[0])
		{
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			int score;
			if (w.Length == 2 && int.TryParse(w[1], out score))
				entries.Add(new Entry { Nick = w[0], Score = score });
		}
	}

	// Port 0 takes a free port; returns the port listened on.
	public int Start(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(Accept) { IsBackground = true }.Start();
		return Port;
	}

	public void Stop() { listener.Stop(); }

	void Accept()
	{
		try
		{
			while (true) { TcpClient client = listener.AcceptTcpClient(); ThreadPool.QueueUserWorkItem(_ => Serve(client)); }
		}
		catch (SocketException) { } // Stop
	}

	void Serve(TcpClient client)
	{
		using (client)
		try
		{
			client.ReceiveTimeout = 10000;
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, Encoding.Latin1);
			string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
			if (requestLine.Length < 3) return;
			int length = 0;
			string header;
			while (!string.IsNullOrEmpty(header = reader.ReadLine()))
				if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
					int.TryParse(header.Substring(15).Trim(), out length);
			char[] body = new char[length];
			for (int read = 0, n; read < length && (n = reader.Read(body, read, length - read)) > 0; read += n) { }

			string method = requestLine[0], target = requestLine[1];
			Uri uri = new Uri(target.StartsWith("/") ? "http://localhost" + target : target);
			Dictionary<string, string> fields = ParseFields(uri.Query.TrimStart('?'));
			foreach (KeyValuePair<string, string> f in ParseFields(new string(body))) fields[f.Key] = f.Value;
			Console.WriteLine(method + " " + uri.AbsolutePath);

			string answer = Answer(uri.AbsolutePath, fields);
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
			string head = "HTTP/1.1 " + (answer == null ? "404 Not Found" : "200 OK") + "\r\nContent-Type: text/html; charset=utf-8\r\n"
				+ "Content-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write(Encoding.ASCII.GetBytes(head));
			stream.Write(bytes);
		}
		catch (IOException) { }
		catch (UriFormatException) { }
	}

	static Dictionary<string, string> ParseFields(string text)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = pair.Split('=', 2);
			fields[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		return fields;
	}

	// The page's text for a request, or null for an unknown path.
	public string Answer(string path, IDictionary<string, string> fields)
	{
		lock (gate)
		{
			if (path == "/html/mainrank.php") return MainRank(fields);
			if (path == "/html/member/info.php") return Register(fields);
			if (path == "/html/member/join.php") return Join(fields);
			if (path == "/html/rank/rank.php") return Table();
			return null;
		}
	}

	int RankOf(int score) { return 1 + entries.Count(e => e.Score > score); }

	// "count<br>rank score<br>...": up to ten entries above the score, lowest first.
	string MainRank(IDictionary<string, string> f)
	{
		string text;
		int score;
		if (!f.TryGetValue("score", out text) || !int.TryParse(text, out score)) return "error: score";
		List<Entry> above = entries.Where(e => e.Score > score).OrderBy(e => e.Score).Take(10).ToList();
		return string.Join("<br>", new[] { above.Count.ToString() }.Concat(above.Select(e => RankOf(e.Score) + " " + e.Score)));
	}

	// "-1" no account for the device, "0" unusable request, else "1,rank,nick,best score".
	string Register(IDictionary<string, string> f)
	{
		string device, text;
		int score;
		if (!f.ContainsKey("Gamename") || !f.ContainsKey("d_idx") || !f.TryGetValue("d_num", out device) || device == ""
			|| !f.TryGetValue("Score", out text) || !int.TryParse(text, out score)) return "0";
		Entry entry = entries.FirstOrDefault(e => e.Device == device);
		if (entry == null) return "-1";
		entry.Score = Math.Max(entry.Score, score);
		return "1," + RankOf(entry.Score) + "," + entry.Nick + "," + entry.Score;
	}

	string Join(IDictionary<string, string> f)
	{
		string device, nick;
		if (!f.TryGetValue("d_num", out device) || device == "") return "No device given.";
		if (!f.TryGetValue("nick", out nick) || nick == "")
			nick = "rabbit" + new string(device.Where(char.IsLetterOrDigit).Reverse().Take(4).Reverse().ToArray());
		nick = new string(nick.Select(c => char.IsLetterOrDigit(c) || c == '_' || c == '-' ? c : '_').ToArray());
		Entry entry = entries.FirstOrDefault(e => e.Device == device);
		if (entry != null) { entry.Nick = nick; return "Account updated: " + nick; }
		entries.Add(new Entry { Nick = nick, Device = device });
		return "Account created: " + nick;
	}

	// "rank nick score" lines, highest score first.
	string Table()
	{
		return string.Concat(entries.OrderByDescending(e => e.Score).Select(e => RankOf(e.Score) + " " + e.Nick + " " + e.Score + "\n"));
	}
}

static class Program
{
	static int Main(string[] args)
	{
		int port;
		if (args.Length < 1 || !int.TryParse(args[0], out port)) { Console.Error.WriteLine("usage: RankServer PORT [SCORES_FILE]"); return 2; }
		RankServer server = new RankServer(args.Length > 1 ? File.ReadAllLines(args[1]) : null);
		Console.WriteLine("RankServer listening on " + server.Start(port));
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
