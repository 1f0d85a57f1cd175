// A plain stand-in of the game's server, not the server itself: a small HTTP server that answers the
// URLs RankManager and GUIShop build (accounts, records, rankings, hearts and oil), kept in memory and
// seeded from a records file. The game's URLs name its host; requests reach this server through the
// http_proxy setting, so they carry the whole URL.
//
// Records file, a line each ('#' starts a comment):
//   account NICK PASSWORD-MD5
//   record NICK THEME STAGE LAPTIME MEDALS      (THEME 1 to 5, LAPTIME in hundredths of a second)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer
{
	class Record
	{
		public string nick;
		public int theme;
		public int stage;
		public int lapTime;
		public int medals;
	}

	Dictionary<string, string> accounts = new Dictionary<string, string>();
	Dictionary<string, string> guests = new Dictionary<string, string>();
	List<Record> records = new List<Record>();
	Dictionary<string, int> hearts = new Dictionary<string, int>();
	Dictionary<string, int> oil = new Dictionary<string, int>();
	HttpListener listener;

	public GameServer(string recordsFile)
	{
		foreach(string line in File.ReadAllLines(recordsFile))
		{
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if(w.Length == 3 && w[0] == "account")
			{
				accounts[w[1]] = w[2];
			}
			else if(w.Length == 6 && w[0] == "record")
			{
				AddRecord(w[1], int.Parse(w[2]), int.Parse(w[3]), int.Parse(w[4]), int.Parse(w[5]));
			}
		}
	}

	void AddRecord(string nick, int theme, int stage, int lapTime, int medals)
	{
		if(!accounts.ContainsKey(nick))
		{
			accounts[nick] = string.Empty;
		}
		records.Add(new Record { nick = nick, theme = theme, stage = stage, lapTime = lapTime, medals = medals });
	}

	public void Start(int port)
	{
		listener = new HttpListener();
		// Proxied requests name the game's host: take any host on this port.
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		HttpListener l = listener;
		new Thread(() => Serve(l)) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	void Serve(HttpListener l)
	{
		while(l.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = l.GetContext();
			}
			catch(Exception)
			{
				return;
			}
			string answer;
			lock(this)
			{
				answer = Answer(Path.GetFileName(context.Request.Url.AbsolutePath), context.Request.QueryString);
			}
			Console.WriteLine(context.Request.Url + " -> " + (answer == null ? "404" : answer.Length < 80 ? answer : answer.Substring(0, 80) + "..."));
			context.Response.StatusCode = answer == null ? 404 : 200;
			byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	// The answer to one URL; null where there is none.
	string Answer(string page, System.Collections.Specialized.NameValueCollection q)
	{
		string id = q["id"] ?? string.Empty;
		string pw = q["pw"] ?? string.Empty;
		switch(page)
		{
		case "Login.aspx":
			return pw.Length > 0 && accounts.ContainsKey(id) && accounts[id] == pw ? "0" : "1";
		case "Guest.aspx":
			string device = q["device"] ?? string.Empty;
			if(!guests.ContainsKey(device))
			{
				int n = accounts.Count + 1;
				while(accounts.ContainsKey("Guest" + n))
				{
					n++;
				}
				guests[device] = "Guest" + n;
				accounts["Guest" + n] = string.Empty;
			}
			return guests[device];
		case "CreateAccount.aspx":
			if(id.Length == 0 || accounts.ContainsKey(id))
			{
				return "1";
			}
			accounts[id] = pw;
			return "0";
		case "CreatePassword.aspx":
			if(!accounts.ContainsKey(id) || pw.Length == 0)
			{
				return "1";
			}
			accounts[id] = pw;
			return "0";
		case "TotalData.aspx":
			string nick = q["nick"];
			List<Record> own = records.Where(r => r.nick == nick).ToList();
			List<object> rows = own.Select(r => (object)new { nick = r.nick, theme = r.theme, stage = r.stage, lapTime = r.lapTime, medals = r.medals }).ToList();
			// The last row holds the player's totals.
			rows.Add(new { nick = nick, theme = 0, stage = 0, lapTime = own.Sum(r => r.lapTime), medals = own.Sum(r => r.medals) });
			return JsonSerializer.Serialize(rows);
		case "TotalUser.aspx":
			return accounts.Count.ToString();
		case "RankWithNick.aspx":
			List<object[]> ranking = Ranking();
			int mine = ranking.FindIndex(r => (string)r[1] == q["nick"]);
			return RankRows(ranking, Math.Max(0, mine - 4));
		case "TopRank.aspx":
			return RankRows(Ranking(), (Math.Max(1, int.Parse(q["page"] ?? "1")) - 1) * 10);
		case "StageRank.aspx":
			int theme = int.Parse(q["theme"] ?? "1");
			return JsonSerializer.Serialize(records.Where(r => r.theme == theme).GroupBy(r => r.stage).OrderBy(g => g.Key)
				.Select(g => g.OrderBy(r => r.lapTime).First()).Select(r => new { stage = r.stage, nick = r.nick, lapTime = r.lapTime }));
		case "BuyHeart.aspx":
			return Add(hearts, id, int.Parse(q["count"] ?? "0"));
		case "BuyOil.aspx":
			return Add(oil, id, int.Parse(q["count"] ?? "0"));
		case "UseOil.aspx":
			int count = int.Parse(q["count"] ?? "1");
			return oil.GetValueOrDefault(id) < count ? "-1" : Add(oil, id, -count);
		}
		return null;
	}

	static string Add(Dictionary<string, int> counts, string id, int count)
	{
		counts[id] = counts.GetValueOrDefault(id) + count;
		return counts[id].ToString();
	}

	// Players with records, by medals (most first), then total lap time (least first): rank, nick, medals, lap time.
	List<object[]> Ranking()
	{
		return records.GroupBy(r => r.nick)
			.Select(g => new object[] { 0, g.Key, g.Sum(r => r.medals), g.Sum(r => r.lapTime) })
			.OrderByDescending(r => (int)r[2]).ThenBy(r => (int)r[3]).ThenBy(r => (string)r[1], StringComparer.Ordinal).ToList();
	}

	static string RankRows(List<object[]> ranking, int from)
	{
		return JsonSerializer.Serialize(Enumerable.Range(from, Math.Max(0, Math.Min(10, ranking.Count - from)))
			.Select(i => new { rank = i + 1, nick = ranking[i][1], medals = ranking[i][2], lapTime = ranking[i][3] }));
	}

	static void Main(string[] args)
	{
		if(args.Length != 2)
		{
			Console.WriteLine("usage: Server PORT RECORDS-FILE");
			return;
		}
		GameServer server = new GameServer(args[1]);
		server.Start(int.Parse(args[0]));
		Console.WriteLine("game server stand-in on port " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}
}
