using UnityEngine;

public class ExitQuit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//退出按钮
	public void ExitOrQuit()
	{
		// Application.Quit is ignored inside the Editor.
		Application.Quit();
	}
}
