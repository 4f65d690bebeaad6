// Stand-in for the on-screen stick asset, which is not here: the host hands in a drag (the offset from
// the stick's centre) and the stick gives its direction, kept within length 1, until the touch is released.
using UnityEngine;

public class SimpleTouchController : MonoBehaviour {

	Vector2 touchPosition;

	public Vector2 GetTouchPosition => touchPosition;

	public void Drag(Vector2 offset)
	{
		float length = offset.magnitude;
		touchPosition = length > 1 ? new Vector2(offset.x / length, offset.y / length) : offset;
	}

	public void Release()
	{
		touchPosition = new Vector2(0, 0);
	}
}
