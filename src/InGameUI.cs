/*
 * Runs the overlay screens shown during play (help, pause, options, retry, game over and name
 * entry). It registers button event names with NotificationCentre, spawns screen prefabs, slides
 * them in or out with iTween and sets GameEngine.CurrentLayer to the layer each screen works in.
 * currObj holds the screen on display and nextObj the one sliding in; each tween's oncomplete
 * callback destroys the old screen and moves the new one into currObj, so another transition
 * should not start before that callback runs. Name entry reads the touch keyboard in Update and
 * saves scores through HighScoreManager.
 */
using System;
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class InGameUI : MonoBehaviour {
	/// <summary>
	/// Handle to the open touch keyboard; Update reads it only while isKeyboardActive is true.
	/// </summary>
	private TouchScreenKeyboard keyboard;
	public GameObject RetryScreenPrefab, GameOverPrefab, PausePrefab, OptionPrefab, ENamePrefab, HelpScreenPref;
	private GameObject HelpObj, GameOverScreen, PauseScreen, OptionScreen, EnterName;
	/// <summary>
	/// currObj is the screen on display; nextObj is the screen being slid in by nextScreen or
	/// backScreen until its callback moves it into currObj.
	/// </summary>
	private GameObject currObj, nextObj;
	SocialShare share;
	private bool isKeyboardActive;
	/// <summary>
	/// Counts taps on the help screen: the first tap loads the second page and the next tap slides
	/// the screen away; backHelpScreen resets it to 0.
	/// </summary>
	private int HelpTapCount;
	/// <summary>
	/// Name typed or loaded for the high score table, cut to 10 characters before it is shown or
	/// saved.
	/// </summary>
	private string playerName;
	private GameObject NameTextObj;

	// Use this for initialization
	void Start () {
		// Hides the keyboard's own input field; Update copies the typed text into NameTextObj
		// instead.
		TouchScreenKeyboard.hideInput = true;
		isKeyboardActive = false;
		// Each name registered here is also the name of a handler method in this class that takes
		// ButtonEventArgs.
		NotificationCentre.AddObserver(this,"gotFocusEvent");
		NotificationCentre.AddObserver(this,"lostFocusEvent");
		NotificationCentre.AddObserver(this,"GameOverClickEvent");
		NotificationCentre.AddObserver(this,"PauseScreenClickEvent");
		NotificationCentre.AddObserver(this,"OptionsClickEvent");
		NotificationCentre.AddObserver(this,"RetryClickEvent");
		NotificationCentre.AddObserver(this,"HelpClickEvent");
		NotificationCentre.AddObserver(this,"ENameClickEvent");
		// Finds the share component by object name once; the game over Share button uses it.
		share = GameObject.Find("IxlaVelShare").GetComponent<SocialShare>();
	}
	private void gotFocusEvent(ButtonEventArgs arg){
	}
	private void lostFocusEvent(ButtonEventArgs arg){
	}
	
	
	
	//Creates Help Screen...
	public void createHelpScreen(){
		// The "Help" layer stays set until backHelpScreen switches to "HUD".
		GameEngine.CurrentLayer = "Help";
		HelpObj = Instantiate(HelpScreenPref) as GameObject;
	}
	private void HelpScreenCreated(){
	
	}
	
	
	
	//Help Screen Button Events...
	private void HelpClickEvent(ButtonEventArgs arg){
		switch(arg.Container.gameObject.name){
		case "Help":
			// With a count of 0 the tapped object gets the Help/Help_2 texture; any later tap
			// slides HelpObj to y 10 over 0.2 s, and backHelpScreen runs when that tween ends.
			if(HelpTapCount > 0){
				iTween.MoveTo(HelpObj, iTween.Hash("y", 10f, "time", .2f, "easetype", iTween.EaseType.linear,"oncomplete", "backHelpScreen","oncompletetarget", gameObject));
			}else{
				arg.Container.renderer.material.mainTexture = Resources.Load("Help/Help_2") as Texture;
				HelpTapCount++;
			}
			Debug.Log(arg.Container.gameObject.name);
			break;
		}
	}
	private void backHelpScreen(){
		// Writes the HelpScreen preference and returns MainClass to its Initialise state before
		// the layer goes back to HUD and the help object is destroyed.
		PlayerPrefs.SetString("HelpScreen", "1");
		GetComponent<MainClass>().gamePStateObj =  MainClass.GamePlayState.Initialise;
		GetComponent<MainClass>().createTapText();
		HelpTapCount = 0;
		GameEngine.CurrentLayer = "HUD";
		Destroy(HelpObj);
	}
	
	
	//Retry Button...
	private void RetryClickEvent(ButtonEventArgs arg){
		// Buttons are matched by the name of the tapped container's parent, not the container
		// itself.
		switch(arg.Container.transform.parent.gameObject.name){
		case "Restart":
			Application.LoadLevel("InGame");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Share":
			break;
		case "MainMenu":
			Application.LoadLevel("Menu");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}
	
	
	//Game Over Button...
	private void GameOverClickEvent(ButtonEventArgs arg){
		switch(arg.Container.transform.parent.gameObject.name){
		case "Restart":
			Application.LoadLevel("InGame");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Share":
			// The text carries the current BulletFire.GameScore; a score of 120 gives "...Beat my
			// score 120 and become...".
			string message = "Let’s see who is better at shooting bottles! Beat my score " + BulletFire.GameScore.ToString() + " and become the most celebrated marksman in the town!";
			share.Share(message,"http://goo.gl/ytFzWr");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "MainMenu":
			Application.LoadLevel("Menu");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}
	
	
	
	//Enter Screen Button...
	private void ENameClickEvent(ButtonEventArgs arg){
		switch(arg.Container.transform.parent.gameObject.name){
		case "NameField":
			// Opens the keyboard with empty text and clears playerName; Update then copies
			// keyboard.text into playerName each frame until the keyboard is done.
			keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
			isKeyboardActive = true;
			playerName = "";
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "OK":
			// An empty name only shows an alert and leaves the name screen open; otherwise a name
			// longer than 10 characters keeps its first 10, the score is saved to the DualPistol
			// board and the name screen is destroyed.
			if(string.IsNullOrEmpty(playerName)){
				EtceteraAndroid.showAlert("Sorry...!!!", "Please Enter Your Name.", "OK");
			}else{
				if(playerName.Length > 10){
					playerName = playerName.Substring(0, 10);
				}
				HighScoreManager.saveHighScore(BulletFire.GameScore, playerName, "DualPistol");
				GameEngine.CurrentLayer = "Base";
				Destroy(EnterName);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}
	
	
	//Options Screen button Events...
	private void OptionsClickEvent(ButtonEventArgs arg){
		switch(arg.Container.transform.parent.gameObject.name){
		case "Back":
			// The layer stays "Disable" during the slide; backScreenCreated sets "Base" once the
			// pause screen has replaced the options screen.
			GameEngine.CurrentLayer = "Disable";
			backScreen(PausePrefab);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Music":
			Transform MusicButt = arg.Container.transform.parent;
			// Each tap flips IsGameSound, swaps the MusicImg texture to match, and pauses or
			// resumes the background sound.
			if(SoundManager.IsGameSound){
				MusicButt.FindChild("MusicImg").renderer.material.mainTexture = Resources.Load("Option/MusicOFF") as Texture;
				SoundManager.PauseBGSound(0);
				SoundManager.IsGameSound = false;
			}else{
				MusicButt.FindChild("MusicImg").renderer.material.mainTexture = Resources.Load("Option/MusicON") as Texture;
				SoundManager.IsGameSound = true;
				SoundManager.ResumeBGSound();
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "SFX":
			Transform SFXButt = arg.Container.transform.parent;
			// Same toggle for sound effects, muting or unmuting through _SFXController and
			// flipping IsSFXSound.
			if(SoundManager.IsSFXSound){
				SFXButt.FindChild("SFXImg").renderer.material.mainTexture = Resources.Load("Option/SoundOFF") as Texture;
				_SFXController.Mute(true);
				SoundManager.IsSFXSound = false;
			}else{
				SFXButt.FindChild("SFXImg").renderer.material.mainTexture = Resources.Load("Option/SoundON") as Texture;
				_SFXController.Mute(false);
				SoundManager.IsSFXSound = true;
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "RemoveAd":
			// Without a connection only an alert shows; with one, and if ads are not yet removed,
			// a progress dialog shows while the inventory for StoreScript.productIDs is queried.
			if(GameEngine.IsInternetConnection() == false){
				EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
			}else{
				if(!MainMenu.isRemoveAddsPurchased){
					EtceteraAndroid.showProgressDialog("RemoveAd", "Processing......");
					GoogleIAB.queryInventory(StoreScript.productIDs);
				}else{
					EtceteraAndroid.showAlert("Alert...!!!", "Already Purchased.", "OK");
				}
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Restore":
			if(GameEngine.IsInternetConnection() == false){
				EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
			}else{
				if(!MainMenu.isRemoveAddsPurchased){
					EtceteraAndroid.showProgressDialog("Restore", "Processing......");
					// Differs from RemoveAd only in setting MainMenu.isRestoreEvent before the
					// same inventory query.
					MainMenu.isRestoreEvent = true;
					GoogleIAB.queryInventory(StoreScript.productIDs);
				}else{
					EtceteraAndroid.showAlert("Alert...!!!", "Nothing to Restore!.", "OK");
				}
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}
	
	
	//Pause Screen Button Events...
	private void PauseScreenClickEvent(ButtonEventArgs arg){
		switch(arg.Container.transform.parent.gameObject.name){
		case "Pause":
			// Pausing removes the banner, flags GamePause, spawns the pause screen and stops time
			// with timeScale 0; the pause tweens set ignoretimescale so they still move while time
			// is stopped.
			AdMobAndroid.destroyBanner();
			LayerManager.gameStateObj = LayerManager.GameState.GamePause;
			createPauseScreen();
			GameEngine.CurrentLayer = "Disable";
			Time.timeScale = 0;
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Resume":
			// The banner returns only when ads are not removed and LayerManager is enabled;
			// timeScale goes back to 1 in pauseScreenBacked after the slide-out, not here.
			if(!MainMenu.isRemoveAddsPurchased){
				if(GetComponent<LayerManager>().enabled){
					AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
				}
			}
			LayerManager.gameStateObj = LayerManager.GameState.GameResume;
			GameEngine.CurrentLayer = "Disable";
			pauseScreenGoBack();
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Options":
			GameEngine.CurrentLayer = "Disable";
			nextScreen(OptionPrefab);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "MainMenu":
			// Time is restored before the menu loads, because Time.timeScale is global and a value
			// of 0 set on pause would carry into the new scene.
			Time.timeScale = 1;
			Application.LoadLevel("Menu");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}

	
	
	/// <summary>
	/// Slides currObj to x 10 and a new instance of screenPref to x 20 over the same 0.3 s;
	/// nextScreenCreated runs off the new screen's tween.
	/// </summary>
	private void nextScreen(GameObject screenPref){
		iTween.MoveTo(currObj, iTween.Hash("x", 10f, "time", .3f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		nextObj = Instantiate(screenPref) as GameObject;
		// Instantiate names the copy with a "(Clone)" suffix; splitting at '(' restores the prefab
		// name so the "OptionScreen" comparisons here match.
		nextObj.name = nextObj.name.Split('(')[0];
		iTween.MoveTo(nextObj, iTween.Hash("x", 20f, "time", .3f, "easetype", iTween.EaseType.linear, "ignoretimescale", true,"oncomplete", "nextScreenCreated","oncompletetarget", gameObject));
		// Option icons are set right away from the SoundManager flags, while the screen is still
		// sliding in.
		if(nextObj.name == "OptionScreen"){
			setSoundOption();
		}
	}
	private void nextScreenCreated(){
		// The options screen gets the "Option" layer and any other screen "Base"; the old screen
		// is destroyed only after the slide ends.
		if(nextObj.name == "OptionScreen"){
			GameEngine.CurrentLayer = "Option";
		}else{
			GameEngine.CurrentLayer = "Base";
		}
		Destroy(currObj);
		currObj = nextObj;
	}
	
	private void backScreen(GameObject screenPref){
		nextObj = Instantiate(screenPref) as GameObject;
		// The returning screen starts at x 30 so it moves to x 20 while the current screen moves
		// to x 10.
		nextObj.transform.position = new Vector3(30, 200, 25);
		nextObj.name = nextObj.name.Split('(')[0];
		iTween.MoveTo(nextObj, iTween.Hash("x", 20f, "time", .3f, "easetype", iTween.EaseType.linear,"ignoretimescale", true,"oncomplete", "backScreenCreated","oncompletetarget", gameObject));
		iTween.MoveTo(currObj, iTween.Hash("x", 10f, "time", .3f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
	}
	private void backScreenCreated(){
		GameEngine.CurrentLayer = "Base";
		Destroy(currObj);
		currObj = nextObj;
	}
	
	
	
	/// <summary>
	/// Shows the score like createGameOverScreen, but also trims the clone name, and its callback
	/// screenCreated sets the Base layer.
	/// </summary>
	public void createScreen(GameObject screenPref){
		currObj = Instantiate(screenPref) as GameObject;
		currObj.name = currObj.name.Split('(')[0];
		currObj.transform.FindChild("Score").FindChild("ScoreText").GetComponent<exSpriteFont>().text = "SCORE  " + BulletFire.GameScore.ToString();
		iTween.MoveTo(currObj, iTween.Hash("x", 20f, "time", .5f, "easetype", iTween.EaseType.linear,"ignoretimescale", true,"oncomplete", "screenCreated","oncompletetarget", gameObject));
	}
	
	//Sound Option...
	private void setSoundOption(){
		if(SoundManager.IsGameSound){
			nextObj.transform.FindChild("Music").FindChild("MusicImg").renderer.material.mainTexture = Resources.Load("Option/MusicON") as Texture;
		}else{
			nextObj.transform.FindChild("Music").FindChild("MusicImg").renderer.material.mainTexture = Resources.Load("Option/MusicOFF") as Texture;
		}
		if(SoundManager.IsSFXSound){
			nextObj.transform.FindChild("SFX").FindChild("SFXImg").renderer.material.mainTexture = Resources.Load("Option/SoundON") as Texture;
		}else{
			nextObj.transform.FindChild("SFX").FindChild("SFXImg").renderer.material.mainTexture = Resources.Load("Option/SoundOFF") as Texture;
		}
	}
	
	private void screenCreated(){
		GameEngine.CurrentLayer = "Base";
	}
	
	
	//Retry Button Click...
	public void createRetryScreen(){
		// Sets Base at once, since this tween has no completion callback.
		GameEngine.CurrentLayer = "Base";
		currObj = Instantiate(RetryScreenPrefab) as GameObject;
		iTween.MoveTo(currObj, iTween.Hash("x", 20f, "time", .2f, "easetype", iTween.EaseType.linear,"ignoretimescale", true));
	}
	
	
	
	
	
	// Create Game Over screen...
	public void createGameOverScreen(){
		currObj = Instantiate(GameOverPrefab) as GameObject;
		currObj.transform.FindChild("Score").FindChild("ScoreText").GetComponent<exSpriteFont>().text = "SCORE  " + BulletFire.GameScore.ToString();
		iTween.MoveTo(currObj, iTween.Hash("x", 20f, "time", .5f, "easetype", iTween.EaseType.linear,"ignoretimescale", true,"oncomplete", "gameOverScreenCreated","oncompletetarget", gameObject));
	}
	/// <summary>
	/// Shows an interstitial unless ads are removed, then decides whether a name must be entered.
	/// </summary>
	private void gameOverScreenCreated(){
		if(!MainMenu.isRemoveAddsPurchased){
			ChartboostAndroid.showInterstitial(null);
		}
		// With a saved board, the first line of each displayHighScore column gives the first name
		// and score; e.g. "ANN" with 150 and a game score of 200 opens name entry prefilled with
		// ANN, while a game score of 150 or less is saved under ANN at once.
		if(PlayerPrefs.HasKey("TotalPlayerDualPistol")){
			string[] result = HighScoreManager.displayHighScore("DualPistol");
			string name = result[0].Split('\n')[0];
			string str = result[1].Split('\n')[0];
			int val = int.Parse(str);
			playerName = name;
			if(BulletFire.GameScore > val){
				createEnterNameScreen();
			}else{
				GameEngine.CurrentLayer = "Base";
				HighScoreManager.saveHighScore(BulletFire.GameScore, name, "DualPistol");
			}
		}else{
			createEnterNameScreen();
		}
		
	}
	private void createEnterNameScreen(){
		EnterName = Instantiate(ENamePrefab) as GameObject;
		GameEngine.CurrentLayer = "EnterName";
		NameTextObj = EnterName.transform.FindChild("NameField").FindChild("NameText").gameObject;
		// On the first save the name starts as the text the prefab's NameText already holds;
		// otherwise the loaded name is shown in upper case.
		if(!PlayerPrefs.HasKey("TotalPlayerDualPistol")){
			playerName = NameTextObj.GetComponent<exSpriteFont>().text;
		}else{
			NameTextObj.GetComponent<exSpriteFont>().text = playerName.ToUpper();
		}
	}

	// Update is called once per frame
	void Update () {
		if(isKeyboardActive){
			// keyboard.text is read while the keyboard is open and once more when it is done, so
			// the last characters typed are kept.
			if(keyboard.active || keyboard.done){
				playerName = keyboard.text;
				// Cut on every frame, so a longer entry both shows and saves as its first 10
				// characters.
				if(playerName.Length > 10){
					playerName = playerName.Substring(0, 10);
				}
				NameTextObj.GetComponent<exSpriteFont>().text = playerName.ToUpper();
			}
			// After done, reading stops; another NameField tap opens a new keyboard.
			if(keyboard.done){
				isKeyboardActive = false;
			}
		}
		
	}
	
	
	//Create PauseScreen...
	private void createPauseScreen(){
		currObj = Instantiate(PausePrefab) as GameObject;
		iTween.MoveTo(currObj, iTween.Hash("x", 20f, "time", .2f, "easetype", iTween.EaseType.linear,"ignoretimescale", true,"oncomplete", "pauseScreenCreated","oncompletetarget", gameObject));
	}
	/// <summary>
	/// Runs once the pause screen has slid in: shows an interstitial unless ads are removed, then
	/// sets the Base layer.
	/// </summary>
	private void pauseScreenCreated(){
		if(!MainMenu.isRemoveAddsPurchased){
			ChartboostAndroid.showInterstitial(null);
		}
		GameEngine.CurrentLayer = "Base";
	}
	
	//Back PauseScreen...
	private void pauseScreenGoBack(){
		iTween.MoveTo(currObj, iTween.Hash("x", 10f, "time", .2f, "easetype", iTween.EaseType.linear,"ignoretimescale", true,"oncomplete", "pauseScreenBacked","oncompletetarget", gameObject));
	}
	private void pauseScreenBacked(){
		// Time resumes only after the pause screen has slid out; then the HUD layer returns and
		// the screen is destroyed.
		Time.timeScale = 1;
		GameEngine.CurrentLayer = "HUD";
		Destroy(currObj);
	}

}
