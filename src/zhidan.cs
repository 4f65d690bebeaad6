/*
 * Player bullet that also acts as its own emitter: CreateZhidan clones this object just above the
 * shooter and each clone lives 3 seconds. level1 gives one straight shot; level2 gives three, one
 * straight and two rotated 15 degrees that drift sideways. Every frame each clone moves up at
 * sleep, adding sideways drift only in level2.
 */
using UnityEngine;

public class Zhidan : MonoBehaviour {

//子弹可斜向射击
	[SerializeField]
	public float offsetY=0.5f,sleep = 5;//速度sleep
	//轨迹偏移幅度roude
	[SerializeField]
	public float g_roude;
	[SerializeField]
	public zhidanEnum g_zhidanEnum;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//直向射击
		if(g_zhidanEnum == zhidanEnum.level1)
		{
			Vector3 v3 = transform.position;
			v3.y += sleep * Time.deltaTime;
			transform.position = v3;
		}
		else if(g_zhidanEnum == zhidanEnum.level2)
		{
			//斜向射击
			float _x = 0;	//偏移量
			if(g_roude != 0)
			{
				// Sideways speed is sleep over g_roude: with sleep 5, roude 3 drifts right at
				// about 1.67 units per second and -3 drifts left; zero means straight.
				_x = sleep / g_roude * Time.deltaTime;
			}
			transform.position = new Vector3(transform.position.x + _x,
				transform.position.y + sleep * Time.deltaTime,
				transform.position.z
			);
		}
	}


	public void CreateZhidan(GameObject _gameObj){
		if(g_zhidanEnum == zhidanEnum.level1)
		{
			Vector3 v3 = _gameObj.transform.position;
			v3.y += offsetY;			
			GameObject obj = Instantiate(this.gameObject,v3,Quaternion.identity);
			Destroy(obj,3);
		}else if(g_zhidanEnum == zhidanEnum.level2)
		{
			Vector3 v3 = _gameObj.transform.position;
			v3.y += offsetY;
			GameObject obj  = Instantiate(this.gameObject,v3,Quaternion.identity);
			GameObject obj1 = Instantiate(this.gameObject,v3,Quaternion.identity);
			GameObject obj2 = Instantiate(this.gameObject,v3,Quaternion.identity);
			obj1.transform.Rotate(new Vector3(0,0,15));
			// Clones copy the level2 enum, so these side shots use the drifting branch in Update.
			obj1.GetComponent<Zhidan>().g_roude = -3;
			obj2.transform.Rotate(new Vector3(0,0,-15));
			obj2.GetComponent<Zhidan>().g_roude = 3;
			Destroy(obj,3);
			Destroy(obj1,3);
			Destroy(obj2,3);
		}
	}
	void OnTriggerEnter(Collider collider){
	}
}
