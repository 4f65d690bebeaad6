/*
 * Regular enemy: it falls at sleep, fires every fireTime through the shared Zhidan_diren emitter
 * in the pattern set by its own g_zhidanEnum, and removes itself after 12 seconds. Player bullets
 * and dajineng each cost one hp; on death it adds score and rolls for an item drop at its
 * position.
 */
using UnityEngine;
using System.Collections;

public class Feiji_diren : MonoBehaviour {

	public Zhidan_diren g_zhidan_diren;
	//几级敌人
	[SerializeField]
	public int hp = 1;
	[SerializeField]
	public float fireTime = 1.5f,sleep = 1;
	/// <summary>
	/// Starting at 1 means that with fireTime 1.5 the first shot comes 0.5 s after spawning.
	/// </summary>
	private float currFireTime = 1;
	[SerializeField]
	public zhidanEnum g_zhidanEnum;
	[SerializeField]
	public GameObject g_destroyGameObj;
	private AudioSource g_audio_fire;
	private AudioSource g_audio_die;
	private AudioSource g_audio_jizhong;


	// Use this for initialization
	void Start () {
		//敌人12秒后销毁
		Destroy(this.gameObject,12);
		g_audio_fire = GameObject.Find("敌人开枪").GetComponent<AudioSource>();
		g_audio_die = GameObject.Find("爆炸小兵").GetComponent<AudioSource>();
		g_audio_jizhong = GameObject.Find("击中").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		//敌机寻找并发射子弹
		currFireTime += Time.deltaTime;
		if(currFireTime>=fireTime){
			AutoFire();
			currFireTime = 0;
		}

		transform.position = new Vector3(transform.position.x,
			transform.position.y+(-Time.deltaTime  * sleep),
			transform.position.z
		);

	}

	void AutoFire()
	{
		// The emitter is shared by all enemies and its CreateZhidan branches on this enum, so each
		// enemy writes its own level before firing.
		g_zhidan_diren.g_zhidanEnum = g_zhidanEnum;

		if(g_zhidanEnum == zhidanEnum.level1 || g_zhidanEnum == zhidanEnum.level3)
		{
			g_zhidan_diren.CreateZhidan(this.gameObject);
			g_audio_fire.Play();
		}else if(g_zhidanEnum == zhidanEnum.level2)
		{
			// level2 fires a burst of two shots 0.2 s apart.
			StartCoroutine(IEnumeratorAutoFire());
		}
	}
	IEnumerator IEnumeratorAutoFire()
	{
		int i = 0;
		while(i < 2)
		{
			// The enum is written again before each shot because another enemy may have changed
			// the shared emitter during the wait.
			g_zhidan_diren.g_zhidanEnum = g_zhidanEnum;
			g_zhidan_diren.CreateZhidan(this.gameObject);
			g_audio_fire.Play();
			yield return new WaitForSeconds(0.2f);
			i++;
		}
	}


	void OnTriggerEnter(Collider collider){
		string tag = collider.gameObject.tag;
		// The hp check ignores further hits once the enemy has died in the same frame.
		if((tag.Equals("zhidan") || tag.Equals("dajineng")) && hp > 0)
		{
			hp--;

			// A dajineng object is kept so it can hit several enemies.
			if(!tag.Equals("dajineng")){
				Destroy(collider.gameObject);
			}

			if(hp<=0)
			{
				//爆炸
				g_audio_die.Play();
				Destroy(this.gameObject);
				Vector3 v3 = transform.position;
				GameObject obj = Instantiate(g_destroyGameObj,v3,Quaternion.identity);
				Destroy(obj,0.2f);

				// Score is added and the drop roll made at the death position.
				GameControll gc = GameObject.Find("Main Camera").GetComponent<GameControll>();
				gc.AddScore();
				//根据随机数出月亮等级提升
				gc.RandomDaoju(v3);

			}else{				
				StartCoroutine(IEnumeratorHit());
				g_audio_jizhong.Play();
			}
			 
			
		}
	}


	IEnumerator IEnumeratorHit()
	{
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1,0.5f,0.5f);
		yield return new WaitForSeconds(0.1f);
		gameObject.GetComponent<SpriteRenderer>().color = Color.white;
	}
}
