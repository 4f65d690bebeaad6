/*
 * Player ship: FixedUpdate moves it by touch controller input, Update fires a shot through the
 * Zhidan emitter every fireTime while the shared state is run, and a trigger with an enemy or
 * enemy bullet destroys it and starts GameOver. Picking up a level item switches shots to the
 * three-way spread, and Quanpin, called by the cooldown bar, spawns the screen attack object for
 * one second.
 */
using UnityEngine;

public class Feiji : MonoBehaviour {

	public Zhidan g_zhidan;
	[SerializeField]
	public float sleep = 1.0f,fireTime = 0.3f;
	[SerializeField]
	public GameObject g_quanpinGameObject,g_destroyGameObj;
	[SerializeField]
	public GameControll g_gameControll;
	public SimpleTouchController g_simpleTouchController;
	float currFireTime;
	bool isMove = true;
	bool isDie = false;
	private AudioSource g_audio_fire;
	private AudioSource g_audio_die;
	private AudioSource g_audio_level;
	private AudioSource g_audio_maichong;

	// Use this for initialization
	void Start () {
		g_audio_fire = GameObject.Find("射击").GetComponent<AudioSource>();
		g_audio_die = GameObject.Find("爆炸角色").GetComponent<AudioSource>();
		g_audio_level = GameObject.Find("获得道具").GetComponent<AudioSource>();
		g_audio_maichong = GameObject.Find("脉冲").GetComponent<AudioSource>();

		// Shots are clones of g_zhidan, so they copy this enum; every run starts with the single
		// straight shot.
		g_zhidan.g_zhidanEnum = zhidanEnum.level1;

	}
	
	// Update is called once per frame
	void Update () {
		//控制发射时间
		currFireTime += Time.deltaTime;
		// The timer keeps growing while paused, so a shot fires as soon as the state returns to
		// run.
		if(currFireTime >= fireTime && StaticUtil.getState() == stateEnum.run)
		{
			currFireTime = 0;
			g_zhidan.CreateZhidan(this.gameObject);
			g_audio_fire.Play();
		}
	}

	void FixedUpdate()
	{
		//Cross+Force Platform
		float x = g_simpleTouchController.GetTouchPosition.x;
		float y = g_simpleTouchController.GetTouchPosition.y;
		// Touch position acts as a direction scaled by sleep and the time step; z is pinned to 0.
		transform.position = new Vector3(transform.position.x + x * Time.deltaTime * sleep,
			transform.position.y + y * Time.deltaTime * sleep,0
		);
		// Clearing velocity each physics step keeps collisions from pushing the ship.
		GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);//去掉x,y,z惯性，只有方向
	}

	void OnTriggerEnter(Collider collider){
		string tag = collider.gameObject.tag;
		//飞机Trigger碰撞角色
		if((tag.Equals("diren") || tag.Equals("zhidan_diren")) && !isDie)
		{
			// isDie blocks a second trigger in the same frame, before the deferred Destroy takes
			// effect, from running GameOver again.
			isDie = true;
			g_audio_die.Play();
			Destroy(this.gameObject);
			Vector3 v3 = transform.position;
			GameObject obj = Instantiate(g_destroyGameObj,v3,Quaternion.identity);
			Destroy(obj,0.2f);			
			g_gameControll.GameOver();
		}

		if(tag.Equals("level"))
		{
			// The spread shot lasts until the scene is reloaded.
			g_zhidan.g_zhidanEnum = zhidanEnum.level2;

			g_audio_level.Play();
		}
	}

	public void Quanpin()
	{
		// Quanpin does nothing unless the state is run, e.g. during pause or a boss tip.
		if(StaticUtil.getState() == stateEnum.run){
			GameObject obj = Instantiate(g_quanpinGameObject,transform.position,Quaternion.identity);
			Destroy(obj,1);

			g_audio_maichong.Play();
		}
	}
}
