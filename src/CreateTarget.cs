/*
 * Spawns bottles on a timer: Update checks the current level and, once Time.time passes delayTime,
 * instantiates bottlePrefab, configures its TargetManager and sets the next spawn 2 seconds later.
 * Start selects Third, so by default a curve-rotating bottle appears at (-5, -0.5, 3) every 2
 * seconds. Second and Idle spawn nothing.
 */
using UnityEngine;

public class CreateTarget : MonoBehaviour {

	public Transform Level1InitPoint;
	public Transform LeftObjPoss;
	public Transform RightObjPoss;
	public GameObject BulletsPowerObj;
	public GameObject BlastPowerObj;
	
	private int targetIndex;
	
	public GameObject bottlePrefab;
								
	private float delayTime;
			
	public enum TargetLevels {First = 0, Second, Third, Idle};
	public TargetLevels currTargetLevel;
	// Use this for initialization
	void Start () {
		// Equal to the start time, so the first bottle appears as soon as the clock moves past it.
		delayTime = Time.time;	
		targetIndex = 0;
		currTargetLevel = TargetLevels.Third;
		
	}
	
	// Update is called once per frame
	void Update () {
		switch(currTargetLevel){
		case TargetLevels.First:
			if(Time.time > delayTime){
				GameObject currBottle = Instantiate(bottlePrefab) as GameObject;
				currBottle.transform.position = Level1InitPoint.position;
				currBottle.GetComponent<TargetManager>().rotationType = TargetManager.RotationType.Linear;
				// Measured from the frame of the spawn, so a long frame pushes later spawns back
				// rather than firing extra ones.
				delayTime = Time.time + 2f;
			}
			break;
		case TargetLevels.Second:
			break;
		case TargetLevels.Third:
			if(Time.time > delayTime){
				GameObject currBottle = Instantiate(bottlePrefab) as GameObject;
				currBottle.transform.position = new Vector3(-5f, -0.5f, 3f);
				currBottle.GetComponent<TargetManager>().rotationType = TargetManager.RotationType.CurveRotation;
				currBottle.GetComponent<TargetManager>().initLevelThird();
				delayTime = Time.time + 2f;
			}
			break;
		case TargetLevels.Idle:
			break;
		}
	}
	
	void secondLevelObjects(){		
	}
}
