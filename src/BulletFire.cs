/*
 * Fires a shot as a raycast from BulletObj toward targetObj when the touch button is pressed (iOS,
 * Android) or the left mouse button is clicked (other platforms), and only while
 * DigitGenerator.MatchCounter, used as the round count, is above zero. RayFire, plus DoubleShoot
 * for rotating and rope bottles, destroys what it hits and builds per-shot tallies (hitCount,
 * tempPoints, tempBullets) through the cal*Points methods, which also spawn break effects.
 * checkHitCount then spends a round, refills HUD rounds through bulletsCalculation, adds the
 * points to the static GameScore and rewrites the score text. No Unity callback in this class
 * calls FireUpdate, so an outside caller has to drive it every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletFire : MonoBehaviour {

	public GameObject bulletPrefab;
	public GameObject bulletMarkPref;	
	public GameObject targetObj;
	public GameObject BulletObj;
	public Camera main;
	public GameObject LeftTouchPad;
	public GameObject BulletMarks;
	public GameObject scoreObjPrefab;
	private GameObject scoreObj; 
	/// <summary>
	/// Sprite text on the "ScoreText" child of scoreObj; pointsCalculation rewrites it after every
	/// shot.
	/// </summary>
	private exSpriteFont scoreText;
	public Transform HUD_Bullets;
	private Joystick leftTouchPad;
	/// <summary>
	/// Edge latch for the touch button: true means the finger was lifted and the next press may
	/// fire; it goes false after a press, so holding the finger down fires only once.
	/// </summary>
	public bool isTouchDown = false;
	private LineRenderer laser;
	public GameObject playerObj;
	
	/// <summary>
	/// Per-shot tallies, reset before each RayFire and read by checkHitCount; isBlastBottle marks a
	/// shot that hit a red tin.
	/// </summary>
	private int hitCount;
	private string firstHit;
	private string secondHit;
	private bool isBlastBottle = false;
	
	public GameObject BlueBottleAnim;
	public GameObject GreenBottleAnim;
	public GameObject RedTinBlastRound;
	public GameObject RedTinBlast;
	/// <summary>
	/// Static, so one score is shared by every instance; Start resets it to zero.
	/// </summary>
	public static int GameScore;
	
	public GameObject rightTouchPad;	
	/// <summary>
	/// Last ray hit point on a plain or rotating bottle; tin debris is pushed away from it, and a
	/// second-hit tin uses whatever value was stored last.
	/// </summary>
	private Vector3 tinHitPos;
	private GameObject redRoundObj;
	
	private int tempPoints;
	private int tempBullets;
	
	private void createScoreObj(){
		scoreObj = Instantiate(scoreObjPrefab) as GameObject;
		scoreText = scoreObj.transform.FindChild("ScoreText").GetComponent<exSpriteFont>();
		// Slides the score object to y 203.35 over half a second at constant speed.
		iTween.MoveTo(scoreObj, iTween.Hash("y",203.35f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	
	// Use this for initialization
	void Start () {
		createScoreObj();
		GameScore = 0;
		isBlastBottle = false;
		laser = GetComponent<LineRenderer>();
		// Starts latched open so the very first touch press can fire.
		isTouchDown = true;
		LeftTouchPad.SetActive(true);
		leftTouchPad = LeftTouchPad.GetComponent<Joystick>();
	}
	
	/// <summary>
	/// Swaps which pad is active and points leftTouchPad at the Joystick of the one now showing, so
	/// FireUpdate reads the visible pad.
	/// </summary>
	private void switchGUI(){		
		if(rightTouchPad.activeSelf){
			LeftTouchPad.SetActive(true);
			leftTouchPad = LeftTouchPad.GetComponent<Joystick>();
			rightTouchPad.SetActive(false);
		}
		else{
			rightTouchPad.SetActive(true);
			leftTouchPad = rightTouchPad.GetComponent<Joystick>();	
			LeftTouchPad.SetActive(false);
		}
	}
	
	public void FireUpdate(){
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
			if(leftTouchPad.isFingerDown == false && isTouchDown == false)
			{
				isTouchDown = true;
				LeftTouchPad.guiTexture.texture = Resources.Load ("GamePlay/ShootBtn") as Texture;
			}	
			
			// A press fires only after a release was seen; with no rounds left the button still
			// shows its hover texture and relatches.
			if(isTouchDown == true && leftTouchPad.isFingerDown == true){
				 if( DigitGenerator.MatchCounter > 0 ){
					isBlastBottle = false;							
					hitCount = 0;
					tempPoints = 0;
					tempBullets = 0;
					RayFire ();
					playerObj.animation.Play ("FireAnim");
					SoundManager.PlaySound(2);					
					checkHitCount();
				}
				LeftTouchPad.guiTexture.texture = Resources.Load ("GamePlay/ShootBtnHover") as Texture;
				isTouchDown = false;
			}
		}
		else{
			// GetMouseButtonDown is true only on the frame of the click, so each click fires once.
			if (Input.GetMouseButtonDown(0))
			{
				if( DigitGenerator.MatchCounter > 0 ){
					isBlastBottle = false;							
					hitCount = 0;
					tempPoints = 0;
					tempBullets = 0;
					RayFire ();
					playerObj.animation.Play ("FireAnim");
					SoundManager.PlaySound(2);					
					checkHitCount();
				}
			}			
		}
	}
	
	private void checkHitCount(){	
		// Decrement first, then blank the slot with the new count: with 5 rounds the counter
		// becomes 4 and Bullet_4 is emptied.
		DigitGenerator.MatchCounter -= 1;
		HUD_Bullets.FindChild("Bullet_" + DigitGenerator.MatchCounter).renderer.material.mainTexture = Resources.Load("GamePlay/EmptyBullet") as Texture;
		// A red tin refills whatever tempBullets holds; otherwise two or more hits replace the
		// tallies with fixed values, and a single hit refills only if it earned rounds. With zero
		// hits tempPoints is 0, so only the text refreshes.
		if(isBlastBottle==true){			
			bulletsCalculation();
		}
		else if(hitCount > 1){
			doubleHitCount();
		}
		else if(hitCount == 1){
			singleHitCount();
		}
		
		GameScore += tempPoints;
		pointsCalculation();
		tempBullets = 0;
		tempPoints = 0;
	}
	
	void singleHitCount(){		
		if(tempBullets > 0){
			bulletsCalculation();
		}
	}
	
	/// <summary>
	/// Discards what the hits earned: a blue bottle (2 points, 1 round) plus an ammo tin (4, 10)
	/// yields 5 points and 2 rounds, not 6 and 11.
	/// </summary>
	void doubleHitCount(){
		tempPoints = 0;
		tempBullets = 0;
		
		tempPoints += 5;
		tempBullets += 2;
		bulletsCalculation();
	}
	
	void pointsCalculation(){
		scoreText.text = "SCORE  " + GameScore;
	}
	
	/// <summary>
	/// Adds tempBullets and repaints slots from the old count up to the new one: count 4 plus 2
	/// gives 6 and refills Bullet_4 and Bullet_5. From 4 plus 10 the total 14 is capped at 10 and
	/// every HUD child is repainted.
	/// </summary>
	void bulletsCalculation(){
		int count = DigitGenerator.MatchCounter;
		Texture tex = Resources.Load("GamePlay/EBullet") as Texture;
		DigitGenerator.MatchCounter += tempBullets;
		if(DigitGenerator.MatchCounter >= 10){
			DigitGenerator.MatchCounter = 10;
			foreach(Transform b in HUD_Bullets){
				b.renderer.material.mainTexture = tex;
			}
		}else{
			for(int i=count; i<DigitGenerator.MatchCounter; i++){
				HUD_Bullets.FindChild("Bullet_" + i).renderer.material.mainTexture = tex;
			}
		}
	}
	
	void FireBullet(){
	}
	
	void RayFire(){
		Vector3 direction = (targetObj.transform.position - BulletObj.transform.position).normalized; 					
		RaycastHit hit;					
		// Only the first collider within 100 units along the aim line counts; anything past it is
		// reached through DoubleShoot.
		if(Physics.Raycast(BulletObj.transform.position, direction, out hit, 100)){
			
			GameObject currGO = hit.collider.gameObject;
			if(currGO.tag == "Bottle"){
				hitCount++;
				tinHitPos = hit.point;
				calBottlePoints(currGO);				
				Destroy(currGO);
			}
			else if(currGO.tag == "RotateBottle"){
				firstHit = currGO.name;
				hitCount++;
				tinHitPos = hit.point;
				calRotateBottlePoints(currGO);
				// Turned off before DoubleShoot so the follow-up ray, cast from this hit point,
				// cannot report this same bottle.
				currGO.renderer.collider.enabled = false;
				
				DoubleShoot(hit.point);
				Destroy(currGO);
			}
			else if(currGO.tag == "RopeLink"){
				currGO.transform.parent.GetComponent<TargetManager>().MoveUpDir(1f);
				Destroy(currGO);
			}
			else if(currGO.tag == "RopeBottle"){
				firstHit = currGO.name;
				hitCount++;
				
				currGO.renderer.collider.enabled = false;
				currGO.transform.parent.GetComponent<TargetManager>().MoveUpDir(1f);
				calRopeBottlePoints(currGO);
				Destroy(currGO);
				DoubleShoot(hit.point);
			}
			else if(currGO.name == "BG"){
				createBulletMark(hit.point);
			}
		}
	}
	
	private void blastBlueBottle(Vector3 pos){
		GameObject blueBottleObj = Instantiate(BlueBottleAnim) as GameObject;
		blueBottleObj.transform.position = pos;
	}
	
	private void blastGreenBottle(Vector3 pos){
		GameObject greenBottleObj = Instantiate(GreenBottleAnim) as GameObject;
		greenBottleObj.transform.position = pos;
	}
	
	private void blastRedTin(GameObject redTin){
		GameObject currObj = Instantiate(RedTinBlast) as GameObject;
		currObj.transform.position = redTin.transform.position;
		// A force of 500 applied at the hit point, directed from it to the debris, so off-centre
		// hits also spin the piece.
		currObj.rigidbody.AddForceAtPosition((currObj.transform.position - tinHitPos).normalized * 500f, tinHitPos);
		redRoundObj = Instantiate(RedTinBlastRound) as GameObject;
		redRoundObj.transform.position = redTin.transform.position;
		// The ring grows to ten times size over 0.3 s, then redRoundCompleted removes that ring.
		iTween.ScaleTo(redRoundObj, iTween.Hash("scale",new Vector3(10,10,10),"time",0.3f,"easetype",iTween.EaseType.linear,
			"oncomplete","redRoundCompleted","oncompletetarget",gameObject,"oncompleteparams",redRoundObj));
	}
	
	private void redRoundCompleted(GameObject redRound){
		Destroy(redRound);
	}
	
	private void blastAmmoTin(GameObject AmmoTin){
		GameObject currObj = Instantiate(RedTinBlast) as GameObject;
		currObj.transform.position = AmmoTin.transform.position;
		currObj.renderer.material.mainTexture = Resources.Load("SpriteAnimation/AmmoTin/AmmoTin") as Texture;
		currObj.rigidbody.AddForceAtPosition((currObj.transform.position - tinHitPos).normalized * 500f, tinHitPos);		
	}
	
	/// <summary>
	/// Continues along the same aim direction from the first hit, so one shot reaches at most two
	/// targets; checkBulletCollision casts no further ray.
	/// </summary>
	private void DoubleShoot(Vector3 hitpoint){
		Vector3 direction = (targetObj.transform.position - BulletObj.transform.position).normalized; 					
		RaycastHit hit;					
		if(Physics.Raycast(hitpoint, direction, out hit, 100)){
			Debug.DrawLine(hitpoint, hit.point, Color.cyan);
			checkBulletCollision(hit.collider.gameObject);
		}
	}
	
	/// <summary>
	/// Handles the same tags as RayFire for the second target, but does not disable colliders,
	/// continue the ray or update tinHitPos.
	/// </summary>
	private void checkBulletCollision(GameObject otherObj){
		if(otherObj.tag == "Bottle"){
			hitCount++;
			calBottlePoints(otherObj);
			Destroy(otherObj);
		}
		else if(otherObj.tag == "RotateBottle"){
			secondHit = otherObj.name;
			hitCount++;
			calRotateBottlePoints(otherObj);
			Destroy(otherObj);
		}
		else if(otherObj.tag == "RopeLink"){
			otherObj.transform.parent.GetComponent<TargetManager>().MoveUpDir(1f);
			Destroy(otherObj);
		}
		else if(otherObj.tag == "RopeBottle"){
			secondHit = otherObj.name;
			hitCount++;
			calRopeBottlePoints(otherObj);
			Destroy(otherObj);
			otherObj.transform.parent.GetComponent<TargetManager>().MoveUpDir(1f);
		}		
	}
	
	private void createBulletMark(Vector3 hitPos){
		foreach (Transform child in BulletMarks.transform) {			
			// Marks within 0.9 units of the new hit step 0.1 toward negative z, so overlapping
			// marks stack instead of sharing one depth.
			if(Vector3.Distance(hitPos, child.position) < 0.9f){
				child.position = new Vector3(child.position.x, child.position.y, child.position.z-0.1f);
			}
		}
		
		// Past 8 marks, the first child in hierarchy order is destroyed before the new one is
		// added.
		if(BulletMarks.transform.childCount > 8){
			foreach (Transform child in BulletMarks.transform) {
				Destroy(child.gameObject);break;
			}
		}
		GameObject bmObj = Instantiate(bulletMarkPref) as GameObject;
		// Integer Random.Range excludes its upper bound, so the texture is one of Mark_1 to
		// Mark_6; the mark sits 0.2 toward negative z from the hit.
		bmObj.renderer.material.mainTexture = Resources.Load("BulletMark/Mark_" + Random.Range(1,7)) as Texture;
		bmObj.transform.position = new Vector3(hitPos.x, hitPos.y, hitPos.z - 0.2f);
		bmObj.name = bmObj.name.Split('(')[0] + BulletMarks.transform.childCount;
		bmObj.transform.parent = BulletMarks.transform;
	}
	
	/// <summary>
	/// Tallies by object name: green 1 point; blue 2 points and 1 round; ammo tin 4 points and 10
	/// rounds; red tin 3 points and 2 rounds, plus setting isBlastBottle and clearing nearby
	/// bottles. Other names add nothing.
	/// </summary>
	private void calBottlePoints(GameObject currBottle){
		if(currBottle.name == "GreenBottle"){					
			playBottleSound();
			tempPoints += 1;
			blastGreenBottle(currBottle.transform.position);
		}
		else if(currBottle.name == "BlueBottle"){					
			playBottleSound();
			tempPoints += 2;
			tempBullets += 1;
			blastBlueBottle(currBottle.transform.position);
		}	
		else if(currBottle.name == "AmmoTin"){					
			SoundManager.PlaySound(4);
			tempPoints += 4;
			tempBullets += 10;
			blastAmmoTin(currBottle);			
		}
		else if(currBottle.name == "RedTin"){
			SoundManager.PlaySound(4);
			isBlastBottle = true;
			tempPoints += 3;
			tempBullets += 2;
			blastTheBottles(currBottle.transform.position);
			blastRedTin(currBottle);
		}
	}
	
	/// <summary>
	/// Same tallies as calBottlePoints except that a red tin on a rotating mount is worth 5 points
	/// instead of 3.
	/// </summary>
	private void calRotateBottlePoints(GameObject currBottle){
		if(currBottle.name == "GreenBottle"){					
			playBottleSound();
			tempPoints += 1;
			blastGreenBottle(currBottle.transform.position);
		}
		else if(currBottle.name == "BlueBottle"){					
			playBottleSound();
			blastBlueBottle(currBottle.transform.position);
			tempPoints += 2;
			tempBullets += 1;
		}	
		else if(currBottle.name == "AmmoTin"){					
			SoundManager.PlaySound(4);
			tempPoints += 4;
			tempBullets += 10;
			blastAmmoTin(currBottle);			
		}
		else if(currBottle.name == "RedTin"){
			SoundManager.PlaySound(4);
			isBlastBottle = true;
			tempPoints += 5;
			tempBullets += 2;
			blastTheBottles(currBottle.transform.position);
			blastRedTin(currBottle);
		}
	}
	
	/// <summary>
	/// Rope bottles score only as green or blue; a tin with a rope tag adds nothing.
	/// </summary>
	private void calRopeBottlePoints(GameObject currBottle){
		if(currBottle.name == "GreenBottle"){					
			playBottleSound();
			tempPoints += 1;
			blastGreenBottle(currBottle.transform.position);
		}
		else if(currBottle.name == "BlueBottle"){					
			playBottleSound();
			blastBlueBottle(currBottle.transform.position);
			tempPoints += 2;
			tempBullets += 1;
		}
	}
	
	private void playBottleSound(){
		// Integer range 0 to 2 exclusive picks sound 0 or 1.
		SoundManager.PlaySound(Random.Range(0,2));	
	}
	
	/// <summary>
	/// Clears every RopeBottle, Bottle or RotateBottle within 4 units of blastPos, the boundary
	/// included, with no points added for them. Rope and plain bottles remove their parent rig;
	/// rotating bottles remove only themselves. The red tin lies at distance 0 from blastPos, so
	/// its own parent is queued too when it is tagged Bottle.
	/// </summary>
	public void blastTheBottles(Vector3 blastPos){
		float radius = 4;
		List<GameObject> removeObjects = new List<GameObject>();
		List<GameObject> childObjects = new List<GameObject>();
		
		GameObject[] taggedObjs = GameObject.FindGameObjectsWithTag("RopeBottle");
		for(int k =0; k < taggedObjs.Length;k++){
			if(Vector3.Distance(taggedObjs[k].transform.position, blastPos) <= radius){
				removeObjects.Add(taggedObjs[k].transform.parent.gameObject);
				childObjects.Add(taggedObjs[k]);
			}
		}
		
		taggedObjs = GameObject.FindGameObjectsWithTag("Bottle");
		for(int k =0; k < taggedObjs.Length;k++){
			if(Vector3.Distance(taggedObjs[k].transform.position, blastPos) <= radius){
				removeObjects.Add(taggedObjs[k].transform.parent.gameObject);
				childObjects.Add(taggedObjs[k]);
			}
		}
		
		taggedObjs = GameObject.FindGameObjectsWithTag("RotateBottle");
		for(int k =0; k < taggedObjs.Length;k++){
			if(Vector3.Distance(taggedObjs[k].transform.position, blastPos) <= radius){
				removeObjects.Add(taggedObjs[k]);
				childObjects.Add(taggedObjs[k]);
			}
		}
		
		for(int i=0;i<removeObjects.Count;i++){
			Destroy(removeObjects[i]);
		}		
		
		main.GetComponent<ShakeCamera>().ShakeScreen(0.04f, 0.0008f);
	}
}
