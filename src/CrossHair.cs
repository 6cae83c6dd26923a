using UnityEngine;

public class CrossHair : MonoBehaviour {
	
	public Transform cam;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns the crosshair to face the same way as the camera, keeping the camera's up
		// direction.
		transform.LookAt(transform.position + cam.transform.rotation * Vector3.back, cam.transform.rotation * Vector3.up);
	}
}
