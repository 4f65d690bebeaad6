using UnityEngine;

public class Level : MonoBehaviour {

	[SerializeField]
	public float sleep = 1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(transform.position.x,
			transform.position.y  - sleep * Time.deltaTime,
			transform.position.z
		);
	}
	
	/// <summary>
	/// Falls at sleep units per second and disappears on touching "feiji". The upgrade itself is
	/// applied in Feiji.
	/// </summary>
	void OnTriggerEnter(Collider collider){
		string tag = collider.gameObject.tag;
		if(tag.Equals("feiji"))
		{
			Destroy(this.gameObject);
		}
	}
}
