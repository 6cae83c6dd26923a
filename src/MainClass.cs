/*
 * Drives a round through the GamePlayState machine in Update. Start enters Initialise with a tap
 * prompt if the HelpScreen preference exists; otherwise it opens the help screen and the state
 * stays Idle. A tap shuffles the labels and enters MatchTheNo, where a 15 second countdown runs
 * while DigitGenerator handles pairing. When time runs out, the round moves to LoadingComplete if
 * any pair was made and to GameOver otherwise. LoadingComplete waits for the gun animation, then
 * enables the shooting components and disables this one.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class MainClass : MonoBehaviour
{
	public GunAssembler GunAssRef;
	public DigitGenerator DigitGenRef;
	public GameObject tapPrefab;
		
	public GameObject TargetObj;
	
	GameObject tapObj;
	
	public GameObject GunObj;

	public GameObject pauseButton;
	
	public exSpriteFont timerText;
	
	public float startTimer;
	
	float currTime;
	
	public bool isTapScreen;
	
	public GameObject HUDBullets;
	
	
	public GameObject playerbullets;
	
	public enum GamePlayState
	{
		Initialise  ,
		MatchTheNo	,
		ShootTheBottle	,
		LoadingComplete	,
		GameOver		,
		GameWin			,
		Idle		,
	};
	
	public GamePlayState gamePStateObj;
		
	void Awake ()
	{
		gamePStateObj = GamePlayState.Idle;
	}
	
	
	int minutes, seconds, mSeconds;
	/// <summary>
	/// Seconds left for matching. It only decreases inside timerDisplay, so it holds still in every
	/// state but MatchTheNo.
	/// </summary>
	private float reverseTimer = 15;
	
	// Use this for initialization
	void Start ()
	{
		
		SoundManager.changeBGSoundVolume(0.5f);
		HighScoreManager.setMaxNoOfRecords(5);
		isTapScreen = false;
		GunAssRef = GetComponent<GunAssembler>();
		DigitGenRef = GetComponent<DigitGenerator>();

		if (PlayerPrefs.HasKey("HelpScreen"))
		{
			tapObj =Instantiate(tapPrefab) as GameObject;
			gamePStateObj = GamePlayState.Initialise;
		}
		else
		{
			GetComponent<InGameUI>().createHelpScreen();
		}
		
		
		startTimer = 2;
		reverseTimer = 15;
	}
	
	public void createTapText ()
	{
		tapObj =Instantiate(tapPrefab) as GameObject;	
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(gamePStateObj)
		{
		case GamePlayState.Initialise:
			tapTheScreen();
			break;
		case GamePlayState.MatchTheNo:
			
			// DigitGenerator can switch the state to LoadingComplete itself after ten matches,
			// which ends this branch early.
			if(reverseTimer >= 0)
			{
				timerDisplay();
				DigitGenRef.matchTextBothDir();
			}
			else if(DigitGenerator.MatchCounter > 0)
			{
				GunAssRef.animObj.CrossFade(GunAssRef.animClipName[3]);
				gamePStateObj = GamePlayState.LoadingComplete;
				SoundManager.PlaySound(3);
			}
			else 
			{
				gamePStateObj = GamePlayState.GameOver;
			}
			break;
		case GamePlayState.ShootTheBottle:
			break;
		case GamePlayState.LoadingComplete:
			
			if(!GunAssRef.animObj.isPlaying)
			{
				if (!MainMenu.isRemoveAddsPurchased)
				{
					AdMobAndroid.createBanner(AdMobAndroidAd.AD_FTF_BOTTOM, AdMobAdPlacement.BOTTOM_LEFT);
				}
				
				this.GetComponent<LayerManager>().enabled = true;
				this.GetComponent<FirstLayer>().enabled = true;
				this.GetComponent<SecondLayer>().enabled = true;
				this.GetComponent<ThirdLayer>().enabled = true;
				this.GetComponent<BulletFire>().enabled = true;
				
				TargetObj.renderer.enabled = true;
				
				// Disabling this component stops its Update, so the state switch no longer runs
				// after this frame.
				this.enabled = false;
				GunObj.GetComponent<MouseLook>().enabled = true;
				gamePStateObj = GamePlayState.Idle;
				
				DigitGenRef.backMatchingObj();
				HUDBullets.GetComponent<UILayoutManual>().enabled = true;
			}
			break;
		case GamePlayState.GameWin:
			break;
		case GamePlayState.GameOver:
			
			
			GetComponent<InGameUI>().createRetryScreen();
			gamePStateObj  = GamePlayState.Idle;
			break;
		case GamePlayState.Idle:
			break;
		}
	}
	
	void tapTheScreen ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Destroy(tapObj);
			isTapScreen = true;
			// Replaces the Start value with the tap time; timerDisplay measures elapsed time from
			// here.
			startTimer = Time.time;
			currTime = 0;
			
			DigitGenRef.createRandomNo();
			
			gamePStateObj = GamePlayState.MatchTheNo;
			GunAssRef.animObj.CrossFade("PickMagzine");
			playerbullets.renderer.enabled = false;
			pauseButton.SetActive(true);
			GameEngine.CurrentLayer = "HUD";
		}
	}
	
	/// <summary>
	/// The shown seconds come from reverseTimer rounded to two digits, so 9.6 shows 10. The part
	/// after the colon is the elapsed hundredths counted down: 3.27 s elapsed gives 27, shown as
	/// 72.
	/// </summary>
	void timerDisplay ()
	{
		currTime = (float)System.Math.Round((Time.time - startTimer), 2);

		minutes = (int)currTime/60;
		if(minutes>59){
			minutes = minutes%60;		
		}
		
		seconds = (int)currTime%60;
		
		mSeconds = (int)((currTime*100) % 100);
		
		mSeconds = 99 - mSeconds;
		reverseTimer -= Time.deltaTime;
		// Once the countdown passes zero, the second field is forced to 00.
		if(reverseTimer <= 0)
		{
			mSeconds = 0;	
		}
		
		timerText.text = reverseTimer.ToString("00") + ":" + mSeconds.ToString("00");
	}
}
