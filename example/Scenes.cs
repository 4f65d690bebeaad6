// The host's part: what the scene files of the menu and of "T1" would hold, built in code.
// Missing art is a blank SpriteRenderer.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	public static void Register()
	{
		Host.Register("Start", Menu);
		Host.Register("T1", T1);
	}

	/// <summary>
	/// Objects made with inScene false stay out of Host.Objects. They get no frames, collisions or
	/// Find hits and serve only as templates for Instantiate.
	/// </summary>
	static GameObject Go(string name, string tag = "Untagged", bool inScene = true, bool active = true)
	{
		var obj = new GameObject(name) { tag = tag };
		obj.SetActive(active);
		if(inScene) Host.Add(obj);
		return obj;
	}

	/// <summary>
	/// Host.Collide treats two boxes as touching when twice the centre distance on each axis is at
	/// most their summed sizes. So a 0.8 plane and a 0.2 shot meet when their centres are within
	/// 0.5 of each other horizontally.
	/// </summary>
	static GameObject Prefab(string name, string tag, float w, float h)
	{
		var obj = Go(name, tag, false);
		obj.AddComponent<SpriteRenderer>();
		obj.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
		return obj;
	}

	static void Menu()
	{
		var start = Go("start").AddComponent<StartConstroll>();
		start.g_click_audio = Go("click").AddComponent<AudioSource>();
		Go("quit").AddComponent<ExitQuit>();
	}

	static void T1()
	{
		var cam = Go("Main Camera");
		var gc = cam.AddComponent<GameControll>();
		cam.AddComponent<Test>().mainCamera = cam.AddComponent<Camera>();
		// AudioSource.Play records the object's name, so these names are the entries that Program
		// and the tests find in Host.Sounds.
		foreach(var sound in new[] { "失败gameover", "boss入场", "boss发射", "激光", "激光2", "爆炸boss", "击中", "射击", "爆炸角色", "获得道具", "脉冲", "敌人开枪", "爆炸小兵" })
			Go(sound).AddComponent<AudioSource>();
		for(int i = 0; i < 5; i++)
		{
			var bg = Go("bg" + i);
			bg.AddComponent<SpriteRenderer>();
			bg.AddComponent<Bg>();
		}
		// GameObject.Find sees only active objects already in the scene, so this lookup must come
		// after the loop above.
		gc.g_bg = GameObject.Find("bg0");

		var explosion = Go("爆炸", "Untagged", false);
		explosion.AddComponent<SpriteRenderer>();
		var zhidan = Prefab("zhidan", "zhidan", 0.2f, 0.4f).AddComponent<Zhidan>();
		var zhidan_diren = Prefab("zhidan_diren", "zhidan_diren", 0.2f, 0.4f).AddComponent<Zhidan_diren>();
		// Boss shots share the zhidan_diren tag, so any count by that tag includes them.
		var zhidan_boss = Prefab("zhidan_boss", "zhidan_diren", 0.3f, 0.5f).AddComponent<Zhidan_diren>();
		var gatling = Prefab("zhidan_boss5", "zhidan_diren", 0.4f, 1f).AddComponent<Zhidan_diren>();
		gatling.g_zhidanEnum = zhidanEnum.level5;
		gc.g_feiji_direns = new GameObject[5];
		gc.g_feiji_boss_direns = new GameObject[5];
		for(int i = 0; i < 5; i++)
		{
			var diren = Prefab("diren" + i, "diren", 0.8f, 0.8f).AddComponent<Feiji_diren>();
			// Index i gives hp i + 1 and shot kind i % 3. So diren2 has hp 3 and level3 shots,
			// while diren3 goes back to level1.
			diren.hp = i + 1;
			diren.g_zhidanEnum = (zhidanEnum)(i % 3);
			diren.g_zhidan_diren = zhidan_diren;
			diren.g_destroyGameObj = explosion;
			gc.g_feiji_direns[i] = diren.gameObject;

			var boss = Prefab("boss" + (i + 1), "boss", 2f, 1.5f).AddComponent<Boss1>();
			boss.g_bossEnum = (bossEnum)i;
			boss.g_zhidan_boss1 = i == 4 ? gatling : zhidan_boss;
			// The field is looked up with NonPublic only. A public field of that name would not be
			// found, and SetValue would then throw on the null.
			typeof(Boss1).GetField("g_destroyGameObj", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(boss, explosion);
			gc.g_feiji_boss_direns[i] = boss.gameObject;
		}
		var bomb = Go("dajineng", "dajineng", false);
		bomb.AddComponent<Dajineng>();
		bomb.AddComponent<BoxCollider>().size = new Vector3(6, 12, 1);
		gc.g_levelObj = Prefab("level", "level", 0.6f, 0.6f);
		gc.g_levelObj.AddComponent<Level>();

		var left = Go("left").AddComponent<SimpleTouchController>();
		var feiji = Prefab("feiji", "feiji", 0.8f, 0.8f);
		// The plane is built as a template and then added by hand, so it is in the scene from the
		// first frame.
		Host.Add(feiji);
		feiji.transform.position = new Vector3(0, -3, 0);
		feiji.AddComponent<Rigidbody>();
		var f = feiji.AddComponent<Feiji>();
		f.g_zhidan = zhidan;
		f.g_quanpinGameObject = bomb;
		f.g_destroyGameObj = explosion;
		f.g_gameControll = gc;
		f.g_simpleTouchController = left;

		var info = Go("info").AddComponent<InfoTouches>();
		info.leftController = left;
		info.rightController = Go("right").AddComponent<SimpleTouchController>();
		info.leftText = Go("leftText").AddComponent<Text>();
		info.rightText = Go("rightText").AddComponent<Text>();
		// The power-up template is also named level but is out of the scene, so
		// GameObject.Find("level") returns this text object.
		gc.IndexTextGameObject = Go("level");
		gc.IndexTextGameObject.AddComponent<Text>();
		gc.g_scoreGameObject = Go("score");
		gc.g_scoreGameObject.AddComponent<Text>().text = "0";
		var time = Go("time");
		time.AddComponent<Text>();
		time.AddComponent<TimeText>();
		var bar = Go("jinenglan").AddComponent<Jinenglan>();
		bar.g_image = bar.gameObject.AddComponent<Image>();
		bar.g_feiji = f;
		// Hidden objects start inactive, so Find and the shown list miss them until the game
		// activates them.
		gc.playButtomGameObject = Go("play", active: false);
		gc.stopButtomGameObject = Go("stop");
		gc.gameOverGameObject = Go("gameOver", active: false);
		gc.sucessOverGameObject = Go("success", active: false);
		gc.exitOverGameObject = Go("escHint", active: false);
		gc.g_tip = Go("bossTip", active: false);
		gc.randomX1 = -2.5f;
		gc.randomX2 = 2.5f;
	}
}
