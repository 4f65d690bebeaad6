/*
 * Runs one play session: it spawns random regular enemies on a timer, keeps the score, and when
 * the score reaches the current stage's threshold it clears the field and spawns that stage's
 * boss. Enemies call AddScore when they die, and a dying boss also calls AddCurrIndex, which
 * advances the stage, fades the background and later clears isBoss so spawning resumes at a
 * shorter interval. The run or paused state is shared through StaticUtil, which the player ship
 * reads before firing, while Time.timeScale drives pause, win and loss. Pressing Escape twice
 * within 1.5 real seconds quits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameControll : MonoBehaviour {

	[SerializeField]
	public GameObject g_levelObj,g_bg;
	//飞机敌人数组、游戏背景、敌人数组
	[SerializeField]
	public GameObject g_tip;
	//Boss数组
	[SerializeField]
	public GameObject[] g_feiji_direns,g_feiji_boss_direns;
	/// <summary>
	/// currIndex is the zero-based stage; it picks the enemy pool range, the boss prefab and the
	/// boss score threshold, and is shown to the player as currIndex+1.
	/// </summary>
	private int currIndex = 0,g_score;
	public GameObject IndexTextGameObject,g_scoreGameObject;
	//随机出现飞机敌人出现点
	[SerializeField]
	public float randomX1,randomX2;
	//暂停按钮、播放按钮
	public GameObject playButtomGameObject,stopButtomGameObject;
	//游戏失败，成功，退出
	public GameObject gameOverGameObject,sucessOverGameObject,exitOverGameObject;
	//按两次esc退出
	bool isExit = false,isBoss = false;
	//得分达到对应值时生成Boss
	[SerializeField]
	public int[] g_score_bossarray = {10,20,300,400,500};
	/// <summary>
	/// bossx is never assigned in this class, so bosses spawn at x 0; y is the spawn height of
	/// regular enemies and bossy that of bosses.
	/// </summary>
	float bossx,y = 4.3f,bossy = 4.3f;

	//随机数等于该值时掉落道具
	[SerializeField]
	public int randNum = 10;

	[SerializeField]
	public float autoBuild_feiji_diren_time = 1;//在Inspector随时控制
	/// <summary>
	/// With the default interval of 1, starting at 1 makes the first enemy appear on the first
	/// frame.
	/// </summary>
	float currAutoBuild_feiji_diren_time = 1;//飞机敌人累积时间
	private AudioSource g_audio_gameover,g_audio_bossPut;

	// Use this for initialization
	void Start () {
		StaticUtil.setState(stateEnum.run);
		// GameObject.Find looks these sources up by name, so the scene must contain active objects
		// with exactly these names or GetComponent fails.
		g_audio_gameover = GameObject.Find("失败gameover").GetComponent<AudioSource>();
		g_audio_bossPut = GameObject.Find("boss入场").GetComponent<AudioSource>();

		IndexTextGameObject.GetComponent<Text>().text = (currIndex+1).ToString();
	}
	
	// Update is called once per frame
	void Update () {

		currAutoBuild_feiji_diren_time += Time.deltaTime;
		
		//生成飞机敌人
		if(currAutoBuild_feiji_diren_time >=autoBuild_feiji_diren_time
			&& !isBoss)
		{
			Vector3 v3 = new Vector3(Random.Range(randomX1,randomX2),y,0);
			// Integer Random.Range excludes its maximum, so the pool grows with the stage: stage 0
			// picks only element 0, stage 2 picks from 0 to 2, and the array needs more than
			// currIndex entries.
			GameObject obj = g_feiji_direns[Random.Range(0,currIndex+1)];
			Instantiate(obj,v3,Quaternion.identity);

			// The timer resets to 0 rather than subtracting the interval, so any overshoot is
			// dropped.
			currAutoBuild_feiji_diren_time = 0;
		}

		//按两次esc退出
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// A second Escape while isExit is still true, within the 1.5 second window, quits.
			if(isExit){
				ExitQuit();
			}else{
				isExit = true;
				exitOverGameObject.SetActive(true);
				StartCoroutine(IEnumeratorExit());
			}
		}

	}

	#region 与UI按钮对应方法
	//播放
	public void Play()
	{

		Time.timeScale = 1;
		StaticUtil.setState(stateEnum.run);
		playButtomGameObject.SetActive(false);
	}
	//暂停
	public void Stop()
	{
		// The loding state also stops the ship from firing and blocks Quanpin.
		Time.timeScale = 0;
		StaticUtil.setState(stateEnum.loding);
		playButtomGameObject.SetActive(true);
	}
	#endregion


	//失败！游戏结束
	public void GameOver()
	{
		StartCoroutine(GameOverIEnumerator());
	}

	//胜利，通过五组！
	public void Sucess()
	{
		Time.timeScale = 0;
		StaticUtil.setState(stateEnum.loding);
		sucessOverGameObject.SetActive(true);
		//暂停禁用掉
		stopButtomGameObject.SetActive(false);
	}
	//失败，游戏结束！
	IEnumerator GameOverIEnumerator()
	{
		stopButtomGameObject.SetActive(false);
		// WaitForSeconds uses scaled time, so a pause during these 2 seconds delays the game over
		// screen.
		yield return new WaitForSeconds(2);
		g_audio_gameover.Play();
		Time.timeScale = 0;
		gameOverGameObject.SetActive(true);
	}
	//重新开始！
	public void Restart()
	{
		SceneManager.LoadScene("T1");
		// timeScale is global and persists across scene loads, so it must be set back to 1 after a
		// pause, win or loss set it to 0.
		Time.timeScale = 1;
	}
	//退出游戏
	public void ExitQuit()
	{
		Application.Quit();
	}

//加分，如果加到需要出现Boss的得分，则生成boss
	public void AddScore()
	{
		g_score++;
		g_scoreGameObject.GetComponent<Text>().text = g_score.ToString();
		// Score rises by one per call, so each threshold is hit exactly; with the defaults, score
		// 10 in stage 0 brings the first boss, its kill makes 11 and moves to stage 1, whose boss
		// comes at 20.
		if(g_score == g_score_bossarray[currIndex])
		{
			// isBoss stops the Update spawner until IEnumeratorAddCurrIndex clears it.
			isBoss = true;
			//清场之前出现
			ClearDiren();
			CreateBoss();

			//闪烁一下
			StartCoroutine(BGColorChange(6));

			//闪烁一下底部提醒
			StartCoroutine(ShowTip());
		}
	}
	/// <summary>
	/// Each cycle tints red then white for 0.2 s each, so 6 cycles flash for 2.4 seconds.
	/// </summary>
	IEnumerator BGColorChange(int times)
	{
		for(int i=0;i<times;i++)
		{
			g_bg.GetComponent<SpriteRenderer>().color = new Color(1,0.4f,0.4f);
			yield return new WaitForSeconds(0.2f);
			g_bg.GetComponent<SpriteRenderer>().color = Color.white;
			yield return new WaitForSeconds(0.2f);
		}
	}
	IEnumerator ShowTip()
	{
		// The ship stops firing for the 2 seconds the tip is shown.
		StaticUtil.setState(stateEnum.loding);
		g_tip.SetActive(true);
		yield return new WaitForSeconds(2);
		g_tip.SetActive(false);
		StaticUtil.setState(stateEnum.run);
	}
	//清场
	public void ClearDiren()
	{
		// Regular enemies, enemy bullets and player bullets are all removed by tag; Destroy takes
		// effect at the end of the frame.
		GameObject[] direns = GameObject.FindGameObjectsWithTag("diren");
		GameObject[] zhidan_direns = GameObject.FindGameObjectsWithTag("zhidan_diren");
		GameObject[] zhidans = GameObject.FindGameObjectsWithTag("zhidan");
		for(int i=0;i<direns.Length;i++)
		{
			Destroy(direns[i]);
		}
		for(int i=0;i<zhidan_direns.Length;i++)
		{
			Destroy(zhidan_direns[i]);
		}
		for(int i=0;i<zhidans.Length;i++)
		{
			Destroy(zhidans[i]);
		}

	}

	//生成Boss
	public void CreateBoss()
	{
		Vector3 v3 = new Vector3(bossx,bossy,0);
		// The boss prefab array needs one entry per stage, indexed like the score thresholds.
		Instantiate(g_feiji_boss_direns[currIndex],v3,Quaternion.identity);
		g_audio_bossPut.Play();
	}
	//加等级
	public void AddCurrIndex()
	{
		currIndex++;
		// Five stages in all: the fifth boss kill makes currIndex 5 and wins the game.
		if(currIndex>=5)
		{
			//通过五组！游戏胜利！
			Sucess();

		}else{
			IndexTextGameObject.GetComponent<Text>().text = (currIndex+1).ToString();
			StartCoroutine(IEnumeratorAddCurrIndex());
		}

	}
	#region 月球属性
	public void RandomDaoju(Vector3 v3)
	{
		// Integer Random.Range(1,20) yields 1 to 19, so the default randNum 10 drops an item 1
		// time in 19, and a value outside 1 to 19 never does.
		int num = Random.Range(1,20);
		if(num == randNum){
			GameObject obj = Instantiate(g_levelObj,v3,Quaternion.identity);
			// An uncollected item is removed after 12 seconds.
			Destroy(obj,12);
		}
	}
	#endregion
	IEnumerator IEnumeratorAddCurrIndex()
	{
		// Timeline after a boss dies: 2 s wait, then the fade starts, and 1 s later spawning
		// resumes with an interval 0.12 s shorter, e.g. 1 becomes 0.88, then 0.76.
		yield return new WaitForSeconds(2);
		//过一会执行淡入效果
		StartCoroutine(HideBg(1));
		//过一会消除禁锢的变量
		yield return new WaitForSeconds(1);
		isBoss = false;
		//控制加速敌人生成速度
		autoBuild_feiji_diren_time -= 0.12f;
	}
	//背景切换淡出重置
	IEnumerator HideBg(float num)
	{
		// Each call waits 0.1 s, sets alpha to num and starts the next call with num minus 0.1, so
		// a fade from 1 takes about 11 steps.
		yield return new WaitForSeconds(0.1f);
		if(num>=0)
		{
			g_bg.GetComponent<SpriteRenderer>().color = new Color(1,1,1,num);
			num -= 0.1f;
			StartCoroutine(HideBg(num));
		}else{
			// Once faded, g_bg switches to the object named bg plus the new stage number, so later
			// flashes tint that background; Find returns null if no active object has that name.
			g_bg = GameObject.Find("bg"+currIndex);
		}
	}
	//按两次Esc退出游戏
	IEnumerator IEnumeratorExit()
	{
		// Real time is used so the exit prompt still clears while timeScale is 0.
		yield return new WaitForSecondsRealtime(1.5f);
		isExit = false;
		exitOverGameObject.SetActive(false);
	}
}
