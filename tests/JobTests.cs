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
}
