using UnityEngine;

public class Bg : MonoBehaviour {

	

	[SerializeField]
	public float sleep = 0.02f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 vector3 = transform.position;
		// Scrolls down at sleep units per second until y passes -8, then stays put.
		if(vector3.y >=-8)
		{
			vector3.y -= sleep * Time.deltaTime;
			transform.position = vector3;
		}
	}
}
