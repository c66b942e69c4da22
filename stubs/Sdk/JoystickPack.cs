// Stand-in for the Joystick Pack: the on-screen stick's input, set by a test as a touch would.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public float Horizontal { get; set; }
	public float Vertical { get; set; }

	public Vector2 Direction
	{
		get { return new Vector2(Horizontal, Vertical); }
		set { Horizontal = value.x; Vertical = value.y; }
	}
}

public class DynamicJoystick : Joystick
{
}
