using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Survival rounds and the online rank: AreaRankScript with the score server stand-in (a child
/// process on a free loopback port), a server that answers a fixed text, or none.</summary>
public class SurvivalTests : IDisposable
{
	Process server;
	TcpListener fixedServer;
	readonly List<string> requests = new List<string>();

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("http_proxy", null);
		if (server != null) { server.Kill(); server.WaitForExit(); }
		if (fixedServer != null) fixedServer.Stop();
	}

	static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>The game's requests go to that loopback port (WWW reads http_proxy per request).</summary>
	static void Proxy(int port) { Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port); }

	/// <summary>The score server stand-in, built with the tests, started as the README says.</summary>
	void Server()
	{
		int port = FreePort();
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "ScoreServer.dll") + " --port " + port + " --key YOUR_SECRET_KEY");
		start.RedirectStandardOutput = true;
		server = Process.Start(start);
		Assert.StartsWith("score server on", server.StandardOutput.ReadLine());
		Proxy(port);
	}

	/// <summary>A server that answers every request with that text and records the requests' paths.</summary>
	void Answer(string text)
	{
		fixedServer = new TcpListener(IPAddress.Loopback, 0);
		fixedServer.Start();
		Proxy(((IPEndPoint)fixedServer.LocalEndpoint).Port);
		new Thread(() => {
			try {
				while (true) using (TcpClient client = fixedServer.AcceptTcpClient()) {
					StreamReader reader = new StreamReader(client.GetStream());
					string line = reader.ReadLine();
					while (!string.IsNullOrEmpty(reader.ReadLine())) { }
					lock (requests) requests.Add(line.Split('?')[0]);
					byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + text.Length + "\r\nConnection: close\r\n\r\n" + text);
					client.GetStream().Write(reply, 0, reply.Length);
				}
			} catch (SocketException) { }
		}) { IsBackground = true }.Start();
	}

	/// <summary>A profile past the tutorial with these saved ints and ID (none: null), on the menu.</summary>
	static void StartMenu(string ints, string id = null)
	{
		string prefs = Game.NewPrefs();
		File.WriteAllText(prefs, "{\"ints\":{\"tuto\":1" + ints + "},\"strings\":{" + (id == null ? "" : "\"ID_PLAYER\":\"" + id + "\"") + "}}");
		Game.Start(prefs);
	}

	/// <summary>Play, survival, that map and start, as the player does: the survival level.</summary>
	static void StartSurvival(int map)
	{
		Game.Press("Button_play");
		Game.Press("Button_survival");
		Engine.Run(1);
		Game.Press("Button_map_" + map);
		Engine.Run(1);
		Game.Press("Button_start");
	}

	/// <summary>Frames, with the real time the requests need, until that holds (at most 10 s).</summary>
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++) { Engine.Step(); Thread.Sleep(10); }
		Assert.True(done());
	}

	/// <summary>Frames until that holds (at most a minute of game time).</summary>
	static void Frames(Func<bool> done)
	{
		for (int i = 0; i < 30 * 60 && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	/// <summary>Half a second of real time in frames, for a request's answer to be read.</summary>
	static void Settle()
	{
		for (int i = 0; i < 50; i++) { Engine.Step(); Thread.Sleep(10); }
	}

	static EnemyScript[] Walking()
	{
		return Engine.all.Where(o => o.activeInHierarchy && o.tag == "Enemy").Select(o => o.GetComponent<EnemyScript>()).ToArray();
	}

	/// <summary>As a player would, for that many seconds: to the nearest monster's line with the arrows, then E.</summary>
	static void Fight(float seconds)
	{
		Transform player = GameObject.Find("Player").transform;
		for (float end = Time.time + seconds; Time.time < end; ) {
			EnemyScript target = Walking().OrderBy(e => (e.transform.position - player.position).magnitude).FirstOrDefault();
			float gap = target == null ? 0 : target.transform.position.x - player.position.x;
			KeyCode key = target == null ? KeyCode.None : gap < -0.7f ? KeyCode.LeftArrow : gap > 0.7f ? KeyCode.RightArrow : KeyCode.E;
			Input.hostKeys.Add(key);
			Engine.Step();
			Input.hostKeys.Remove(key);
			Engine.Step();
		}
	}

	/// <summary>The round to its end and the end panel's results counted.</summary>
	static PanelEndScript EndPanel()
	{
		PanelEndScript end = Game.Find<PanelEndScript>("Panel_end");
		for (int i = 0; i < 30 * 200 && !end.button_next.activeSelf; i++) Engine.Step();
		Assert.True(end.button_next.activeSelf);
		return end;
	}

	[Fact]
	public void SurvivalOnMap1SpawnsWithoutEndRaisesTheDifficultyCountsTheScoreAndPostsItForTheRanks()
	{
		Server();
		StartMenu(",\"lvl\":2");
		StartSurvival(1);
		Assert.NotNull(GameObject.Find("map_survival_1"));
		Assert.Equal("Difficulty 0", Game.Text("label_wave"));
		// The first level registers the player, so the score can be posted at the end.
		Until(() => PlayerPrefs.GetString("ID_PLAYER", "-1") == "1");
		Fight(20);
		Assert.NotEqual("Difficulty 0", Game.Text("label_wave"));
		Assert.Matches("^[1-9][0-9]* x[1-9]$", Game.Text("label_score"));
		// Left alone, the monsters carry the stones away: the round ends, and the score is posted.
		PanelEndScript end = EndPanel();
		Assert.Equal(Game.Text("label_score").Split(' ')[0], end.score_survival.text);
		Until(() => end.area_rank.rank_all.text != "");
		Assert.Equal("Rank 1st", end.area_rank.rank_all.text);
		Assert.Equal("Rank 1st", end.area_rank.rank_day.text);
		Game.Stop();
	}

	[Fact]
	public void TheFirstLevelRegistersAnIdThatTheMenuShows()
	{
		Server();
		StartMenu("");
		Game.Press("Button_play");
		Game.Press("Button_normal");
		Engine.Run(1);
		Assert.Equal("ID : ERROR.", Game.Text("Label_ID"));
		Game.Press("Button_start");
		Until(() => PlayerPrefs.GetString("ID_PLAYER", "-1") == "1");
		Engine.LoadLevel("interface");
		Game.Press("Button_play");
		Game.Press("Button_normal");
		Assert.Equal("ID : 1", Game.Text("Label_ID"));
		Game.Stop();
	}

	[Fact]
	public void MapsOpenEveryFifteenWavesAndALockedOneDoesNotLoad()
	{
		StartMenu(",\"wave\":30");
		Game.Press("Button_play");
		Game.Press("Button_survival");
		string[] sprites = Enumerable.Range(1, 6).Select(i => Game.Find<UISlicedSprite>("Button_map_" + i + "/Background").spriteName).ToArray();
		Assert.Equal(new[] { "", "", "", "cadenat", "cadenat", "cadenat" }, sprites);
		Game.Press("Button_map_4");
		Assert.NotNull(GameObject.Find("menu_map"));
		Game.Press("Button_map_3");
		Assert.NotNull(GameObject.Find("menu_wave"));
		Assert.Equal(3, Game.Find<GameSettingsScript>("__GameSettings").map_survival);
		Game.Stop();
	}

	/// <summary>With a cap of one: the difficulty rises at the 7th spawn (max_monsters 14 / 2) and stays.
	/// The round is won at a level up to the difficulty; lost above it, its gold is divided by level /
	/// difficulty (96 + 42 by level past the first).</summary>
	[Theory]
	[InlineData(1, true, "96")]
	[InlineData(2, false, "69")]
	public void DifficultyRisesEveryHalfMaxMonstersSpawnsUpToItsCapAndDecidesVictory(int level, bool victory, string gold)
	{
		StartMenu(",\"lvl\":" + level);
		Engine.RegisterScene("loadinscreen", () => {
			LevelScene.Build();
			GameObject.Find("Portal").GetComponent<PortalScript>().max_difficulty = 1;
		});
		StartSurvival(1);
		Frames(() => Walking().Length >= 6);
		Assert.Equal("Difficulty 0", Game.Text("label_wave"));
		Frames(() => Walking().Length >= 7);
		Assert.Equal("Difficulty 1", Game.Text("label_wave"));
		Frames(() => Walking().Length >= 14);
		Assert.Equal("Difficulty 1", Game.Text("label_wave"));
		PanelEndScript end = EndPanel();
		Assert.Equal(victory, end.victory);
		Assert.Equal(gold, end.label_gold.text);
		Game.Stop();
	}

	/// <summary>Lost at difficulty 0 (death before the 7th spawn): the end panel still counts and shows next.</summary>
	[Fact]
	public void RoundLostAtDifficultyZeroStillEnds()
	{
		StartMenu("");
		StartSurvival(1);
		Game.Find<LifeManaScript>("life_mana").modif_life(-100);
		PanelEndScript end = EndPanel();
		Assert.False(end.victory);
		Assert.Equal("96", end.label_gold.text);
		Game.Stop();
	}

	[Fact]
	public void APlayerHitResetsTheMultiplier()
	{
		StartMenu(",\"lvl\":2");
		StartSurvival(1);
		ScoreScript score = Game.Find<ScoreScript>("survival_scr");
		for (int i = 0; i < 120 && !Game.Text("label_score").EndsWith("x2"); i++) Fight(1);
		Assert.EndsWith("x2", Game.Text("label_score"));
		GameObject.Find("Player").GetComponent<LifeCharScript>().hit(5, false, false);
		Assert.Equal(score.get_score() + " x1", Game.Text("label_score"));
		Game.Stop();
	}

	[Fact]
	public void APlayerWithAStoredIdIsNotRegisteredAgain()
	{
		Answer("5");
		StartMenu("", "7");
		Game.Press("Button_play");
		Game.Press("Button_normal");
		Game.Press("Button_start");
		Settle();
		Assert.Equal("7", PlayerPrefs.GetString("ID_PLAYER"));
		Assert.Empty(requests);
		Game.Stop();
	}

	/// <summary>The survival level of a player with that ID, its score handed to AreaRankScript as the end panel does.</summary>
	static AreaRankScript PostScore(string id)
	{
		StartMenu("", id);
		StartSurvival(1);
		AreaRankScript rank = Game.Find<AreaRankScript>("area_rank");
		rank.add_score(42);
		return rank;
	}

	[Theory]
	[InlineData("1@3", "Rank 1st", "Rank 3th")]
	[InlineData("12@0", "Rank 12th", "Not ranked")]
	public void TheRanksReadFromTheReply(string reply, string all, string day)
	{
		Answer(reply);
		AreaRankScript rank = PostScore("7");
		Until(() => rank.rank_day.text != "");
		Assert.Equal(all, rank.rank_all.text);
		Assert.Equal(day, rank.rank_day.text);
		Assert.EndsWith("/add_score.php", Assert.Single(requests));
		Game.Stop();
	}

	/// <summary>A reply that is not digits is no ID and no rank; with no ID no score is posted.</summary>
	[Fact]
	public void AReplyThatIsNotDigitsIsIgnoredAndNoScoreIsPostedWithoutAnId()
	{
		Answer("ERROR: bad hash");
		AreaRankScript rank = PostScore(null);
		Settle();
		Assert.Equal("-1", PlayerPrefs.GetString("ID_PLAYER", "-1"));
		Assert.EndsWith("/define_id.php", Assert.Single(requests));
		rank = PostScore("7");
		Settle();
		Assert.Equal(2, requests.Count);
		Assert.Equal("", rank.rank_all.text);
		Assert.Equal("", rank.rank_day.text);
		Game.Stop();
	}

	[Fact]
	public void WithTheServerDownTheRanksSayConnectionError()
	{
		Proxy(FreePort());
		AreaRankScript rank = PostScore("7");
		Until(() => rank.rank_all.text != "");
		Assert.Equal("Connection error!", rank.rank_all.text);
		Assert.Equal("Connection error!", rank.rank_day.text);
		Game.Stop();
	}
}
