using UnityEngine;
using UnityEngine.UI;

public class TimeText : MonoBehaviour {


	UnityEngine.UI.Text g_text;
	float g_time;

	// Use this for initialization
	void Start () {
		g_text = gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled time, so the clock stops while timeScale is 0. It is shown with two decimals, for
		// example "12.35".
		g_time += Time.deltaTime;
		g_text.text = g_time.ToString("F2");
	}
}
