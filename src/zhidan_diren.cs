/*
 * Enemy bullet that also serves as the emitter for enemies and bosses: each create method clones
 * this object below the shooter, lasting 3 s, or 0.5 s for the boss5 burst. In Update level1 and
 * level2 fly straight down, level3 adds sideways drift, and level5 is not moved, so boss5 shots
 * are instead moved by setZhidanBossPosition. Any clone touching a dajineng object is destroyed.
 */
using UnityEngine;

public class Zhidan_diren : MonoBehaviour {

	[SerializeField]
	public float offsetY=0.5f,sleep = 9;
	[SerializeField]
	public zhidanEnum g_zhidanEnum;
	[SerializeField]
	public float g_roude;
	public GameObject g_warningGameObject;
	/// <summary>
	/// Holds the latest boss5 shot on the emitter instance so setZhidanBossPosition can move it.
	/// </summary>
	GameObject Boss5_gamaGameObject;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//直行
		if(g_zhidanEnum == zhidanEnum.level1 || g_zhidanEnum == zhidanEnum.level2)
		{
			Vector3 v3 = transform.position;
			v3.y -= sleep * Time.deltaTime;
			transform.position = v3;

		}
		else if(g_zhidanEnum == zhidanEnum.level3)
		{
			//斜行
			float _x = 0;	//偏移量
			if(g_roude != 0)
			{
				// With sleep 9 and roude 3 the drift is 3 units per second; the sign of g_roude
				// sets the side.
				_x = sleep / g_roude * Time.deltaTime;
			}
			Vector3 v3 = transform.position;
			v3.y -= sleep * Time.deltaTime;
			v3.x += _x;
			transform.position = v3;
		
		}
		else if(g_zhidanEnum == zhidanEnum.level5)
		{
			
		}
	}


	public void CreateZhidan(GameObject _gameObj){
		Vector3 v3 = _gameObj.transform.position;
		v3.y -= offsetY;
		if(g_zhidanEnum == zhidanEnum.level1 || g_zhidanEnum == zhidanEnum.level2)
		{
			GameObject obj = Instantiate(this.gameObject,v3,Quaternion.identity);
			Destroy(obj,3);
		}else if(g_zhidanEnum == zhidanEnum.level3)
		{
			GameObject obj  = Instantiate(this.gameObject,v3,Quaternion.identity);
			GameObject obj1 = Instantiate(this.gameObject,v3,Quaternion.identity);
			GameObject obj2 = Instantiate(this.gameObject,v3,Quaternion.identity);
			obj1.GetComponent<Zhidan_diren>().g_roude = -3;
			obj2.GetComponent<Zhidan_diren>().g_roude = 3;
			Destroy(obj,3);
			Destroy(obj1,3);
			Destroy(obj2,3);
		}
	}

	public void CreateZhidanBoss2(GameObject _gameObj){
		Vector3 v3 = _gameObj.transform.position;
		v3.y -= offsetY;
		// Two shots, 1.2 apart and centered on the shooter.
		v3.x -= 0.6f;
		GameObject obj  = Instantiate(this.gameObject,v3,Quaternion.identity);
		v3.x += 1.2f;
		GameObject obj2 = Instantiate(this.gameObject,v3,Quaternion.identity);
		Destroy(obj,3);
		Destroy(obj2,3);
	}
	//boss5加特林机枪
	public void CreateZhidanBoss5(GameObject _gameObj){
		Vector3 v3 = _gameObj.transform.position;
		v3.y -= offsetY;
		// Each call replaces the reference, so an earlier shot stops following the boss.
		Boss5_gamaGameObject = Instantiate(this.gameObject,v3,Quaternion.identity);
		Destroy(Boss5_gamaGameObject,0.5f);

	}
	//加特林机枪的位置
	public void setZhidanBossPosition(GameObject _gameObj)
	{
		// A destroyed object compares equal to null in Unity, so following stops once the 0.5 s
		// lifetime ends.
		if(Boss5_gamaGameObject!=null)
		{
			Vector3 v3 = _gameObj.transform.position;
			v3.y -= offsetY;
			Boss5_gamaGameObject.transform.position = v3;
		}
	}

	void OnTriggerEnter(Collider collider){
		string tag = collider.gameObject.tag;
		if(tag.Equals("dajineng")){
			Destroy(this.gameObject);
		}
	}

}
