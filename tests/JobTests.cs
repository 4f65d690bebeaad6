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
		for(int i = 0; i < Math.Round(seconds * 60); i++) Host.Frame(1 / 60f);
	}

	static T Find<T>() => Host.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	static bool Shown(string name) => GameObject.Find(name) != null;
	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	static GameControll Gc => Find<GameControll>();
	static Feiji Plane => Find<Feiji>();
	static GameObject Diren(int i) => Gc.g_feiji_direns[i];
	static GameObject Put(GameObject prefab, float x, float y) => UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

	static void NoWaves()
	{
		Gc.autoBuild_feiji_diren_time = 1000;
	}

	[Fact]
	public void StartButtonLoadsT1AfterTheClick()
	{
		Host.Begin("Start");
		Find<StartConstroll>().MyStart();
		Assert.Equal(new[] { "click" }, Host.Sounds);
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
		Plane.fireTime = 1000;
		Run(1 / 60f);
		var diren = Assert.Single(Tagged("diren"));
		Assert.Equal(4.3f, diren.transform.position.y);
		Run(4.1f);
		Assert.Equal(5, Tagged("diren").Length);
		Assert.All(Tagged("diren"), d => Assert.Equal("diren0(Clone)", d.name));
		Assert.All(Tagged("diren"), d => Assert.InRange(d.transform.position.x, -2.5f, 2.5f));
		Gc.g_score_bossarray[0] = 1;
		Gc.AddScore();
		Run(3);
		Assert.Empty(Tagged("diren"));
	}

	[Fact]
	public void TheLeftStickSteersThePlane()
	{
		NoWaves();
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
		var bullets = Tagged("zhidan_diren").GroupBy(b => Math.Round(b.transform.position.x / 2)).OrderBy(g => g.Key).ToArray();
		Assert.Equal(new[] { 1, 2, 3 }, bullets.Select(g => g.Count()));
		Assert.Equal(3, bullets[2].Select(b => b.transform.position.x).Distinct().Count());

		var zhidan = Plane.g_zhidan.gameObject;
		var strong = Tagged("diren")[2];
		Put(zhidan, strong.transform.position.x, strong.transform.position.y);
		Run(1 / 60f);
		Assert.Equal(2, strong.GetComponent<Feiji_diren>().hp);
		Assert.Equal(new Color(1, 0.5f, 0.5f), strong.GetComponent<SpriteRenderer>().color);
		Assert.Contains("击中", Host.Sounds);
		Run(0.15f);
		Assert.Equal(Color.white, strong.GetComponent<SpriteRenderer>().color);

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
		var spread = Tagged("zhidan").Where(z => z.transform.position.y < -1.5f).Select(z => z.transform.position.x).OrderBy(x => x).ToArray();
		Assert.Equal(3, spread.Length);
		Assert.True(spread[0] < -0.05f && spread[1] == 0 && spread[2] > 0.05f);
	}
}
