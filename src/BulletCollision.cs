/*
 * A physics bullet that destroys itself when it leaves every camera's view, when it enters any
 * trigger, and at the end of every collision. On a collision it branches on the hit object's tag:
 * plain and rotating bottles are destroyed and a trail-less clone of the bullet carries on along
 * targetDir, while rope pieces ask the parent's TargetManager to MoveUpDir(0.5f) and are then
 * destroyed. A BlastBottle removes its whole parent. The stay and exit callbacks only log.
 */
using UnityEngine;

public class BulletCollision : MonoBehaviour {
	/// <summary>
	/// Direction handed on to clones; each clone copies this value and this script, so a clone
	/// reacts to further bottles the same way.
	/// </summary>
	public Vector3 targetDir;
	public GameObject tt;
	public GameObject ScriptHolderObj;
	private LayerManager layerManagerRef;
	// Use this for initialization
	void Start () {
		layerManagerRef = ScriptHolderObj.GetComponent<LayerManager>();
	}
	
	void OnBecameInvisible() {
        Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter (Collider other) {
        Destroy(gameObject);
	}
	
	void OnCollisionEnter (Collision collisionInfo) {
		Debug.Log("OnCollisionEnter  = " + collisionInfo.gameObject);
		
		//Handling object detection
		GameObject CollidedObj = collisionInfo.collider.gameObject;

		if(CollidedObj.tag == "Bottle")
		{
			GameObject currBullet = Instantiate(this.gameObject) as GameObject;
			currBullet.transform.position = this.transform.position;
			
			// The force scales with frame time: at 60 fps deltaTime is about 0.0167, giving
			// roughly 5000 times targetDir.
			currBullet.rigidbody.AddForce(targetDir * 300000 * Time.deltaTime);
			currBullet.GetComponent<TrailRenderer>().enabled = false;
			
			Destroy(CollidedObj);
		}
		else if(CollidedObj.tag == "RotateBottle")
		{
			GameObject currBullet = Instantiate(this.gameObject) as GameObject;
			currBullet.transform.position = this.transform.position;
			
			currBullet.rigidbody.AddForce(targetDir * 300000 * Time.deltaTime);
			currBullet.GetComponent<TrailRenderer>().enabled = false;
		
			Destroy(CollidedObj);
		}
		else if(CollidedObj.tag == "RopeLink")
		{
			CollidedObj.transform.parent.GetComponent<TargetManager>().MoveUpDir(0.5f);
			
			Destroy(CollidedObj);
		}
		else if(CollidedObj.tag == "RopeBottle")
		{
			CollidedObj.transform.parent.GetComponent<TargetManager>().MoveUpDir(0.5f);
			
			Destroy(CollidedObj);
		}
		else if(CollidedObj.tag == "BlastBottle")
		{
			// Destroys the parent rather than the hit piece, which takes the whole rig and all its
			// children with it.
			Destroy(CollidedObj.transform.parent.gameObject);
		}	
		else if(CollidedObj.tag == "BulletBottle")
		{
			CollidedObj.transform.parent.GetComponent<TargetManager>().MoveUpDir(0.5f);
			
			Destroy(CollidedObj);
		}
		
		// Reached whatever the tag was, so the original bullet is gone even after spawning a
		// clone.
		Destroy(gameObject);
	}
	
	void OnCollisionStay (Collision collisionInfo) {
        Debug.Log("OnCollisionStay  = " + collisionInfo.gameObject);
	}
	
	void OnCollisionExit(Collision collisionInfo) {
		Debug.Log("OnCollisionExit  = " + collisionInfo.gameObject);
	}
}
