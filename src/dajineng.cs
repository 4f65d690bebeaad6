using UnityEngine;

public class Dajineng : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Full-screen attack. It removes enemy planes and enemy bullets it touches and leaves player
	/// bullets alone.
	/// </summary>
	void OnTriggerEnter(Collider collider){
		string tag = collider.gameObject.tag;
		if(tag.Equals("diren") || tag.Equals("zhidan_diren"))
		{
			Destroy(collider.gameObject);
		}
	}
}
