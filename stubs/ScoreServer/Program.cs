// Stand-in for the game's high-score server: a small HTTP/1.1 server on loopback.
// Usage: ScoreServer [port] [scores.json]
//   GET  /highscores?level=1&language=EN&platform=Android[&email=...]  ten best (or ten around the e-mail's best)
//   POST /highscores  form: level, name, email, time, bestlap, fallover, cost, language, platform
//        stores the score, answers with the ten around the poster.
// Answer: [{"rank":1,"name":"...","time":83456}, ...] (time: total race time in ms, ranked ascending).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

class Score
{
	public int Level { get; set; }
	public string Name { get; set; }
	public string Email { get; set; }
	public int Time { get; set; }
	public int BestLap { get; set; }
	public int FallOver { get; set; }
	public int Cost { get; set; }
	public string Language { get; set; }
	public string Platform { get; set; }
}

static class Program
{
	static List<Score> scores = new List<Score>();
	static string file;

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		file = args.Length > 1 ? args[1] : null;
		if (file != null && File.Exists(file))
			scores = JsonSerializer.Deserialize<List<Score>>(File.ReadAllText(file)) ?? scores;

		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("Score server listening on http://127.0.0.1:" + port + "/");
		while (true)
		{
			using TcpClient client = listener.AcceptTcpClient();
			try { Handle(client.GetStream()); }
			catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
		}
	}

	static void Handle(NetworkStream stream)
	{
		var reader = new StreamReader(stream, Encoding.UTF8);
		string[] line = (reader.ReadLine() ?? "").Split(' ');
		int length = 0;
		string header;
		while (!string.IsNullOrEmpty(header = reader.ReadLine()))
			if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
				length = int.Parse(header.Substring(15).Trim());
		char[] body = new char[length];
		int read = 0;
		while (read < length)
		{
			int n = reader.Read(body, read, length - read);
			if (n <= 0) break;
			read += n;
		}
		string target = line.Length > 1 ? line[1] : "/";
		int q = target.IndexOf('?');
		string path = q < 0 ? target : target.Substring(0, q);
		var query = Parse(q < 0 ? "" : target.Substring(q + 1));

		int status = 200;
		string answer;
		if (path != "/highscores")
		{
			status = 404;
			answer = "{\"error\":\"not found\"}";
		}
		else if (line[0] == "POST")
		{
			var form = Parse(new string(body, 0, read));
			var s = new Score
			{
				Level = Int(form, "level"), Name = Get(form, "name"), Email = Get(form, "email"),
				Time = Int(form, "time"), BestLap = Int(form, "bestlap"), FallOver = Int(form, "fallover"),
				Cost = Int(form, "cost"), Language = Get(form, "language"), Platform = Get(form, "platform")
			};
			scores.Add(s);
			if (file != null)
				File.WriteAllText(file, JsonSerializer.Serialize(scores));
			Console.WriteLine("Posted: level " + s.Level + ", " + s.Name + ", " + s.Time + " ms");
			answer = Table(s.Level, s.Email);
		}
		else
			answer = Table(Int(query, "level"), Get(query, "email"));

		byte[] bytes = Encoding.UTF8.GetBytes(answer);
		string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") +
			"\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + bytes.Length +
			"\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head));
		stream.Write(bytes);
	}

	// Each player's best entry on the level, fastest first; ten best or ten around the e-mail.
	static string Table(int level, string email)
	{
		var best = scores.Where(s => s.Level == level)
			.GroupBy(s => (s.Email ?? "").ToLowerInvariant())
			.Select(g => g.OrderBy(s => s.Time).First())
			.OrderBy(s => s.Time).ToList();
		int start = 0;
		int index = string.IsNullOrEmpty(email) ? -1 : best.FindIndex(s => string.Equals(s.Email, email, StringComparison.OrdinalIgnoreCase));
		if (index >= 0)
			start = Math.Max(0, Math.Min(index - 4, best.Count - 10));
		var rows = best.Skip(start).Take(10).Select((s, i) => new { rank = start + i + 1, name = s.Name, time = s.Time });
		return JsonSerializer.Serialize(rows);
	}

	static Dictionary<string, string> Parse(string text)
	{
		var d = new Dictionary<string, string>();
		foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int e = pair.IndexOf('=');
			d[WebUtility.UrlDecode(e < 0 ? pair : pair.Substring(0, e))] = e < 0 ? "" : WebUtility.UrlDecode(pair.Substring(e + 1));
		}
		return d;
	}

	static string Get(Dictionary<string, string> d, string key)
	{
		return d.TryGetValue(key, out string v) ? v : "";
	}

	static int Int(Dictionary<string, string> d, string key)
	{
		int.TryParse(Get(d, key), out int v);
		return v;
	}
}
