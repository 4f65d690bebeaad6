/*
 * Controls a boss: it descends until below moveToY, then sweeps left and right between x -1.5 and
 * 1.5 and fires at random intervals, with the pattern chosen by g_bossEnum through the shared
 * Zhidan_diren emitter. Each player bullet tagged zhidan costs one hp and flashes the sprite; at
 * zero the boss explodes and tells GameControll to add score and advance the stage, which ends
 * boss mode there.
 */
using UnityEngine;
using System.Collections;

public class Boss1 : MonoBehaviour {

	[SerializeField]
	public int hp = 30,sleep = 1;

	[SerializeField]
	GameObject g_destroyGameObj;

	public Zhidan_diren g_zhidan_boss1;
	float currFireTime;
	public float fireTime = 1.5f,moveToY = 2.7f;//有时有移动出场，所以需要一个固定的Y轴
	bool moveToLeft = true;
	private AudioSource g_audio_fire;
	private AudioSource g_audio_fireToBoss4;
	private AudioSource g_audio_fireToBoss5;
	private AudioSource g_audio_die;
	private AudioSource g_audio_jizhong;

	[SerializeField]
	public bossEnum g_bossEnum;

	// Use this for initialization
	void Start () {
		g_audio_fire = GameObject.Find("boss发射").GetComponent<AudioSource>();
		g_audio_fireToBoss4 = GameObject.Find("激光").GetComponent<AudioSource>();
		g_audio_fireToBoss5 = GameObject.Find("激光2").GetComponent<AudioSource>();
		g_audio_die = GameObject.Find("爆炸boss").GetComponent<AudioSource>();
		g_audio_jizhong = GameObject.Find("击中").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {

		//如果Boss超出顶部，那么自动移动
		if(transform.position.y>=moveToY)
		{
			// During the entrance the boss only descends and does not fire.
			transform.position = new Vector3(transform.position.x,
				transform.position.y - Time.deltaTime * sleep,
				transform.position.z
			);
		}else{//否则Boss发射子弹则受限
			currFireTime += Time.deltaTime;
			if(currFireTime >= fireTime)
			{
				AutoFire();
				// The timer restarts at a random 0.1 to 1.0 instead of 0, so with fireTime 1.5 the
				// next shot comes 0.5 to 1.4 s later.
				currFireTime = Random.Range(0.1f,1.0f);
			}

			//boss左右移动
			float _x = 0;
			if(moveToLeft){
				// Direction flips only after the bound is crossed, and that frame still moves the
				// old way, so the boss can overshoot slightly.
				if(transform.position.x <=-1.5)
				{
					moveToLeft = false;
				}
				_x = -Time.deltaTime * sleep;
			}else{
				if(transform.position.x >=1.5)
				{
					moveToLeft = true;
				}
				_x = Time.deltaTime * sleep;
			}

			transform.position = new Vector3(
				transform.position.x + _x,
				transform.position.y,
				transform.position.z
			);
		}

	

		//加特林炮台，多次射击跟随Boss
		if(g_bossEnum == bossEnum.boss5)
		{
			// Every frame the latest boss5 shot is pinned just below the boss so the burst follows
			// it.
			g_zhidan_boss1.setZhidanBossPosition(this.gameObject);
		}
	}


	void AutoFire()
	{
		if(g_bossEnum == bossEnum.boss1)
		{
			g_zhidan_boss1.CreateZhidan(this.gameObject);
			g_audio_fire.Play();
		}else if(g_bossEnum == bossEnum.boss2
		|| g_bossEnum == bossEnum.boss3){
			g_zhidan_boss1.CreateZhidanBoss2(this.gameObject);
			g_audio_fire.Play();
		}else if(g_bossEnum == bossEnum.boss4){
			g_zhidan_boss1.CreateZhidan(this.gameObject);
			g_audio_fireToBoss4.Play();
		}else if(g_bossEnum == bossEnum.boss5){
			g_zhidan_boss1.CreateZhidanBoss5(this.gameObject);
			g_audio_fireToBoss5.Play();
		}
	}

	void OnTriggerEnter(Collider collider){
		string tag = collider.gameObject.tag;
		if(tag.Equals("zhidan")){
			
			Destroy(collider.gameObject);
			
			hp--;

			g_audio_jizhong.Play();

			StartCoroutine(HitBoss());

			// hp drops by exactly one per hit, so the equality catches the kill.
			if(hp == 0)
			{
				//爆炸
				g_audio_die.Play();
				// Destroy is deferred to the end of the frame, so the position read next is still
				// valid.
				Destroy(this.gameObject);
				Vector3 v3 = transform.position;
				GameObject obj = Instantiate(g_destroyGameObj,v3,Quaternion.identity);
				obj.transform.localScale = new Vector3(5,5,5);
				Destroy(obj,0.2f);

				// GameControll must sit on the object named Main Camera.
				GameControll gc = GameObject.Find("Main Camera").GetComponent<GameControll>();
				// AddScore runs before AddCurrIndex so its threshold check still uses the old
				// stage.
				gc.AddScore();
				//加等级
				gc.AddCurrIndex();
			}
			
		}
	}
	IEnumerator HitBoss()
	{
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1,0.5f,0.5f);
		yield return new WaitForSeconds(0.1f);
		gameObject.GetComponent<SpriteRenderer>().color = Color.white;
	}
}
