/*
 * Runs a share panel that slides in over a paused game and sends a stored message to Facebook,
 * Twitter or email. Share stores the message and optional link in static fields and starts
 * SocialEvent("open"). That call disables other buttons, pauses the game, saves the current layer
 * and tweens ShareWindow into view. While IsShareOn is set, Update raycasts each mouse or touch
 * release through the share camera and passes the hit collider's tag back into SocialEvent. The
 * completion events from the Facebook and Twitter composers show a success alert only for a post
 * this panel started. The "back" event reverses the open steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;

/// <summary>
/// A MonoBehaviour must be non-abstract to be attached, so this empty subclass is the component
/// that MainMenu finds by type.
/// </summary>
public class SocialShare : _SocialShare{}


namespace IxlaVel.Gaming.Engine{
	public abstract class _SocialShare :MonoBehaviour
	{	
		
		Vector3 hideLocation;
		/// <summary>
		/// While true, Update forces CurrentLayer to "Social" every frame.
		/// </summary>
		bool isShown = false;
		/// <summary>
		/// The layer that was active before opening, restored by "back".
		/// </summary>
		string lastLayer;

		/// <summary>
		/// These are static, so the last Share call's text and link serve any instance that later
		/// handles a button tag.
		/// </summary>
		static string messageText;
		static string messageLink = null;
		
		
		Camera guiCam;
		/// <summary>
		/// Static gate for Update's raycast: set by "open" and cleared at the end of "back".
		/// </summary>
		public static bool IsShareOn = false;
		public GameObject ShareWindow;
		public GameObject FBTint;
		public GameObject TweetTint;
		public BoxCollider FBBut;
		public BoxCollider TweetBut;
		public string ApplicationName;
		bool isTwitter;
		/// <summary>
		/// Set when a share dialog is launched, so a composer callback shows the success alert only
		/// for a post started here.
		/// </summary>
		bool isPostOn;
		bool isShareClicked;
		void Awake()
		{		
			NotificationCentre.AddObserver (this,"SocialEvent");
		}
		void OnEnable()
		{		
			// The handlers are subscribed in OnEnable and removed in OnDisable, so a disabled
			// panel gets no composer callbacks.
			FacebookManager.facebookComposerCompletedEvent+= ComposerCompletedFB;
			TwitterManager.tweetSheetCompletedEvent+= ComposerCompletedTweeter;
		}
		
		void OnDisable()
		{		
			FacebookManager.facebookComposerCompletedEvent-= ComposerCompletedFB;
			TwitterManager.tweetSheetCompletedEvent-= ComposerCompletedTweeter;
		}

		void ComposerCompletedFB( bool isSuccess  )
		{	
			// The Facebook success alert also requires a connection at callback time.
			if(isPostOn && isSuccess && GameEngine.IsInternetConnection())
			{
				EtceteraAndroid.showAlert(ApplicationName,"Message successfully posted","OK!");
			}
			// Cleared on success and on failure, so a later callback with no new post shows
			// nothing.
			isPostOn = false;
			isShareClicked=false;
		}

		void ComposerCompletedTweeter( bool isSuccess )
		{		
			if(isPostOn && isSuccess)
			{
				EtceteraAndroid.showAlert(ApplicationName,"Message successfully posted","OK!");
			}
			isPostOn = false;
			isShareClicked=false;
		}
		private void sessionOpenedEvent()
		{
			Debug.Log( "SocialShare::sessionOpenedEvent => Successfully logged in to Facebook" );
		}

		
		void Start()
		{
			// Set here over any Inspector value; it is used as every alert title and as the
			// Facebook "name".
			ApplicationName="Shot Dynasty";
			FBTint.SetActive(false);
			TweetTint.SetActive(false);
			TweetBut.enabled = true;
			FBBut.enabled = true;
			// An object tagged "Sharecam" with a camera must exist by Start, because every Update
			// ray is built from it.
			guiCam  = GameObject.FindWithTag("Sharecam").camera;
			FacebookAndroid.init(true);
			TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
			
		}
		
		void Update()
		{

			if (IsShareOn==false) return;
			
			Ray ray = guiCam.ScreenPointToRay ( Input.mousePosition);
			RaycastHit hit;
			
			// Acts only on release of the primary button or touch, so one tap fires one event.
			if (Input.GetMouseButtonUp (0))
			{
				if (Physics.Raycast (ray, out hit))
				{
					// The collider's tag is lower-cased in SocialEvent, so a tag of "Facebook"
					// reaches the "facebook" case; a tag matching no case does nothing.
					StartCoroutine(SocialEvent(hit.collider.tag));
				}
				
				
			}
			if(isShown)
			{
				GameEngine.CurrentLayer = "Social";
				
			}
		}


		public void Share(string message)
		{
			// An empty link leaves the Facebook picture empty and sends mail with the plain
			// subject and body.
			Share (message,string.Empty);
		}

		public void Share(string message, string link)
		{
			messageText = message;
			messageLink = link;
			StartCoroutine(SocialEvent("open"));
		}
		
		
		IEnumerator SocialEvent(string eventName)
		{
			switch (eventName.ToLower())
			{
			case "open":

				
				NotificationCentre.PostNotification(new Notification(this,"DisableButtons"));
				IsShareOn = true;
				isShown = true;
				
				// Captured before Update starts forcing "Social", so "back" can restore the real
				// prior layer.
				lastLayer = GameEngine.CurrentLayer;
				GameEngine.PauseGame(false);
				Debug.Log( "SocialShare::SocialEvent => Social Open Called");
				// Slides the panel to local y 0 over 1 s; ignoretimescale lets the tween run
				// whatever Time.timeScale is.
				iTween.MoveTo(ShareWindow, iTween.Hash("Name","SocialMove","isLocal",true,"ignoretimescale",true,"y",0,"time",1f));
				Debug.Log( "SocialShare::SocialEvent => Social Windows Moving");
				
				break;
			case "facebook":
				
				if (GameEngine.IsInternetConnection())
				{
					// The stored text becomes the caption and the stored link becomes the picture.
					var parameters = new Dictionary<string,object>();
					parameters.Add( "link", "http://goo.gl/F2un94" );
					parameters.Add( "name", ApplicationName );
					parameters.Add( "picture", messageLink );
					parameters.Add( "caption", messageText);
					
					Debug.Log("fb messageText = " + messageText);
					Debug.Log("fb messageLink = " + messageLink);
					
					
					Debug.Log("facebook......" + parameters);
					FacebookAndroid.showFacebookShareDialog(parameters);
					
					isPostOn = true;
				}
				else
				{
					EtceteraAndroid.showAlert(ApplicationName,"Internet connection not available","OK");
				}
				break;
				
			case "twitter":
				if (GameEngine.IsInternetConnection())
				{
					
					// When the user is not logged in, only the login dialog opens and nothing is
					// posted; the user must tap Twitter again after logging in.
					if( TwitterAndroid.isLoggedIn() )
					{
						TwitterAndroid.postStatusUpdate( messageText );
					}
					else
					{
						TwitterAndroid.showLoginDialog();
						isTwitter = true;		
					}
					
					isPostOn = true;
				}
				else
				{
					EtceteraAndroid.showAlert(ApplicationName,"Internet connection not available","OK");
				}
				break;
				
			case "mail":
				if (GameEngine.IsInternetConnection())
				{
					// With a link, the subject becomes a challenge line and a URL is appended to
					// the body; without one, the subject is ApplicationName.
					if(!string.IsNullOrEmpty(messageLink))
					{
						EtceteraAndroid.showEmailComposer( string.Empty, "Beat my High score", messageText+ "<br/>url : http://goo.gl/F2un94", true );
					}
					else
					{
						EtceteraAndroid.showEmailComposer( string.Empty, ApplicationName, messageText, true );
					}
					
				}
				else
				{
					EtceteraAndroid.showAlert(ApplicationName,"Internet connection not available","OK!");
				}
				
				break;
				
				
				
			case "back":
				// Slides the panel down to y -150 over 0.3 s. Yielding on the equal 0.3 s wait
				// restores the layer and unpauses only after the panel is out of view.
				iTween.MoveTo(ShareWindow,  iTween.Hash("Name","SocialMove","isLocal",true,"ignoretimescale",true,"y",-150f,"time",.3f));
				yield return StartCoroutine(  GameEngine.Wait (.3f ));
				
				isShown = false;
				GameEngine.UnPauseGame();
				GameEngine.CurrentLayer = lastLayer;
				IsShareOn = false;
				
				isPostOn = false;
				isShareClicked = false;
				
				// Pairs with the DisableButtons notification sent on "open".
				NotificationCentre.PostNotification(new Notification(this,"EnableButtons"));
				
				break;
				
				
			}
		}





	}
}
