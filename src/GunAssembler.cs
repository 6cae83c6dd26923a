/*
 * Owns the gun's Animation and a table of five clip names filled in Start. DigitGenerator and
 * MainClass play entries by index, such as clip 3 after loading, or cross-fade clips by name, and
 * playerBulletFire plays clip 4.
 */
using UnityEngine;

public class GunAssembler : MonoBehaviour {
	
		

	public GameObject playerObj;
	
	public Animation animObj;
	
	public string[] animClipName;
	
	public MainClass mainClassRef;
	
	public enum PlayerAnimState
	{
		CheckMatchCount			,
		PlayAnimClip			,
		PlayIdleAnim			,
	};
	
	PlayerAnimState playerAnimStateObj;
	
	
	// Use this for initialization
	void Start () {
		playerAnimStateObj = PlayerAnimState.CheckMatchCount;
		
		animClipName = new string[5];
		animClipName[0] = "FingerAnim";
		animClipName[1] = "PickMagzine";
		animClipName[2] = "MagzineLoad";
		animClipName[3] = "TargetAnim";
		animClipName[4] = "FireAnim";
		
		mainClassRef = GetComponent<MainClass>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void playerBulletFire()
	{
		animObj.Play(animClipName[4]);
	}
}
