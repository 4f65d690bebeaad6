/*
 * Keeps one static game state shared by all scripts; being static, it outlives scene loads.
 */
using UnityEngine;

public class StaticUtil : MonoBehaviour {

	private static stateEnum state;

	public static stateEnum getState()
	{
		return state;
	}
	public static void setState(stateEnum n)
	{
		state = n;
	}

	public void ExitQuit()
	{
		print (1);
		Application.Quit();
	}
}
