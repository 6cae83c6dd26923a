// Stand-in for the touch pad of the engine's mobile assets: the host sets where the finger is.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;
	public bool isFingerDown;
}
