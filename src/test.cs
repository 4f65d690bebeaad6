using UnityEngine;

public class Test : MonoBehaviour {

	[SerializeField]
	public Camera mainCamera;
	// Use this for initialization
	void Start () {
		//改变游戏场景比例（设置摄像机的宽高比）
		mainCamera.aspect = 1.78f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
