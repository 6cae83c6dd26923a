/*
 * Drives the game loop through a static state machine. While in game, each frame it runs the three
 * target layers and the firing update. When DigitGenerator.MatchCounter is no longer positive it
 * ends the round: it removes the banner, shows the game-over screen and disables the touch pad.
 * Pause and resume last one frame each: they toggle the touch pad, then settle into idle or
 * in-game.
 */
using UnityEngine;

public class LayerManager : MonoBehaviour {
	public FirstLayer firstLayerRef;
	public SecondLayer secondLayerRef;
	public ThirdLayer thirdLayerRef;
	public BulletFire bulletFireRef;
	public GameObject cameraObj;

    public enum GameState
    {
        InGame,
        GamePause,
        GameResume,
        GameOver,
        GameIdle
    }
    /// <summary>
    /// The field is static and public, so other scripts can request a pause or resume by assigning
    /// it. Start resets it to InGame.
    /// </summary>
    public static GameState gameStateObj;
    
	// Use this for initialization
	void Start () 
	{
        gameStateObj = GameState.InGame;
		// All four components are fetched from this same GameObject, which replaces any references
		// set in the inspector.
		firstLayerRef = GetComponent<FirstLayer> ();
		secondLayerRef = GetComponent<SecondLayer> ();
		thirdLayerRef = GetComponent<ThirdLayer>();
		bulletFireRef = GetComponent<BulletFire> ();
	}
	void Update () 
	{
        switch (gameStateObj)
        {
            case GameState.InGame:
                {
                    if (DigitGenerator.MatchCounter > 0)
                    {
                        firstLayerRef.FirstLayerUpdate();
                        secondLayerRef.SecondLayerUpdate();
                        thirdLayerRef.ThirdLayerUpdate();
                        bulletFireRef.FireUpdate();
                    }
                    else
                    {
                        AdMobAndroid.destroyBanner();

                        // GameOver ..!
                        GetComponent<InGameUI>().createGameOverScreen();

                        // Disable Touchpad and create game over screen with last score..!
                        bulletFireRef.LeftTouchPad.SetActive(false);
                        // Switching to GameOver makes the branch above run only once. GameOver and
                        // GameIdle then do nothing.
                        gameStateObj = GameState.GameOver;
                    }
                    break;
                }
            case GameState.GamePause:
                {
                    // Stop Touch Events@!
                    GetComponent<BulletFire>().LeftTouchPad.SetActive(false);

                    // While idle, no layer updates run, so targets stop spawning until GameResume
                    // is set.
                    gameStateObj = GameState.GameIdle;
                    break;
                }
            case GameState.GameResume:
                {
                    // Resume Touch Events .!
                    GetComponent<BulletFire>().LeftTouchPad.SetActive(true);

                    gameStateObj = GameState.InGame;
                    break;
                }
            case GameState.GameOver:
                {
                    break;
                }
            case GameState.GameIdle:
                {
                    break;
                }
        }
	}
}
