/*
 * Builds T1 afresh for each test and drives it through Host in frames of 1/60 second. The game's
 * rules are checked by what is active, tagged, scored, written and played. xUnit makes a new
 * JobTests per test, so the constructor reloads the scene every time. Parallel runs are off
 * because Host, Time and Input are static and shared. Times are whole frames: Run(0.75f) is 45
 * frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {

	public JobTests()
	{
		Scenes.Register();
		Host.Begin("T1");
	}

	static void Run(float seconds)
	{
		// Rounds to whole frames and, unlike Program's Wait, keeps going after a quit.
		for(int i = 0; i < Math.Round(seconds * 60); i++) Host.Frame(1 / 60f);
	}

	/// <summary>
	/// Searches inactive objects too, unlike Program's Find.
	/// </summary>
	static T Find<T>() => Host.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	/// <summary>
	/// Throws NullReferenceException when the object is inactive or missing, since GameObject.Find
	/// then gives null.
	/// </summary>
	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	static bool Shown(string name) => GameObject.Find(name) != null;
	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	static GameControll Gc => Find<GameControll>();
	static Feiji Plane => Find<Feiji>();
	/// <summary>
	/// This is the out-of-scene template, not a live enemy. Put makes a live copy that first runs
	/// on the next Frame.
	/// </summary>
	static GameObject Diren(int i) => Gc.g_feiji_direns[i];
	static GameObject Put(GameObject prefab, float x, float y) => UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

	static void NoWaves()
	{
		// The tests that call this expect no enemies but the ones they place. The value is pushed
		// far past any test's length.
		Gc.autoBuild_feiji_diren_time = 1000;
	}

	[Fact]
	public void StartButtonLoadsT1AfterTheClick()
	{
		Host.Begin("Start");
		Find<StartConstroll>().MyStart();
		Assert.Equal(new[] { "click" }, Host.Sounds);
		// The click sound plays at once, and the load is expected between 45 and 51 frames later.
		Run(0.75f);
		Assert.Equal("Start", Host.Scene);
		Run(0.1f);
		Assert.Equal("T1", Host.Scene);
		Run(0.1f);
		Assert.Equal("1", Text("level"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void QuitButtonsEndTheProgram()
	{
		Host.Begin("Start");
		Find<ExitQuit>().ExitOrQuit();
		Assert.True(Host.quit);
		Host.Begin("T1");
		Gc.ExitQuit();
		Assert.True(Host.quit);
	}

	[Fact]
	public void EscTwiceQuitsButOnceOnlyShowsTheHint()
	{
		Host.Press(KeyCode.Escape);
		Run(1.4f);
		Assert.True(Shown("escHint"));
		Run(0.2f);
		Assert.False(Shown("escHint"));
		// This press comes after the hint has gone, so it counts as a first press again. Only the
		// next press, 30 frames later, quits.
		Host.Press(KeyCode.Escape);
		Run(0.5f);
		Assert.False(Host.quit);
		Host.Press(KeyCode.Escape);
		Run(1 / 60f);
		Assert.True(Host.quit);
	}

	[Fact]
	public void EnemyWavesComeOfTheCurrentLevelAndNotWhileABossIsUp()
	{
		// Moving the plane to x 3.5 keeps it more than 0.8 from spawns between -2.5 and 2.5, so
		// waves cannot hit it.
		Plane.transform.position = new Vector3(3.5f, -3, 0);
		Run(1 / 60f);
		var diren = Assert.Single(Tagged("diren"));
		Assert.Equal(4.3f, diren.transform.position.y);
		Run(4.1f);
		Assert.Equal(5, Tagged("diren").Length);
		Assert.All(Tagged("diren"), d => Assert.Equal("diren0(Clone)", d.name));
		Assert.All(Tagged("diren"), d => Assert.InRange(d.transform.position.x, -2.5f, 2.5f));
		// Setting the first boss score to 1 makes this AddScore bring a boss, after which no wave
		// is expected for 180 frames.
		Gc.g_score_bossarray[0] = 1;
		Gc.AddScore();
		Run(3);
		Assert.Empty(Tagged("diren"));
	}

	[Fact]
	public void TheLeftStickSteersThePlane()
	{
		NoWaves();
		// The stick clamps (2, 0) to (1, 0). After 60 frames the plane is expected one unit to the
		// right.
		GameObject.Find("left").GetComponent<SimpleTouchController>().Drag(new Vector2(2, 0));
		Run(1);
		Assert.Equal(1, Plane.transform.position.x, 2);
		Assert.Equal(-3, Plane.transform.position.y, 2);
		GameObject.Find("left").GetComponent<SimpleTouchController>().Release();
		Run(1);
		Assert.Equal(1, Plane.transform.position.x, 2);
	}

	[Fact]
	public void ThePlaneFiresStraightUpEveryFireTime()
	{
		NoWaves();
		Run(1);
		Assert.Equal(3, Tagged("zhidan").Length);
		Assert.All(Tagged("zhidan"), z => Assert.Equal(0, z.transform.position.x));
		Assert.Equal(3, Host.Sounds.Count(s => s == "射击"));
	}

	[Fact]
	public void EnemyPlanesFlyDownFireByLevelAndDieFromHits()
	{
		NoWaves();
		for(int i = 0; i < 3; i++) Put(Diren(i), i * 2 - 2, 4.3f);
		Run(0.75f);
		Assert.All(Tagged("diren"), d => Assert.True(d.transform.position.y < 4));
		// Rounding x / 2 sorts the bullets into the columns -1, 0 and 1. Counts of 1, 2 and 3
		// match shot kinds level1 to level3.
		var bullets = Tagged("zhidan_diren").GroupBy(b => Math.Round(b.transform.position.x / 2)).OrderBy(g => g.Key).ToArray();
		Assert.Equal(new[] { 1, 2, 3 }, bullets.Select(g => g.Count()));
		Assert.Equal(3, bullets[2].Select(b => b.transform.position.x).Distinct().Count());

		var zhidan = Plane.g_zhidan.gameObject;
		// Index 2 is the diren2 copy, because Tagged keeps Host.Objects order, which is Put order.
		var strong = Tagged("diren")[2];
		Put(zhidan, strong.transform.position.x, strong.transform.position.y);
		Run(1 / 60f);
		Assert.Equal(2, strong.GetComponent<Feiji_diren>().hp);
		Assert.Equal(new Color(1, 0.5f, 0.5f), strong.GetComponent<SpriteRenderer>().color);
		Assert.Contains("击中", Host.Sounds);
		Run(0.15f);
		Assert.Equal(Color.white, strong.GetComponent<SpriteRenderer>().color);

		// The diren0 copy has hp 1, so one hit removes it, leaves an explosion copy and scores 1.
		var weak = Tagged("diren")[0];
		Put(zhidan, weak.transform.position.x, weak.transform.position.y);
		Run(1 / 60f);
		Assert.Equal(2, Tagged("diren").Length);
		Assert.Contains(Host.Objects, o => o.name == "爆炸(Clone)");
		Assert.Equal("1", Text("score"));
	}

	[Fact]
	public void APowerUpFallsOntoThePlaneAndSpreadsItsFire()
	{
		NoWaves();
		Put(Gc.g_levelObj, 0, -1);
		Run(1.5f);
		Assert.Empty(Tagged("level"));
		Assert.Contains("获得道具", Host.Sounds);
		Assert.Contains(Plane.gameObject, Host.Objects);
		Run(0.4f);
		// Shots below -1.5 are those near the plane at y -3. After the pickup, one is expected
		// straight up and two leaning outwards.
		var spread = Tagged("zhidan").Where(z => z.transform.position.y < -1.5f).Select(z => z.transform.position.x).OrderBy(x => x).ToArray();
		Assert.Equal(3, spread.Length);
		Assert.True(spread[0] < -0.05f && spread[1] == 0 && spread[2] > 0.05f);
	}

	[Fact]
	public void BossesComeAtTheirScoresFireByKindAndLeadToVictory()
	{
		NoWaves();
		Plane.transform.position = new Vector3(3.5f, -3, 0);
		// A score of 3 per round comes from two AddScore calls and one kill, so each threshold
		// falls on a round's second call. Scores 1, 2 bring the first boss, its kill makes 3, then
		// 4, 5 bring the second.
		Gc.g_score_bossarray = new[] { 2, 5, 8, 11, 14 };
		Put(Diren(0), 0, 4);
		Run(1 / 60f);
		for(int i = 0; i < 5; i++)
		{
			Gc.AddScore();
			Assert.Null(Find<Boss1>());
			Gc.AddScore();
			var boss = Find<Boss1>();
			Assert.Equal((bossEnum)i, boss.g_bossEnum);
			Assert.Contains("boss入场", Host.Sounds);
			Run(1.9f);
			Assert.True(Shown("bossTip"));
			Assert.Empty(Tagged("diren"));
			Assert.Empty(Tagged("zhidan"));
			Run(0.2f);
			Assert.False(Shown("bossTip"));

			Host.Sounds.Clear();
			while(!Host.Sounds.Any(s => s == "boss发射" || s.StartsWith("激光"))) Run(1 / 60f);
			Assert.True(boss.transform.position.y < boss.moveToY);
			var bullets = Tagged("zhidan_diren").Select(b => b.transform.position.x).OrderBy(x => x).ToArray();
			bool twin = i == 1 || i == 2;
			Assert.Equal(twin ? 2 : 1, bullets.Length);
			// Bosses 2 and 3 are expected to fire twin shots 1.2 apart; the others fire one.
			Assert.Equal(twin ? 1.2f : 0, bullets.Last() - bullets[0], 3);
			float min = 0, max = 0;
			for(int f = 0; f < 300; f++)
			{
				Run(1 / 60f);
				min = Math.Min(min, boss.transform.position.x);
				max = Math.Max(max, boss.transform.position.x);
			}
			Assert.Equal(-1.5f, min, 1);
			Assert.Equal(1.5f, max, 1);
			if(i == 4)
			{
				Host.Sounds.Clear();
				while(!Host.Sounds.Contains("激光2")) Run(1 / 60f);
				Run(0.1f);
				var gatling = Assert.Single(Tagged("zhidan_diren")).transform.position;
				Assert.Equal(boss.transform.position.x, gatling.x);
			}

			boss.hp = 1;
			Put(Plane.g_zhidan.gameObject, boss.transform.position.x, boss.transform.position.y);
			Run(1 / 60f);
			Assert.Null(Find<Boss1>());
			Assert.Contains("爆炸boss", Host.Sounds);
			Assert.Equal(((i + 1) * 3).ToString(), Text("score"));
			Assert.Equal(Math.Min(i + 2, 5).ToString(), Text("level"));
			Run(3.5f);
			// Each kill is expected to fade that boss's background and to cut the wave interval by
			// 0.12.
			if(i < 4) Assert.True(GameObject.Find("bg" + i).GetComponent<SpriteRenderer>().color.a < 0.1f);
			if(i < 4) Assert.Equal(1000 - 0.12f * (i + 1), Gc.autoBuild_feiji_diren_time, 3);
		}
		Assert.True(Shown("success"));
		Assert.False(Shown("stop"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AnEnemyOrItsBulletOnThePlaneEndsTheGame()
	{
		// The array is built before the loop, so both templates come from the constructor's scene.
		// Put still adds each copy to the scene that Begin has just loaded.
		foreach(var enemy in new[] { Diren(0), Diren(0).GetComponent<Feiji_diren>().g_zhidan_diren.gameObject })
		{
			Host.Begin("T1");
			NoWaves();
			Put(enemy, 0, -3);
			Run(1 / 60f);
			Assert.Null(Find<Feiji>());
			Assert.Contains("爆炸角色", Host.Sounds);
			Assert.False(Shown("stop"));
			// Game over is expected between 114 and 126 frames after the crash, and the time text
			// then stops.
			Run(1.9f);
			Assert.False(Shown("gameOver"));
			Run(0.2f);
			Assert.True(Shown("gameOver"));
			Assert.Contains("失败gameover", Host.Sounds);
			string time = Text("time");
			Run(1);
			Assert.Equal(time, Text("time"));
		}
	}

	[Fact]
	public void PauseStopsTimeWavesAndFireUntilPlay()
	{
		Run(0.5f);
		Gc.Stop();
		Assert.True(Shown("play"));
		int direns = Tagged("diren").Length, zhidans = Tagged("zhidan").Length;
		Run(2);
		Assert.Equal(direns, Tagged("diren").Length);
		Assert.Equal(zhidans, Tagged("zhidan").Length);
		Gc.Play();
		Assert.False(Shown("play"));
		Run(1);
		Assert.True(Tagged("zhidan").Length > zhidans);
	}

	[Fact]
	public void RestartGivesAFreshT1()
	{
		var old = Gc;
		old.AddScore();
		old.Stop();
		old.Restart();
		Run(0.5f);
		Assert.NotSame(old, Gc);
		Assert.Equal("1", Text("level"));
		Assert.Equal("0", Text("score"));
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual("0.00", Text("time"));
	}

	[Fact]
	public void TheBombClearsWhatItCoversAndWaitsForItsCooldown()
	{
		NoWaves();
		// An hp 3 enemy, an hp 1 enemy and an enemy shot are placed for the bomb.
		var strong = Put(Diren(2), 1, 0).GetComponent<Feiji_diren>();
		Put(Diren(0), -1, 2);
		Put(Diren(0).GetComponent<Feiji_diren>().g_zhidan_diren.gameObject, 0, 1);
		Run(1 / 60f);
		var bar = Find<Jinenglan>();
		bar.OnClickCd();
		// One frame after the click the hp 3 enemy is down to 2. A frame later all three are gone,
		// for a score of 1.
		Run(1 / 60f);
		Assert.Equal(2, strong.hp);
		Run(1 / 60f);
		Assert.Empty(Tagged("diren"));
		Assert.Empty(Tagged("zhidan_diren"));
		Assert.Equal("1", Text("score"));
		Run(1);
		// Fill is 0.8 after 60 frames and 0 after five seconds in all, and a click before then
		// adds no bomb.
		Assert.Equal(0.8f, bar.g_image.fillAmount, 1);
		Assert.Empty(Tagged("dajineng"));
		bar.OnClickCd();
		Assert.Empty(Tagged("dajineng"));
		Run(4);
		Assert.Equal(0, bar.g_image.fillAmount);
		bar.OnClickCd();
		Assert.Single(Tagged("dajineng"));
	}

	[Fact]
	public void BackgroundsMoveDownUntilMinusEight()
	{
		var bg = GameObject.Find("bg1").transform;
		Run(1);
		// 60 frames move the background down 0.02. From -7.99 it should stop at -8, give or take
		// one step.
		Assert.Equal(-0.02f, bg.position.y, 3);
		bg.position = new Vector3(0, -7.99f, 0);
		Run(2);
		Assert.InRange(bg.position.y, -8.02f, -8f);
	}

	[Fact]
	public void TheTimeTextCountsSeconds()
	{
		Run(1.5f);
		Assert.Equal("1.50", Text("time"));
	}

	[Fact]
	public void TouchInfoShowsBothSticks()
	{
		GameObject.Find("right").GetComponent<SimpleTouchController>().Drag(new Vector2(0.5f, -0.25f));
		Run(1 / 60f);
		Assert.Equal("Left Touch:\nx: 0\ny: 0", Text("leftText"));
		Assert.Equal("Right Touch:\nx: 0.5\ny: -0.25", Text("rightText"));
	}

	[Fact]
	public void TheCameraAspectIsSet()
	{
		Run(1 / 60f);
		Assert.Equal(1.78f, Find<Camera>().aspect);
	}
}
