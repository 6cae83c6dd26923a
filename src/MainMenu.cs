/*
 * Drives the main menu. Start reads the ad-removal flag from PlayerPrefs, starts background music,
 * sets the layer to "Base" and registers the click handlers with NotificationCentre. Each handler
 * switches on the clicked object's parent name, except the help handler, which uses the object's
 * own name. A sub-screen is instantiated at x 15 and tweened to the origin, and the tween's
 * completion callback sets its input layer. "Back" tweens it to x -15 and then destroys it. While
 * a tween runs, CurrentLayer is "Disable". currObj holds the open high-score or options screen,
 * and HelpObj holds the help screen.
 */
using UnityEngine;
using System.Collections.Generic;
using IxlaVel.Gaming;
using IxlaVel.Gaming.Engine;

public class MainMenu : MonoBehaviour {

	public GameObject HighScoreScreen;
	private GameObject HighScoreObj;
	public GameObject OptionScreen;
	public GameObject HelpScreenPref;
	private GameObject HelpObj;
	private GameObject currObj;
	private GameObject nextObj;
	private SocialShare share;

	/// <summary>
	/// True when the "RemoveAdds" key exists in PlayerPrefs; the stored value is never read.
	/// </summary>
	public static bool isRemoveAddsPurchased;
	/// <summary>
	/// Reset to false in Start and set true only on the Restore path, before its inventory query,
	/// marking that query as a restore rather than a purchase.
	/// </summary>
	public static bool isRestoreEvent;

	/// <summary>
	/// Help page counter: 0 shows the first page, 1 after the swap to Help_2; the next tap closes
	/// the screen.
	/// </summary>
	private int HelpTapCount;

	void Start(){
		isRestoreEvent = false;
		if(PlayerPrefs.HasKey("RemoveAdds")){
			isRemoveAddsPurchased = true;
		}else{
			isRemoveAddsPurchased = false;
		}

		SoundManager.changeBGSoundVolume(1.0f);
		SoundManager.PlayBGSound(6);
		GameEngine.CurrentLayer = "Base";
		NotificationCentre.AddObserver(this, "gotFocusEvent");
		NotificationCentre.AddObserver(this, "lostFocusEvent");
		NotificationCentre.AddObserver(this, "mainMenuClickEvent");
		NotificationCentre.AddObserver(this, "highScoreClickEvent");
		NotificationCentre.AddObserver(this, "OptionsClickEvent");
		NotificationCentre.AddObserver(this, "HelpClickEvent");
		// A GameObject named "IxlaVelShare" carrying SocialShare must exist in the scene.
		share = GameObject.Find("IxlaVelShare").GetComponent<SocialShare>();
		
		if(!isRemoveAddsPurchased){
			// The interstitial is shown only when ad removal has not been bought.
			ChartboostAndroid.showInterstitial(null);
		}	
	}
	
	
	private void gotFocusEvent(ButtonEventArgs arg) {
	}
	
	private void lostFocusEvent(ButtonEventArgs arg) {
	}
	
	private void mainMenuClickEvent(ButtonEventArgs arg) {
		// Buttons are named on the parent of the clicked container, so the switch reads the
		// parent's name.
		switch (arg.Container.transform.parent.gameObject.name) {
		case "NewGame":
			Application.LoadLevel("InGame");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "LevelSelection":
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "HighScore":
			// Input stays on "Disable" during the slide-in, and nextScreenCreated then sets
			// "HighScore" or "Option".
			GameEngine.CurrentLayer = "Disable";
			nextScreen(HighScoreScreen,new Vector3(15,0,0));
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Options":
			GameEngine.CurrentLayer = "Disable";
			nextScreen(OptionScreen, new Vector3(15,0,0));
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Help":
			GameEngine.CurrentLayer = "Disable";
			createHelpScreen();
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}

	private void OptionsClickEvent(ButtonEventArgs arg) {
		switch (arg.Container.transform.parent.gameObject.name) {
		case "Back":
			GameEngine.CurrentLayer = "Disable";
			backScreen(new Vector3(-15,0,0));
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Music":
			Transform parentBtn = arg.Container.transform.parent;
			if(SoundManager.IsGameSound){
				// Swaps the icon and then flips the flag, so the icon always shows the new state;
				// setSoundOption reads the same flags when the screen is rebuilt.
				parentBtn.FindChild("MusicImg").renderer.material.mainTexture = Resources.Load("Option/MusicOFF") as Texture;
				SoundManager.PauseBGSound(0);
				SoundManager.IsGameSound = false;
			}else{
				parentBtn.FindChild("MusicImg").renderer.material.mainTexture = Resources.Load("Option/MusicON") as Texture;
				SoundManager.IsGameSound = true;
				SoundManager.ResumeBGSound();
			}

			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "SFX":
			Transform parentBtn1 = arg.Container.transform.parent;
			if(SoundManager.IsSFXSound){
				parentBtn1.FindChild("SFXImg").renderer.material.mainTexture = Resources.Load("Option/SoundOFF") as Texture;
				_SFXController.Mute(true);
				SoundManager.IsSFXSound = false;
			}else{
				parentBtn1.FindChild("SFXImg").renderer.material.mainTexture = Resources.Load("Option/SoundON") as Texture;
				_SFXController.Mute(false);
				SoundManager.IsSFXSound = true;
			}

			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "RemoveAd":
			// Both store actions need a connection. An already-bought ad removal gets an alert
			// instead of a query, so only unbought users reach the inventory query.
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");
			}else{
				if(!isRemoveAddsPurchased){
					EtceteraAndroid.showProgressDialog("RemoveAd","Processing......");
					GoogleIAB.queryInventory(StoreScript.productIDs);
				}else{
					EtceteraAndroid.showAlert("Alert...!!!","Already Purchased.","OK");
				}
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Restore":
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");
			}else{
				if(!isRemoveAddsPurchased){
					EtceteraAndroid.showProgressDialog("Restore","Processing......");
					isRestoreEvent = true;
					GoogleIAB.queryInventory(StoreScript.productIDs);
				}else{
					EtceteraAndroid.showAlert("Alert...!!!","Nothing to Restore!.","OK");
				}
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}

	private void highScoreClickEvent(ButtonEventArgs arg) {
		switch (arg.Container.transform.parent.gameObject.name) {
		case "Back":
			GameEngine.CurrentLayer = "Disable";
			backScreen(new Vector3(-15,0,0));
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Challenge":
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");
			}else{
				// Requires a saved "TotalPlayerDualPistol" key. HS[1] holds newline-separated
				// scores, and the first line is the top score: "1200\n900" gives "1200".
				if(PlayerPrefs.HasKey("TotalPlayerDualPistol")){
					string[] HS = HighScoreManager.displayHighScore("DualPistol");
					string highScoreVal = HS[1];
					EtceteraAndroid.showEmailComposer(string.Empty, "Beat my High score", " Let’s see who is better at shooting bottles! Beat my score "+highScoreVal.Split('\n')[0]+" and become the most celebrated marksman in the town!<br/>url : http://goo.gl/F2un94", true);
				}else{
					EtceteraAndroid.showAlert("Sorry...!!!","Leaderboard not available, Play Game and make Score.","OK");
				}
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "GameCenter":
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}

	private void createHelpScreen(){
		// Instantiated at the prefab's position and slid to x 0; HelpScreenCreated then sets the
		// layer to "Help".
		HelpObj = Instantiate(HelpScreenPref) as GameObject;
		iTween.MoveTo(HelpObj,
		              iTween.Hash("x", 0f, "time", .2f, "easetype", iTween.EaseType.linear, "oncomplete", "HelpScreenCreated", "oncompletetarget", this.gameObject));
	}

	private void HelpScreenCreated(){
		GameEngine.CurrentLayer = "Help";
	}

	private void HelpClickEvent(ButtonEventArgs arg) {
		// Unlike the other handlers, this one switches on the container's own name.
		switch (arg.Container.gameObject.name) {
		case "Help":
			// First tap: swap to Help_2 and count to 1. Second tap: slide out to x -15, and
			// backHelpScreen resets the count, restores "Base" and destroys the screen.
			if(HelpTapCount > 0){
				iTween.MoveTo(HelpObj,
				              iTween.Hash("x", -15f, "time", .2f, "easetype", iTween.EaseType.linear, "oncomplete", "backHelpScreen", "oncompletetarget", this.gameObject));
			}else{
				arg.Container.renderer.material.mainTexture = Resources.Load("Help/Help_2") as Texture;
				HelpTapCount++;
			}
			Debug.Log(arg.Container.gameObject.name);
			break;
		}
	}

	private void backHelpScreen(){
		HelpTapCount = 0;
		GameEngine.CurrentLayer = "Base";
		Destroy(HelpObj);
	}

	private void nextScreen(GameObject currPref, Vector3 pos){
		currObj = Instantiate(currPref) as GameObject;
		currObj.transform.position = pos;
		// Instantiate appends "(Clone)", so "OptionScreen(Clone)" is cut at "(" back to
		// "OptionScreen", which the name checks below and in nextScreenCreated rely on.
		currObj.name = currObj.name.Split('(')[0];
		iTween.MoveTo(currObj,
		              iTween.Hash("position", Vector3.zero, "time", .2f, "easetype", iTween.EaseType.linear, "oncomplete", "nextScreenCreated", "oncompletetarget", this.gameObject));
		// Contents are filled at once, so the screen already shows its values while sliding in.
		if(currObj.name == "HighScoreScreen"){
			setHighScoreValues(currObj);
		}else if(currObj.name == "OptionScreen"){
			setSoundOption();
		}
	}

	/// <summary>
	/// Copies the music and SFX flags onto the icons of currObj, so it must run after nextScreen
	/// has assigned currObj.
	/// </summary>
	private void setSoundOption(){
		if(SoundManager.IsGameSound){
			currObj.transform.FindChild("Music").FindChild("MusicImg").renderer.material.mainTexture = Resources.Load("Option/MusicON") as Texture;
		}else{
			currObj.transform.FindChild("Music").FindChild("MusicImg").renderer.material.mainTexture = Resources.Load("Option/MusicOFF") as Texture;
		}
		if(SoundManager.IsSFXSound){
			currObj.transform.FindChild("SFX").FindChild("SFXImg").renderer.material.mainTexture = Resources.Load("Option/SoundON") as Texture;
		}else{
			currObj.transform.FindChild("SFX").FindChild("SFXImg").renderer.material.mainTexture = Resources.Load("Option/SoundOFF") as Texture;
		}
	}

	/// <summary>
	/// Called by iTween through the "oncomplete" name on this GameObject once the slide-in ends.
	/// </summary>
	private void nextScreenCreated(){
		if(currObj.name == "HighScoreScreen"){
			GameEngine.CurrentLayer = "HighScore";
		}else if(currObj.name == "OptionScreen"){
			GameEngine.CurrentLayer = "Option";
		}
	}

	/// <summary>
	/// Slides out whatever currObj holds; only one such screen is open at a time because the menu
	/// layer is left while it shows.
	/// </summary>
	private void backScreen(Vector3 pos){
		iTween.MoveTo(currObj,
		              iTween.Hash("position", pos, "time", .2f, "easetype", iTween.EaseType.linear, "oncomplete", "backEvent", "oncompletetarget", this.gameObject));
	}

	private void backEvent(){
		GameEngine.CurrentLayer = "Base";
		// Destroyed only after the slide-out finishes, so the tween never targets a missing
		// object.
		Destroy(currObj);
	}

	private void highScoreGoBack(){

	}

	private void setHighScoreValues(GameObject HSObj){
		// With no saved scores, the prefab's default texts stay in place.
		if(!PlayerPrefs.HasKey("TotalPlayerDualPistol")){
			return;
		}
		string[] HS = HighScoreManager.displayHighScore("DualPistol");
		string name = HS[0];
		// Trimming drops a trailing newline that would otherwise make an empty last entry:
		// "AL\nBO\n" gives 2 names, and slots 3 to 5 show "-".
		name = name.Trim();
		string score = HS[1];
		score = score.Trim();
		
		List<string> highScoreName = new List<string>(name.Split('\n'));
		List<string> highScoreVal = new List<string>(score.Split('\n'));
		
		// Fills only the children named PlayerName_1 to _5 and Score_1 to _5, each needing an
		// exSpriteFont. Names are upper-cased and scores are used as stored.
		foreach(Transform child in HSObj.transform){
			if(child.name == "PlayerName"){
				foreach(Transform nameChild in child){
					if(nameChild.name == "PlayerName_1"){
						if(highScoreName.Count >= 1){
							nameChild.gameObject.GetComponent<exSpriteFont>().text = highScoreName[0].ToUpper();
						}else{
							nameChild.gameObject.GetComponent<exSpriteFont>().text = "-";
						}
					}else if(nameChild.name == "PlayerName_2"){
						if(highScoreName.Count >= 2){
							nameChild.gameObject.GetComponent<exSpriteFont>().text = highScoreName[1].ToUpper();
						}else{
							nameChild.gameObject.GetComponent<exSpriteFont>().text = "-";
						}
					}else if(nameChild.name == "PlayerName_3"){
						if(highScoreName.Count >= 3){
							nameChild.gameObject.GetComponent<exSpriteFont>().text = highScoreName[2].ToUpper();
						}else{
							nameChild.gameObject.GetComponent<exSpriteFont>().text = "-";
						}
					}else if(nameChild.name == "PlayerName_4"){
						if(highScoreName.Count >= 4){
							nameChild.gameObject.GetComponent<exSpriteFont>().text = highScoreName[3].ToUpper();
						}else{
							nameChild.gameObject.GetComponent<exSpriteFont>().text = "-";
						}
					}else if(nameChild.name == "PlayerName_5"){
						if(highScoreName.Count >= 5){
							nameChild.gameObject.GetComponent<exSpriteFont>().text = highScoreName[4].ToUpper();
						}else{
							nameChild.gameObject.GetComponent<exSpriteFont>().text = "-";
						}
					}
				}
			}else if(child.name == "Score"){
				foreach(Transform valChild in child){
					if(valChild.name == "Score_1"){
						if(highScoreVal.Count >= 1){
							valChild.gameObject.GetComponent<exSpriteFont>().text = highScoreVal[0];
						}else{
							valChild.gameObject.GetComponent<exSpriteFont>().text = "-";
						}
					}else if(valChild.name == "Score_2"){
						if(highScoreVal.Count >= 2){
							valChild.gameObject.GetComponent<exSpriteFont>().text = highScoreVal[1];
						}else{
							valChild.gameObject.GetComponent<exSpriteFont>().text = "-";
						}
					}else if(valChild.name == "Score_3"){
						if(highScoreVal.Count >= 3){
							valChild.gameObject.GetComponent<exSpriteFont>().text = highScoreVal[2];
						}else{
							valChild.gameObject.GetComponent<exSpriteFont>().text = "-";
						}
					}else if(valChild.name == "Score_4"){
						if(highScoreVal.Count >= 4){
							valChild.gameObject.GetComponent<exSpriteFont>().text = highScoreVal[3];
						}else{
							valChild.gameObject.GetComponent<exSpriteFont>().text = "-";
						}
					}else if(valChild.name == "Score_5"){
						if(highScoreVal.Count >= 5){
							valChild.gameObject.GetComponent<exSpriteFont>().text = highScoreVal[4];
						}else{
							valChild.gameObject.GetComponent<exSpriteFont>().text = "-";
						}
					}
				}
			}
		}
	}
}
