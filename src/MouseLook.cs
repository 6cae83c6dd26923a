/*
 * Turns this transform from a right-hand touchpad on Android and iPhone, or from a mouse drag
 * elsewhere. It adds scaled input to stored yaw and pitch, clamps them, and eases the rotation
 * toward the result. Only MouseXAndY mode moves anything.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 5F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -20F;
	public float maximumY = 20F;
	
	float rotationY = 0F;
	float rotationX = 0F;

	public GameObject RightTouchPad;

	Joystick rightTouchPad;

	void Start ()
	{
		rightTouchPad = RightTouchPad.GetComponent<Joystick>();

		// The limits become absolute by adding the starting angles: a start yaw of 90 turns ±360
		// into -270..450, and a start pitch of 10 turns ±20 into -10..30.
		minimumX = transform.localEulerAngles.y + minimumX;
		maximumX = transform.localEulerAngles.y + maximumX;
		minimumY = transform.localEulerAngles.x + minimumY;
		maximumY = transform.localEulerAngles.x + maximumY;
	}
	
	void Update ()
	{
		if(Application.platform == RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer){
			RotateCamera();
		}else{
			// The mouse turns the view only while the left button is held.
			if (Input.GetMouseButton(0)){
				RotateCameraByMouse();
			}
		}
	}
	void RotateCamera() {
		if (axes == RotationAxes.MouseXAndY){
			rotationX += rightTouchPad.position.x * sensitivityX;
			
			rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
			
			// Pad input is subtracted, so pushing up lowers the X euler angle and tilts the view
			// up; mouse input is added instead.
			rotationY -= rightTouchPad.position.y * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			Vector3 eulerAngles = new Vector3(rotationY, rotationX, 0);
			// Each frame moves deltaTime×7 of the remaining turn, about 0.12 at 60 fps; the mouse
			// path uses 5.
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(eulerAngles), Time.deltaTime * 7);
		}	
	}

	void RotateCameraByMouse() {
		if (axes == RotationAxes.MouseXAndY){
			// Read the mouse input axis	
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;
			rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
			
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			Vector3 eulerAngles = new Vector3(rotationY, rotationX, 0);
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(eulerAngles), Time.deltaTime * 5);
		}	
	}
}
