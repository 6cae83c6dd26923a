/*
 * Builds two columns of ten clickable tiles, fills each column with its own shuffled copy of the
 * same ten labels, and lets the player pair equal labels by clicking one tile in each column.
 * Start creates the tiles through createTextNo with placeholder text. MainClass later calls
 * createRandomNo once, then calls matchTextBothDir every frame while the round timer runs. Each
 * tile's label is stored in the name of its first child, and matching compares those names against
 * leftTextStr, the label of the first tile picked. The click flags, the current tile references
 * and the static MatchCounter carry state from one frame to the next.
 */
using UnityEngine;
using System.Collections.Generic;

public class DigitGenerator : MonoBehaviour {
	
	
	/// <summary>
	/// Parent of the left column's tiles; backMatchingObj finds it again through the first tile's
	/// parent and slides it away.
	/// </summary>
	public GameObject LeftTextParent;
	
	public GameObject RightTextParent;
	
	/// <summary>
	/// Tile background prefab; its own y position is the height of row 0 in both columns.
	/// </summary>
	public GameObject TextBGPrefab;
	
	/// <summary>
	/// Tiles in creation order, so index i is row i; createRandomNo writes label i of each array to
	/// the tile at the same index.
	/// </summary>
	public List<GameObject> LeftTextObjList;
	public List<GameObject> RightTextObjList;
	
	/// <summary>
	/// Labels for the left column, sized to ten in Start; createRandomNo fills it with one order of
	/// the chosen stage's labels.
	/// </summary>
	public string[] txtLeft;
	
	public string[] txtRight;
	
	
	/// <summary>
	/// Label prefab; each tile gets one instance as child 0, and every lookup below reads child 0
	/// as the tile's label.
	/// </summary>
	public GameObject textPrefab;
	
	
	/// <summary>
	/// Chooses which label set createRandomNo uses. Random.Range with int arguments excludes the
	/// upper bound, so the value is 0 to 4.
	/// </summary>
	int stageNum;
	/// <summary>
	/// Set on mouse down when the second pick's label equals leftTextStr; read on mouse up to
	/// decide whether the pair is kept or undone.
	/// </summary>
	public bool isMatchTheText;
	
	public bool isRightClick;
	
	public bool isLeftClick;
	/// <summary>
	/// Count of completed pairs, static so MainClass can read it through the class name. It also
	/// picks the next HUD bullet to change, and reaching 10 ends the round.
	/// </summary>
	public static int MatchCounter;
	/// <summary>
	/// Label of the first tile picked in the current pair, whichever column that tile is in.
	/// </summary>
	public string leftTextStr;
	
	/// <summary>
	/// Tiles last picked in each column; the next pick and the mouse-up step use them to restore or
	/// lock their look.
	/// </summary>
	GameObject currLeftObj, currRightObj;
	public GameObject GUICameraObj;
	
	
	/// <summary>
	/// Fetched with GetComponent in Start, so MainClass has to sit on the same GameObject as this
	/// component.
	/// </summary>
	public MainClass mainClassRef;
	
	/// <summary>
	/// Expected to hold children named Bullet_0 upward; each match retextures the one numbered by
	/// the current MatchCounter.
	/// </summary>
	public Transform HUD_Bullets;
	// Use this for initialization
	void Start () {
		LeftTextObjList = new List<GameObject>();
		RightTextObjList = new List<GameObject>();
		mainClassRef = GetComponent<MainClass>();
		
		MatchCounter  = 0;
		
		leftTextStr = string.Empty;
		isMatchTheText = false;
		isRightClick = false;
		isLeftClick = false;
		
		
		// Ten slots, one per tile in each column created below.
		txtLeft = new string[10];
		txtRight = new string[10];
		
		stageNum = Random.Range(0,5);
		
		// The tiles exist from Start on, but they show the placeholder text 0 until createRandomNo
		// runs.
		createTextNo();
	}
	
	
	/// <summary>
	/// Puts the column tags back on every tile, so tiles locked as SLText or SRText can be clicked
	/// again, and gives all tiles one base material color. Dividing the Color by 255 scales 0..255
	/// components into Unity's 0..1 range.
	/// </summary>
	public void resetTextObject ()
	{
		for (int i = 0; i < LeftTextObjList.Count; i++ )
		{
			LeftTextObjList[i].tag = "LeftText";
			LeftTextObjList[i].renderer.material.color = new Color(10f,255,245,255)/255;
		}
	
		for (int i = 0; i < RightTextObjList.Count; i++ )
		{
			RightTextObjList[i].tag = "RightText";
			RightTextObjList[i].renderer.material.color = new Color(10f,255,245,255)/255;
		}
	}
	
	/// <summary>
	/// Creates ten tiles per column, named L0..L9 and R0..R9 and tagged so the click handlers can
	/// tell the columns apart, then gives each tile one label child.
	/// </summary>
	void createTextNo ()
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject TextBGtemp =Instantiate(TextBGPrefab) as GameObject;
			TextBGtemp.transform.parent = LeftTextParent.transform;
			// Rows step down 0.76 local units from the prefab's y. With y = 3, row 9 sits at 3 -
			// 6.84 = -3.84.
			TextBGtemp.transform.localPosition = new Vector3(0,TextBGPrefab.transform.position.y -(i * 0.76f) ,0);
			TextBGtemp.name = "L" + i.ToString();
			TextBGtemp.tag = "LeftText";	
			LeftTextObjList.Add(TextBGtemp);
		}
		
		for (int i = 0; i < 10; i++)
		{
			GameObject TextBGtemp =Instantiate(TextBGPrefab) as GameObject;
			TextBGtemp.transform.parent = RightTextParent.transform;
			TextBGtemp.transform.localPosition = new Vector3(0,TextBGPrefab.transform.position.y - (i * 0.76f),0);
			TextBGtemp.name = "R"+i.ToString();
			TextBGtemp.tag = "RightText";	
			RightTextObjList.Add(TextBGtemp);
		}
		
		
	
		for (int i = 0; i < LeftTextObjList.Count; i++)
		{
			GameObject textobj =Instantiate(textPrefab) as GameObject;
			textobj.name = "LeftText_" + i.ToString();
			textobj.transform.parent = LeftTextObjList[i].transform;
			// The prefab's own position is reused as the label's local offset inside its tile.
			textobj.transform.localPosition = textPrefab.transform.position;
			
			// Takes the first exSpriteFont on the label; indexing an empty array throws if the
			// prefab has none.
			exSpriteFont t = textobj.GetComponents<exSpriteFont>()[0];
			t.text = "0";
		}
		
		
		for (int i = 0; i < RightTextObjList.Count; i++)
		{
			GameObject textobj =Instantiate(textPrefab) as GameObject;
			textobj.name = "RightText_" + i.ToString();
			textobj.transform.parent = RightTextObjList[i].transform;
			textobj.transform.localPosition = textPrefab.transform.position;
			
			exSpriteFont t = textobj.GetComponents<exSpriteFont>()[0];
			t.text = "0";
		}
	}
	
	
	/// <summary>
	/// Deals the chosen stage's ten labels into both columns in independent random orders. Every
	/// pool holds ten distinct labels, so each label appears exactly once per column and each left
	/// tile has exactly one partner on the right.
	/// </summary>
	public void createRandomNo ()
	{
		int random = 0;
		
		List<string> TempList = new List<string>();
		List<string> TempList2  = new List<string>();
		
		if (stageNum == 0)
		{
			TempList.Add("1");
			TempList.Add("2");
			TempList.Add("3");
			TempList.Add("4");
			TempList.Add("5");
			TempList.Add("6");
			TempList.Add("7");
			TempList.Add("8");
			TempList.Add("9");
			TempList.Add("10");
			
			// TempList2 is a separate copy, so both columns draw from a full pool.
			TempList2.AddRange(TempList);
			
			// Each step removes a random entry from each pool. For example, with pool 1..10,
			// Random.Range(0,10) = 3 puts 4 in txtRight[0] and leaves nine entries for the next
			// draw.
			for (int i = 0; i < 10; i++)
			{	
				random = Random.Range(0,TempList.Count);
				txtRight[ i ] = TempList[ random ].ToString();
				TempList.RemoveAt(random);
				
				
				random = Random.Range(0,TempList2.Count);
				txtLeft[ i ] = TempList2[ random ].ToString();	
				TempList2.RemoveAt(random);
			}
		}
		
		if (stageNum == 1)
		{
			TempList.Add("A");
			TempList.Add("B");
			TempList.Add("C");
			TempList.Add("D");
			TempList.Add("E");
			TempList.Add("F");
			TempList.Add("G");
			TempList.Add("H");
			TempList.Add("I");
			TempList.Add("J");
			
			TempList2.AddRange(TempList);
			
			for (int i = 0; i < 10; i++)
			{	
				random = Random.Range(0,TempList.Count);
				txtRight[ i ] = TempList[ random ].ToString();
				TempList.RemoveAt(random);
				
				
				random = Random.Range(0,TempList2.Count);
				txtLeft[ i ] = TempList2[ random ].ToString();	
				TempList2.RemoveAt(random);
			}
		}
		
		if (stageNum == 2)
		{
			TempList.Add("1");
			TempList.Add("2");
			TempList.Add("3");
			TempList.Add("4");
			TempList.Add("5");
			TempList.Add("A");
			TempList.Add("B");
			TempList.Add("C");
			TempList.Add("D");
			TempList.Add("E");
			
			
			TempList2.AddRange(TempList);
			
			for (int i = 0; i < 10; i++)
			{	
				random = Random.Range(0,TempList.Count);
				txtRight[ i ] = TempList[ random ].ToString();
				TempList.RemoveAt(random);
				
				
				random = Random.Range(0,TempList2.Count);
				txtLeft[ i ] = TempList2[ random ].ToString();	
				TempList2.RemoveAt(random);
			}
		}
		
		if (stageNum == 3)
		{
			TempList.Add("1");
			TempList.Add("3");
			TempList.Add("4");
			TempList.Add("7");
			TempList.Add("8");
			
			TempList.Add("B");
			
			TempList.Add("E");
			TempList.Add("F");
			TempList.Add("H");
			TempList.Add("J");
			
			TempList2.AddRange(TempList);
			
			for (int i = 0; i < 10; i++)
			{	
				random = Random.Range(0,TempList.Count);
				txtRight[ i ] = TempList[ random ].ToString();
				TempList.RemoveAt(random);
				
				
				random = Random.Range(0,TempList2.Count);
				txtLeft[ i ] = TempList2[ random ].ToString();	
				TempList2.RemoveAt(random);
			}
		}
		
		// Stages 3 and 4 build the same ten-label pool.
		if (stageNum == 4)
		{
			TempList.Add("1");
			TempList.Add("3");
			TempList.Add("4");
			TempList.Add("7");
			TempList.Add("8");
			TempList.Add("B");
			TempList.Add("E");
			TempList.Add("F");
			TempList.Add("H");
			TempList.Add("J");
			
			TempList2.AddRange(TempList);
			
			for (int i = 0; i < 10; i++)
			{	
				random = Random.Range(0,TempList.Count);
				txtRight[ i ] = TempList[ random ].ToString();
				TempList.RemoveAt(random);
				
				
				random = Random.Range(0,TempList2.Count);
				txtLeft[ i ] = TempList2[ random ].ToString();	
				TempList2.RemoveAt(random);
			}
		}
		
		
		
			// Writes each label to the visible text and to the child's name. Matching compares
			// names, so the two have to stay in step.
			for (int i = 0; i < LeftTextObjList.Count; i++)
			{
				Transform child = LeftTextObjList[i].transform.GetChild(0);
				exSpriteFont t = child.GetComponents<exSpriteFont>()[0];
				t.text = txtLeft[i];
				child.name = txtLeft[i];
			}
		
		
			for (int i = 0; i < RightTextObjList.Count; i++)
			{
				Transform child = RightTextObjList[i].transform.GetChild(0);
				exSpriteFont t = child.GetComponents<exSpriteFont>()[0];
				t.text = txtRight[i];
				child.name = txtRight[i];
			}
	}
	
	/// <summary>
	/// Handles pair picking when the first tile can come from either column. On mouse down, a tile
	/// becomes the first pick unless the other column already holds one; in that case it becomes
	/// the second pick and is shown as matched if its label equals leftTextStr. On mouse up after
	/// both picks, the pair is either locked or restored, and the flags are cleared.
	/// </summary>
	public void matchTextBothDir()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			Ray ray =GUICameraObj.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Only colliders still tagged RightText or LeftText react. Locked tiles carry SRText
			// or SLText and fall through both checks.
			if(Physics.Raycast(ray, out hit))
			{
				GameObject go = hit.collider.gameObject;
				
				if (go.tag == "RightText")
				{
					SoundManager.PlaySound(5);
					if (isLeftClick == true)
					{
						isRightClick = true;
						currRightObj = go;
						
						// Compares against the child's name, which createRandomNo set to the
						// displayed label.
						if (leftTextStr == currRightObj.transform.GetChild(0).name)
						{
							currRightObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBGBlank") as Texture;
							Transform child = currRightObj.transform.GetChild(0);
							exSpriteFont t = child.GetComponents<exSpriteFont>()[0];
							t.topColor = new Color(3,222,44,255)/255;
							t.botColor = new Color(3,222,44,255)/255;
							isMatchTheText = true;
						}
						else
						{
							isMatchTheText = false;
						}
					}
					else
					{
						
						// Picking a different tile in the same column replaces the first pick, and
						// the old tile gets its normal texture and white text back. Clicking the
						// same tile returns at once, which also skips the end-of-round check for
						// this frame.
						if (isRightClick)
						{
							if (currRightObj == go) return;
							currRightObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBG") as Texture;
							Transform child = currRightObj.transform.GetChild(0);
							exSpriteFont t = child.GetComponents<exSpriteFont>()[0];
							t.topColor = new Color(255,255,255,255)/255;
							t.botColor = new Color(255,255,255,255)/255;
						}
						currRightObj = go;
						// The right tile's label is stored in leftTextStr too, because it holds
						// the first pick's label whichever column that pick is in.
						leftTextStr = currRightObj.transform.GetChild(0).name;
						currRightObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBGBlank") as Texture;
						Transform child1 = currRightObj.transform.GetChild(0);
						exSpriteFont t1 = child1.GetComponents<exSpriteFont>()[0];
						t1.topColor = new Color(255,206,57,255)/255;
						t1.botColor = new Color(255,206,57,255)/255;
						
						
						// Marks the right column as holding the first pick, so the next left click
						// is treated as the second pick.
						isRightClick = true;
						isMatchTheText = false;
						isLeftClick = false;
					}
					
				}
				else if (go.tag == "LeftText")
				{
					SoundManager.PlaySound(5);
					if (isRightClick == true)
					{
						isLeftClick = true;
						currLeftObj = go;
						if (leftTextStr == currLeftObj.transform.GetChild(0).name)
						{
							currLeftObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBGBlank") as Texture;
							Transform child2 = currLeftObj.transform.GetChild(0);
							exSpriteFont t2 = child2.GetComponents<exSpriteFont>()[0];
							t2.topColor = new Color(3,222,44,255)/255;
							t2.botColor = new Color(3,222,44,255)/255;
							isMatchTheText = true;
						}
						else
						{
							isMatchTheText = false;
						}
					}
					else
					{
						if (isLeftClick)
						{
							if (currLeftObj == go) return;
							currLeftObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBG") as Texture;
							Transform child = currLeftObj.transform.GetChild(0);
							exSpriteFont t = child.GetComponents<exSpriteFont>()[0];
							t.topColor = new Color(255,255,255,255)/255;
							t.botColor = new Color(255,255,255,255)/255;
						}
						currLeftObj = go;
						leftTextStr = currLeftObj.transform.GetChild(0).name;
						currLeftObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBGBlank") as Texture;
						Transform child1 = currLeftObj.transform.GetChild(0);
						exSpriteFont t1 = child1.GetComponents<exSpriteFont>()[0];
						t1.topColor = new Color(255,206,57,255)/255;
						t1.botColor = new Color(255,206,57,255)/255;
						isRightClick = false;
						isMatchTheText = false;
						isLeftClick = true;
					}
				}
			}
		}
		else if (Input.GetMouseButtonUp(0)) 
		{
			// A mouse up after only the first pick changes nothing, so the first tile stays
			// highlighted until the second pick.
			if (isLeftClick == true && isRightClick == true)
			{
				if (isMatchTheText == true)
				{
					// Retagging takes both tiles out of the raycast tag checks, and so out of
					// later pairs, until resetTextObject restores their tags.
					currRightObj.tag = "SRText";
					currLeftObj.tag = "SLText";
					// MatchCounter is read before the increment, so the first match changes
					// Bullet_0 and the tenth changes Bullet_9.
					HUD_Bullets.FindChild("Bullet_"+MatchCounter).renderer.material.mainTexture = Resources.Load("GamePlay/EBullet") as Texture;
					
					MatchCounter++;
					
					mainClassRef.GunAssRef.animObj.CrossFade("MagzineLoad");
				}
				else
				{
					// On a wrong pair both tiles get the normal texture and white text back, so
					// both can be picked again.
					currRightObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBG") as Texture;
					currLeftObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBG") as Texture;
					
					Transform child = currRightObj.transform.GetChild(0);
					exSpriteFont t = child.GetComponents<exSpriteFont>()[0];
					t.topColor = new Color(255,255,255,255)/255;
					t.botColor = new Color(255,255,255,255)/255;
					
					child = currLeftObj.transform.GetChild(0);
					t = child.GetComponents<exSpriteFont>()[0];
					t.topColor = new Color(255,255,255,255)/255;
					t.botColor = new Color(255,255,255,255)/255;
				}
				
				isRightClick = false;
				isMatchTheText = false;
				isLeftClick = false;
			}
		}
		
		// Runs every frame whatever the mouse did. Once ten pairs exist, it waits for the current
		// gun animation to stop, then sets MainClass to LoadingComplete and cross-fades clip 3.
		if(!mainClassRef.GunAssRef.animObj.isPlaying && MatchCounter >= 10)
		{
			mainClassRef.gamePStateObj = MainClass.GamePlayState.LoadingComplete;
			mainClassRef.GunAssRef.animObj.CrossFade(mainClassRef.GunAssRef.animClipName[3]);
			SoundManager.PlaySound(3);
		}
	}
	
	
	
	/// <summary>
	/// Stricter form of matchTextBothDir, where the first pick must be on the right and the second
	/// on the left. A left click with no right pick pending does nothing, clicks play no sound, and
	/// mouse up resolves as soon as a left second pick exists.
	/// </summary>
	public void matchTheNumbers()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			Ray ray =GUICameraObj.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				GameObject go = hit.collider.gameObject;
				
				if (go.tag == "RightText")
				{
					
					if (isRightClick)
					{
						if (currRightObj == go) return;
						currRightObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBG") as Texture;
						Transform child = currRightObj.transform.GetChild(0);
						exSpriteFont t = child.GetComponents<exSpriteFont>()[0];
						t.topColor = new Color(255,255,255,255)/255;
						t.botColor = new Color(255,255,255,255)/255;
						
					}
					currRightObj = go;
					leftTextStr = currRightObj.transform.GetChild(0).name;
					currRightObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBGBlank") as Texture;
					Transform child1 = currRightObj.transform.GetChild(0);
					exSpriteFont t1 = child1.GetComponents<exSpriteFont>()[0];
					t1.topColor = new Color(255,206,57,255)/255;
					t1.botColor = new Color(255,206,57,255)/255;
					
					
					isRightClick = true;
					isMatchTheText = false;
					isLeftClick = false;
				}
				else if (go.tag == "LeftText")
				{
					if (isRightClick == true)
					{
						isLeftClick = true;
						currLeftObj = go;
						if (leftTextStr == currLeftObj.transform.GetChild(0).name)
						{
							currLeftObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBGBlank") as Texture;
							Transform child2 = currLeftObj.transform.GetChild(0);
							exSpriteFont t2 = child2.GetComponents<exSpriteFont>()[0];
							t2.topColor = new Color(3,222,44,255)/255;
							t2.botColor = new Color(3,222,44,255)/255;
							isMatchTheText = true;
						}
						else
						{
							isMatchTheText = false;
						}
					}
				}
				
			}
		}
		else if (Input.GetMouseButtonUp(0)) 
		{
			// isLeftClick only becomes true here after a right pick, so this one check covers both
			// picks.
			if (isLeftClick == true)
			{
				if (isMatchTheText == true)
				{
					currRightObj.tag = "SRText";
					currLeftObj.tag = "SLText";
					HUD_Bullets.FindChild("Bullet_"+MatchCounter).renderer.material.mainTexture = Resources.Load("GamePlay/EBullet") as Texture;
					
					MatchCounter++;
					
					mainClassRef.GunAssRef.animObj.CrossFade("MagzineLoad");
				}
				else
				{
					currRightObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBG") as Texture;
					currLeftObj.renderer.material.mainTexture = Resources.Load("GamePlay/TextNumberBG") as Texture;
					
					Transform child = currRightObj.transform.GetChild(0);
					exSpriteFont t = child.GetComponents<exSpriteFont>()[0];
					t.topColor = new Color(255,255,255,255)/255;
					t.botColor = new Color(255,255,255,255)/255;
					
					child = currLeftObj.transform.GetChild(0);
					t = child.GetComponents<exSpriteFont>()[0];
					t.topColor = new Color(255,255,255,255)/255;
					t.botColor = new Color(255,255,255,255)/255;
				}
				
				isRightClick = false;
				isMatchTheText = false;
				isLeftClick = false;
			}
		}
		
		if(!mainClassRef.GunAssRef.animObj.isPlaying && MatchCounter >= 10)
		{
			mainClassRef.gamePStateObj = MainClass.GamePlayState.LoadingComplete;
			mainClassRef.GunAssRef.animObj.CrossFade(mainClassRef.GunAssRef.animClipName[3]);
		}
	}
	
	
	/// <summary>
	/// Slides the two column parents to local x -20 and 20, and the timer's parent to y 215 without
	/// the islocal flag, each over half a second with linear easing. MainClass calls this when
	/// loading completes.
	/// </summary>
	public void backMatchingObj()
	{
		GameObject slideObj = LeftTextObjList[0].transform.parent.gameObject;
		
		iTween.MoveTo(slideObj,iTween.Hash("x",-20f,"islocal",true,"time",0.5f,"easetype",iTween.EaseType.linear));
		
		slideObj = RightTextObjList[0].transform.parent.gameObject;
		
		iTween.MoveTo(slideObj,iTween.Hash("x",20f,"islocal",true,"time",0.5f,"easetype",iTween.EaseType.linear));
		
		slideObj = mainClassRef.timerText.transform.parent.gameObject;
		
		iTween.MoveTo(slideObj,iTween.Hash("y",215f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
}
