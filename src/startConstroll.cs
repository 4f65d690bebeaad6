using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class StartConstroll : MonoBehaviour {

	public AudioSource g_click_audio;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	//开始游戏按钮，使用UI - Button
	public  void MyStart()
	{
		//添加点击按钮后的音效
		g_click_audio.Play();
		//衔接音效的结束
		StartCoroutine(IEnumberatorMyStart());
	}

	/// <summary>
	/// The 0.8 s delay lets the click sound play before scene "T1" replaces this one.
	/// </summary>
	IEnumerator IEnumberatorMyStart()
	{
		yield return new WaitForSeconds(0.8f);
		//加载游戏场景
		SceneManager.LoadScene("T1");
	}
}
