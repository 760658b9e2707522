// Stand-in for the game's online score server: the two pages AreaRankScript's URLs name.
// define_id.php registers a player and answers its new numeric ID; add_score.php records a score
// and answers its all-time and today's ranks on that map as "all@day". Each checks the request's
// hash as AreaRankScript makes it (MD5 of the fields in the script's order, then the key given at
// start) and answers a bad one with a text that is not digits. It listens on 127.0.0.1 only and
// takes the player's requests through http_proxy, so a request line holds the absolute URL (a
// plain path is taken too). Scores are kept in memory, or also in the --data file, one line each,
// read back at start.
//   dotnet run --project stubs/ScoreServer -- --port 8765 --key YOUR_SECRET_KEY [--data FILE]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Web;

static class ScoreServer
{
	class Score { public int map, score; public DateTime day; }

	static readonly List<Score> scores = new List<Score>();
	static int lastId;
	static string key, dataFile;

	static int Main(string[] args)
	{
		int port = 0;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			else if (args[i] == "--key") key = args[i + 1];
			else if (args[i] == "--data") dataFile = args[i + 1];
		}
		if (port == 0 || key == null)
		{
			Console.Error.WriteLine("usage: ScoreServer --port N --key KEY [--data FILE]");
			return 2;
		}
		if (dataFile != null && File.Exists(dataFile))
			foreach (string line in File.ReadAllLines(dataFile)) Load(line.Split(' '));
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("score server on 127.0.0.1:" + port);
		while (true)
			using (TcpClient client = listener.AcceptTcpClient())
			{
				try { Serve(client.GetStream()); }
				catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			}
	}

	// One GET per connection: the request line, headers skipped, the answer, then the close.
	static void Serve(NetworkStream stream)
	{
		stream.ReadTimeout = 10000;
		var reader = new StreamReader(stream, Encoding.ASCII);
		string line = reader.ReadLine() ?? "";
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		string[] request = line.Split(' ');
		string body = request.Length == 3 && request[0] == "GET" ? Answer(request[1]) : null;
		string status = body != null ? "200 OK" : "404 Not Found";
		byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
			+ bytes.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(bytes, 0, bytes.Length);
		Console.WriteLine(line + " -> " + (body ?? status));
	}

	static string Answer(string target)
	{
		int q = target.IndexOf('?');
		string path = q < 0 ? target : target.Substring(0, q);
		var query = HttpUtility.ParseQueryString(q < 0 ? "" : target.Substring(q + 1));
		string[] fields;
		if (path.EndsWith("/define_id.php"))
			fields = new[] { "id", "name", "level", "spell_1", "spell_2", "time_normal", "time_survival", "nbr_play", "friends" };
		else if (path.EndsWith("/add_score.php"))
			fields = new[] { "id", "name", "score", "map", "spell_1", "spell_2" };
		else
			return null;
		if (query["hash"] != Md5(string.Concat(fields.Select(f => query[f])) + key))
			return "ERROR: bad hash";
		if (path.EndsWith("/define_id.php"))
		{
			Save("id " + ++lastId + " " + query["name"]);
			return lastId.ToString();
		}
		int map, score;
		if (!int.TryParse(query["map"], out map) || !int.TryParse(query["score"], out score))
			return "ERROR: bad score";
		Save("score " + map + " " + score + " " + DateTime.Today.ToString("yyyy-MM-dd"));
		// A rank is one more than the recorded scores of that map above this one (ties share it).
		int all = 1 + scores.Count(s => s.map == map && s.score > score);
		int day = 1 + scores.Count(s => s.map == map && s.day == DateTime.Today && s.score > score);
		return all + "@" + day;
	}

	// "id N NAME" registers player N; "score MAP SCORE yyyy-MM-dd" records a score.
	static void Load(string[] f)
	{
		if (f[0] == "id") lastId = Math.Max(lastId, int.Parse(f[1]));
		else scores.Add(new Score { map = int.Parse(f[1]), score = int.Parse(f[2]), day = DateTime.Parse(f[3]) });
	}

	static void Save(string line)
	{
		Load(line.Split(' '));
		if (dataFile != null) File.AppendAllText(dataFile, line + "\n");
	}

	// AreaRankScript's getMd5Hash: the bytes of the text (UTF-8, .NET's default), lowercase hex.
	static string Md5(string input)
	{
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(input)));
	}
}
