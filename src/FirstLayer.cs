/*
 * Spawns the first layer of targets on three independent timers, driven by FirstLayerUpdate, which
 * no Unity callback calls, so an outside caller must run it every frame. Each timer draws a type
 * from a ten-entry table, instantiates bottlePrefab or TinPrefab, and renames the "Bottle" or
 * "Tin" child to that type, the name BulletFire's scoring matches on. It then places the rig at
 * its spawn point and sets the TargetManager motion. The middle stream spawns every 3 to 4 seconds
 * from Level1InitPoint; the left and right diagonal streams start after 4 to 9 seconds and repeat
 * every 10 to 19.
 */
using UnityEngine;

public class FirstLayer : MonoBehaviour {

	public LayerManager layerManagerRef;
	
	public GameObject bottlePrefab;
	public GameObject TinPrefab;
	
	public Transform Level1InitPoint;
	public Transform LeftObjPoss;
	public Transform RightObjPoss;
	public Transform LeftObjTargetPoss;
	public Transform RightObjTargetPoss;
	public GameObject BulletsPowerObj;
	public GameObject BlastPowerObj;
	
	private float delayTime1;
	private float delayTime2;
	private float delayTime3;
	private string[] randNames;
	
	void Start () {
		// Seven of ten entries are green, so each middle spawn is green 70% of the time, blue 20%
		// and red tin 10%. AmmoTin is not listed, so the middle path never picks it.
		randNames = new string[10]{"GreenBottle","GreenBottle", "GreenBottle", "GreenBottle", "GreenBottle", 
									"GreenBottle", "GreenBottle", "BlueBottle", "RedTin", "BlueBottle"};
		delayTime1 = Time.time;
		// Integer Random.Range excludes its maximum, so the first side spawns come 4 to 9 whole
		// seconds after start.
		delayTime2 = Time.time + Random.Range(4,10);
		delayTime3 = Time.time + Random.Range (4,10);
		// Replaces any inspector value with the LayerManager on this same object; GetComponent
		// gives null if there is none.
		layerManagerRef = GetComponent<LayerManager>();
	}
	
	public void FirstLayerUpdate () {		
		if(Time.time > delayTime1){
			GameObject currBottle=null;
			GameObject BottleObj=null;
			
			// Index 0 to 9, since the upper bound is excluded.
			string currType = randNames[Random.Range(0,randNames.Length)];
			if(currType == "GreenBottle"){
				currBottle = Instantiate(bottlePrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Bottle").gameObject;
				// Green keeps the prefab's texture; only the name changes, which is what scoring
				// reads.
				BottleObj.name = currType;
			}
			else if(currType == "BlueBottle"){
				currBottle = Instantiate(bottlePrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Bottle").gameObject;
				BottleObj.name = currType;
				BottleObj.renderer.material.mainTexture = Resources.Load("GamePlay/BlueBottle") as Texture;
			}
			else if(currType == "AmmoTin"){
				currBottle = Instantiate(TinPrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Tin").gameObject;
				BottleObj.name = currType;
				BottleObj.renderer.material.mainTexture = Resources.Load("GamePlay/AmmoTin") as Texture;
			}
			else if(currType == "RedTin"){
				currBottle = Instantiate(TinPrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Tin").gameObject;
				// Red tin keeps the tin prefab's texture, while AmmoTin swaps its texture.
				BottleObj.name = currType;
			}		
			
			// Only the root moves to the spawn point; children keep their offsets from the prefab.
			currBottle.transform.position = Level1InitPoint.position;
			currBottle.GetComponent<TargetManager>().rotationType = TargetManager.RotationType.Linear;
			// Next middle spawn in 3 or 4 seconds.
			delayTime1 = Time.time + Random.Range (3,5);
		}
		
		if(Time.time > delayTime2){
			// Seven green entries and one each of blue, ammo tin and red tin: 70% green and 10%
			// for each of the others.
			string[] bottleTypes = {"GreenBottle","GreenBottle", "GreenBottle", "GreenBottle", "GreenBottle", 
									"GreenBottle", "GreenBottle", "BlueBottle", "AmmoTin", "RedTin"};
			GameObject currBottle=null;
			GameObject BottleObj=null;
			
			string currType = bottleTypes[Random.Range(0,bottleTypes.Length)];
			if(currType == "GreenBottle"){
				currBottle = Instantiate(bottlePrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Bottle").gameObject;
				BottleObj.name = currType;
			}
			else if(currType == "BlueBottle"){
				currBottle = Instantiate(bottlePrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Bottle").gameObject;
				BottleObj.name = currType;
				BottleObj.renderer.material.mainTexture = Resources.Load("GamePlay/BlueBottle") as Texture;
			}
			else if(currType == "AmmoTin"){
				currBottle = Instantiate(TinPrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Tin").gameObject;
				BottleObj.name = currType;
				BottleObj.renderer.material.mainTexture = Resources.Load("GamePlay/AmmoTin") as Texture;
			}
			else if(currType == "RedTin"){
				currBottle = Instantiate(TinPrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Tin").gameObject;
				BottleObj.name = currType;
			}
			
			currBottle.transform.position = LeftObjPoss.position;
			currBottle.GetComponent<TargetManager>().rotationType = TargetManager.RotationType.LeftDiagonal;
			// The diagonal streams copy an end position into the TargetManager, which the middle
			// stream leaves unset.
			currBottle.GetComponent<TargetManager>().targetPos = LeftObjTargetPoss.position;
			
			delayTime2 = Time.time + Random.Range (10,20);
		}
		
		if(Time.time > delayTime3){
			// Same odds as the left table, seven green and one of each other type, listed in a
			// different order.
			string[] bottleTypes = {"GreenBottle","GreenBottle", "GreenBottle", "GreenBottle", "RedTin", 
									"BlueBottle", "GreenBottle", "AmmoTin", "GreenBottle", "GreenBottle"};
			GameObject currBottle=null;
			GameObject BottleObj=null;
			
			string currType = bottleTypes[Random.Range(0,bottleTypes.Length)];
			if(currType == "GreenBottle"){
				currBottle = Instantiate(bottlePrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Bottle").gameObject;
				BottleObj.name = currType;
			}
			else if(currType == "BlueBottle"){
				currBottle = Instantiate(bottlePrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Bottle").gameObject;
				BottleObj.name = currType;
				BottleObj.renderer.material.mainTexture = Resources.Load("GamePlay/BlueBottle") as Texture;
			}
			else if(currType == "AmmoTin"){
				currBottle = Instantiate(TinPrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Tin").gameObject;
				BottleObj.name = currType;
				BottleObj.renderer.material.mainTexture = Resources.Load("GamePlay/AmmoTin") as Texture;
			}
			else if(currType == "RedTin"){
				currBottle = Instantiate(TinPrefab) as GameObject;
				BottleObj = currBottle.transform.FindChild("Tin").gameObject;
				BottleObj.name = currType;
			}
			
			currBottle.transform.position = RightObjPoss.position;
			Vector3 currPos = currBottle.transform.FindChild("Base").localPosition;
			// Right-side rigs shift their Base child 0.14 toward local negative x; left and middle
			// rigs keep the prefab offset.
			currBottle.transform.FindChild("Base").localPosition = new Vector3(currPos.x-0.14f,currPos.y,currPos.z);
			currBottle.GetComponent<TargetManager>().rotationType = TargetManager.RotationType.RightDiagonal;
			currBottle.GetComponent<TargetManager>().targetPos = RightObjTargetPoss.position;
			
			// Side streams repeat every 10 to 19 whole seconds.
			delayTime3 = Time.time + Random.Range (10,20);
		}		
	}
}
