/*
 * Runs a victory screen built from GUIText and GUITexture objects under this transform. Awake
 * looks up each element by its scene name. Start hides them all, reads the level's gold and silver
 * goal times from PlayerPrefs and lays out two square panels from the screen height: a timer panel
 * left of centre and a race panel right of centre. OnGUI waits for
 * GamePlayManager.ShowVictoryScreen, then shows the elements, grades GUI_Timer.GameSeconds against
 * the goals, may store a new best time and medal, and saves PlayerPrefs on a later call. When the
 * flag drops, it clears its state and hides everything again.
 */
using System.Globalization;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GUI_VictoryScreen : MonoBehaviour {
	
	public Color GoldColor;
	public Color SilverColor;
	public Color BronzeColor;
	
	public float VictoryTime;
	
	/// <summary>
	/// Title messages; Start casts a randomly chosen entry to string, so every entry must be a
	/// string.
	/// </summary>
	public Array WinningMsgs = new Array(new object[] {
								"Well Done!",
								"Way to go!",
								"Good Job!"
								});
	
	[System.NonSerialized]
	public static bool FirstUpdate;
	public bool HideVictoryFired = false;
	
	//Positioning
	public GameObject GUI_V_Title;
	public GameObject GUI_V_Overlay;
	
	//Buttons
	public GameObject GUI_V_Retry;
	public GameObject GUI_V_NextLevel;
		
	//GUI_V_T
	public GameObject GUI_V_Time; 
	public GameObject GUI_V_Record; 
	
	public GameObject GUI_V_T_BlackBG;
	public GameObject GUI_V_T_WhiteBG;
	
	public GameObject GUI_V_T_RTimeTitle;
	public GameObject GUI_V_T_RTime;
	
	public GameObject GUI_V_T_TimeTitle;
	public GameObject GUI_V_T_Time;
	
	
	//GUI_V_R
	public GameObject GUI_V_R_Title;
	public GameObject GUI_V_R_Gold;
	public GameObject GUI_V_R_Silver;
	public GameObject GUI_V_R_Bronze;
	
	public GameObject GUI_V_R_WhiteBG;
	public GameObject GUI_V_R_BlackBG;
	
	public Rect R_WhitePos; 
	public Rect T_WhitePos; 
	
	/// <summary>
	/// Static, so it is shared by every instance. True means this showing has been graded and its
	/// texts are filled in.
	/// </summary>
	[System.NonSerialized]
	public static bool ScoreSet = false; 
	/// <summary>
	/// Makes OnGUI call PlayerPrefs.Save once per showing. It is reset together with ScoreSet when
	/// the screen hides.
	/// </summary>
	public bool PPSaved = false;
	/// <summary>
	/// Loaded in Start under the level name plus a suffix. A missing key reads as 0, so almost no
	/// time would count as gold.
	/// </summary>
	public float GoldGoalTime;
	public float SilverGoalTime; 
	
	
	/// <summary>
	/// Cached in Awake, and most of the layout math reads these values. The overlay insets read
	/// Screen directly instead.
	/// </summary>
	public float ScreenWidth;
	public float ScreenHeight;
	
	/// <summary>
	/// GameObject.Find returns only active objects, so each named element must be active when Awake
	/// runs. A missing one stays null, and the first access to it in Start throws.
	/// </summary>
	public void Awake () {
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
		
		GUI_V_Title = GameObject.Find("GUI_V_Title");
		GUI_V_Overlay = GameObject.Find("GUI_V_Overlay");
		GUI_V_Retry = GameObject.Find("GUI_V_Retry");
		GUI_V_NextLevel = GameObject.Find("GUI_V_NextLevel");
		GUI_V_Time = GameObject.Find("GUI_V_Time"); 
		GUI_V_Record = GameObject.Find("GUI_V_Record");
		
		GUI_V_T_RTimeTitle = GameObject.Find("GUI_V_T_RTimeTitle");
		GUI_V_T_RTime = GameObject.Find("GUI_V_T_RTime");   

		GUI_V_T_TimeTitle = GameObject.Find("GUI_V_T_TimeTitle");
		GUI_V_T_Time = GameObject.Find("GUI_V_T_Time");  
		
		GUI_V_T_BlackBG = GameObject.Find("GUI_V_T_BlackBG");
		GUI_V_T_WhiteBG = GameObject.Find("GUI_V_T_WhiteBG"); 
		
		GUI_V_R_Title = GameObject.Find("GUI_V_R_Title"); 
		GUI_V_R_Gold = GameObject.Find("GUI_V_R_Gold"); 
		GUI_V_R_Silver = GameObject.Find("GUI_V_R_Silver"); 
		GUI_V_R_Bronze = GameObject.Find("GUI_V_R_Bronze"); 
		
		GUI_V_R_WhiteBG = GameObject.Find("GUI_V_R_WhiteBG");
		GUI_V_R_BlackBG = GameObject.Find("GUI_V_R_BlackBG"); 
	}
	
	/// <summary>
	/// Hiding must come before the screen is shown, because OnGUI re-enables the same elements with
	/// the same traversal.
	/// </summary>
	public void Start () {		
		//Screen Sizing
		GUI_V_Overlay.guiTexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		
		GoldGoalTime = PlayerPrefs.GetFloat(Application.loadedLevelName + "_GoldGoalTime");
		SilverGoalTime = PlayerPrefs.GetFloat(Application.loadedLevelName + "_SilverGoalTime");
		
		//used to loop through transform.childCount.
		foreach (Transform t in transform) 
		{
			// A child that has children is treated as a group, and only its direct children are
			// toggled. Deeper levels are not touched. An object with a GUIText is handled as text,
			// even if it also has a GUITexture.
			if (t.childCount != 0)
			{
				foreach (Transform t2 in t) 
				{
					//Toggle on/off functions for GUI
					if (t2.guiText != null)
					{
						t2.guiText.enabled = false;
					}
					else if (t2.guiTexture != null)
					{
						t2.guiTexture.enabled = false;
					}	
				}
			}
			else 
			{
				//Toggle on/off functions for GUI
				if (t.guiText != null)
				{
					t.guiText.enabled = false;
				}
				else if (t.guiTexture != null)
				{
					t.guiTexture.enabled = false;
				}
			}
		}
		
		// Font size scales with screen height: 720 pixels high gives 160. The title is centred
		// horizontally, 15 pixels below the top.
		GUI_V_Title.guiText.fontSize = (int)(ScreenHeight/4.5f);
		GUI_V_Title.guiText.text = (string)WinningMsgs[Random.Range(0, WinningMsgs.length)];
		GUI_V_Title.guiText.pixelOffset = new Vector2((ScreenWidth/2), (ScreenHeight - 15));
		
		GUI_V_Overlay.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
				
		//----------- COMPLETE timer screen ----------//
		GUI_V_T_WhiteBG.guiTexture.pixelInset = new Rect((ScreenWidth/2 - (ScreenHeight/2)) - (ScreenHeight /8), ScreenHeight/4, ScreenHeight/2, ScreenHeight/2);
		T_WhitePos = GUI_V_T_WhiteBG.guiTexture.pixelInset;
		// The black square sits inside the white one with a border of width/20 on each side. With
		// a width of 360 that is 18, giving a 324-pixel square at (208, 198).
		GUI_V_T_BlackBG.guiTexture.pixelInset = new Rect(T_WhitePos.x + T_WhitePos.width/20, T_WhitePos.y + T_WhitePos.width/20  , T_WhitePos.width - T_WhitePos.width/10, T_WhitePos.height - T_WhitePos.width/10);
		
		// The texts stack downward from the panel top. At 720 high, the title sits about 50 pixels
		// below the top and the time 80 below the title. The record title sits about 55 pixels
		// below the time, and the record value about 58 below that.
		GUI_V_T_TimeTitle.guiText.pixelOffset = new Vector2(T_WhitePos.x + T_WhitePos.width/2, T_WhitePos.y + T_WhitePos.height - ScreenHeight/14.2857f);  
		GUI_V_T_TimeTitle.guiText.fontSize = (int)(ScreenHeight/11);
		GUI_V_T_Time.guiText.pixelOffset = new Vector2(T_WhitePos.x + T_WhitePos.width/2, GUI_V_T_TimeTitle.guiText.pixelOffset.y - ScreenHeight/9);  
		GUI_V_T_Time.guiText.fontSize = (int)(ScreenHeight/6.66f);

		GUI_V_T_RTimeTitle.guiText.pixelOffset = new Vector2(T_WhitePos.x + T_WhitePos.width/2, GUI_V_T_Time.guiText.pixelOffset.y - ScreenHeight/13);  
		GUI_V_T_RTimeTitle.guiText.fontSize = (int)(ScreenHeight/11);
		GUI_V_T_RTime.guiText.pixelOffset = new Vector2(T_WhitePos.x + T_WhitePos.width/2, GUI_V_T_RTimeTitle.guiText.pixelOffset.y - ScreenHeight/12.5f);  
		GUI_V_T_RTime.guiText.fontSize = (int)(ScreenHeight/6.66f);
		
		//----------- Race Screen ----------//
		GUI_V_R_WhiteBG.guiTexture.pixelInset = new Rect((ScreenWidth/2) + (ScreenHeight/8), ScreenHeight/4, ScreenHeight/2, ScreenHeight/2);
		R_WhitePos = GUI_V_R_WhiteBG.guiTexture.pixelInset;
		GUI_V_R_BlackBG.guiTexture.pixelInset = new Rect(R_WhitePos.x + R_WhitePos.width/20, R_WhitePos.y + R_WhitePos.width/20, R_WhitePos.width - R_WhitePos.width/10, R_WhitePos.height - R_WhitePos.width/10);

		GUI_V_R_Title.guiText.pixelOffset = new Vector2(R_WhitePos.x + R_WhitePos.width/2, R_WhitePos.y + R_WhitePos.height - ScreenHeight/14.2857f);  
		GUI_V_R_Title.guiText.fontSize = (int)(ScreenHeight/11);
		GUI_V_R_Gold.guiText.pixelOffset = new Vector2(R_WhitePos.x + R_WhitePos.width/2, GUI_V_R_Title.guiText.pixelOffset.y - ScreenHeight/9);  
		GUI_V_R_Gold.guiText.fontSize = (int)(ScreenHeight/8);
		// A stored goal of 30 gives the label "< 30".
		GUI_V_R_Gold.guiText.text = "< " + GoldGoalTime + ".0";
		GUI_V_R_Silver.guiText.pixelOffset = new Vector2(R_WhitePos.x + R_WhitePos.width/2, GUI_V_R_Gold.guiText.pixelOffset.y - ScreenHeight/9);   
		GUI_V_R_Silver.guiText.fontSize = (int)(ScreenHeight/8);
		GUI_V_R_Silver.guiText.text = "< " + SilverGoalTime + ".0";
		GUI_V_R_Bronze.guiText.pixelOffset = new Vector2(R_WhitePos.x + R_WhitePos.width/2, GUI_V_R_Silver.guiText.pixelOffset.y - ScreenHeight/9);  
		GUI_V_R_Bronze.guiText.fontSize = (int)(ScreenHeight/8);
		// The bronze label shows the silver goal followed by "+", for example "30.0 +".
		GUI_V_R_Bronze.guiText.text = SilverGoalTime + ".0 +";
		
		//Next Level / Retry 
		GUI_V_Retry.guiText.fontSize = (int)(ScreenHeight/10);
		// Retry is centred under the race panel and NextLevel under the timer panel, both at one
		// eighth of the screen height.
		GUI_V_Retry.guiText.pixelOffset = new Vector2(R_WhitePos.x + R_WhitePos.width/2, ScreenHeight/8);  
		GUI_V_NextLevel.guiText.fontSize = (int)(ScreenHeight/10);
		GUI_V_NextLevel.guiText.pixelOffset = new Vector2(T_WhitePos.x + T_WhitePos.width/2, ScreenHeight/8);  
	}
	/// <summary>
	/// OnGUI can run several times per frame. ScoreSet and PPSaved gate the work so that grading
	/// stops once a branch succeeds, and saving happens at most once per showing.
	/// </summary>
	public void OnGUI () { 
		// ScoreSet is set during grading below, so this save runs on the next OnGUI call after
		// grading.
		if (ScoreSet == true && PPSaved == false) {
			PlayerPrefs.Save();
			PPSaved = true;
		}
		
		// While the screen is shown and not yet graded, every element is re-enabled on each call.
		if (GamePlayManager.ShowVictoryScreen && ScoreSet == false) 
		{
			foreach (Transform t in transform) 
			{	
				// toggle specific button on/off
				if(t.name == "GUI_V_NextLevel") 
				{
					// On the last level in the build list, the next-level text is enabled and
					// reads "Continue".
					if (Application.loadedLevel == Application.levelCount-1) 
					{
						t.guiText.enabled = true;
						t.guiText.text = "Continue";
					}
				}
				
				
				if (t.childCount != 0)
				{
					foreach (Transform t2 in t) 
					{
						//Toggle on/off functions for GUI
						if (t2.guiText != null)
						{
							t2.guiText.enabled = true;
						}
						else if (t2.guiTexture != null)
						{
							t2.guiTexture.enabled = true;
						}	
					}
				}
				else 
				{
					//Toggle on/off functions for GUI
					if (t.guiText != null)
					{
						t.guiText.enabled = true;
					}
					else if (t.guiTexture != null)
					{
						t.guiTexture.enabled = true;
					}	
				}
			}
			
			// Bands: a time below gold + 0.01 is gold, below silver + 0.01 is silver, anything
			// else is bronze. The 0.01 margin lets a time equal to a goal qualify. With gold 30
			// and silver 45, a time of 30.005 is gold, 40 is silver and 46 is bronze.
			if(ScoreSet == false)
			{
				if (UnityBuiltins.parseFloat(GUI_Timer.GameSeconds) < GoldGoalTime + .01f)
				{
					GUI_V_T_Time.guiText.color = GoldColor;
					//New Record!
					if((UnityBuiltins.parseFloat(GUI_Timer.GameSeconds) < PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time")) || PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time") == 0 ) 
					{
						GUI_V_T_Time.guiText.text = GUI_Timer.GameSeconds; 
						GUI_V_T_RTimeTitle.guiText.text = "new\nrecord!";
						GUI_V_T_RTime.guiText.text = ""; 
						PlayerPrefs.SetFloat(Application.loadedLevelName+"_Time",  UnityBuiltins.parseFloat(GUI_Timer.GameSeconds)); 
						PlayerPrefs.SetString(Application.loadedLevelName+"_Medal", "Gold");
						ScoreSet = true; 
					}
					//Old record
					else if(UnityBuiltins.parseFloat(GUI_Timer.GameSeconds) > PlayerPrefs.GetInt(Application.loadedLevelName+"_Time")) 
					{
						GUI_V_T_RTimeTitle.guiText.text = "record";
						// Appends ".0" when the text lacks the current culture's decimal
						// separator, so "42" shows as "42.0" while "42.5" is left as it is.
						if(GUI_Timer.GameSeconds.ToString().Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) == false) 
						{GUI_V_T_Time.guiText.text = GUI_Timer.GameSeconds + ".0";}
						else 
						{GUI_V_T_Time.guiText.text = GUI_Timer.GameSeconds;}
						
						if(PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time").ToString().Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) == false) 
						{GUI_V_T_RTime.guiText.text = PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time").ToString()+".0";}
						else
						{GUI_V_T_RTime.guiText.text = PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time").ToString();} 
						
						ScoreSet = true; 
					}
				}
				else if (UnityBuiltins.parseFloat(GUI_Timer.GameSeconds) < SilverGoalTime + .01f)
				{	
					GUI_V_T_Time.guiText.color = SilverColor;
					//New Record!
					if((UnityBuiltins.parseFloat(GUI_Timer.GameSeconds) < PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time")) || PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time") == 0 ) 
					{
						GUI_V_T_Time.guiText.text = GUI_Timer.GameSeconds; 
						GUI_V_T_RTimeTitle.guiText.text = "new\nrecord!";
						GUI_V_T_RTime.guiText.text = ""; 
						PlayerPrefs.SetFloat(Application.loadedLevelName+"_Time",  UnityBuiltins.parseFloat(GUI_Timer.GameSeconds)); 
						PlayerPrefs.SetString(Application.loadedLevelName+"_Medal", "Silver");
						ScoreSet = true; 
					}
					//Old record
					else if(UnityBuiltins.parseFloat(GUI_Timer.GameSeconds) > PlayerPrefs.GetInt(Application.loadedLevelName+"_Time")) 
					{
						GUI_V_T_RTimeTitle.guiText.text = "record";
						if(GUI_Timer.GameSeconds.ToString().Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) == false) 
						{GUI_V_T_Time.guiText.text = GUI_Timer.GameSeconds + ".0";}
						else 
						{GUI_V_T_Time.guiText.text = GUI_Timer.GameSeconds;}
						
						if(PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time").ToString().Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) == false) 
						{GUI_V_T_RTime.guiText.text = PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time").ToString()+".0";}
						else
						{GUI_V_T_RTime.guiText.text = PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time").ToString();} 
						
						ScoreSet = true; 
					}
				}
				else
				{	
					GUI_V_T_Time.guiText.color = BronzeColor;
					//New Record!
					if((UnityBuiltins.parseFloat(GUI_Timer.GameSeconds) < PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time")) || PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time") == 0 ) 
					{ 
						GUI_V_T_Time.guiText.text = GUI_Timer.GameSeconds; 
						GUI_V_T_RTimeTitle.guiText.text = "new\nrecord!";
						GUI_V_T_RTime.guiText.text = "";  
						PlayerPrefs.SetFloat(Application.loadedLevelName+"_Time",  UnityBuiltins.parseFloat(GUI_Timer.GameSeconds)); 
						PlayerPrefs.SetString(Application.loadedLevelName+"_Medal", "Bronze");
						ScoreSet = true; 
					}
					//Old record
					else if(UnityBuiltins.parseFloat(GUI_Timer.GameSeconds) > PlayerPrefs.GetInt(Application.loadedLevelName+"_Time")) 
					{
						GUI_V_T_RTimeTitle.guiText.text = "record";
						if(GUI_Timer.GameSeconds.ToString().Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) == false) 
						{GUI_V_T_Time.guiText.text = GUI_Timer.GameSeconds + ".0";}
						else 
						{GUI_V_T_Time.guiText.text = GUI_Timer.GameSeconds;}
						
						if(PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time").ToString().Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) == false) 
						{GUI_V_T_RTime.guiText.text = PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time").ToString()+".0";}
						else
						{GUI_V_T_RTime.guiText.text = PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time").ToString();} 
						
						ScoreSet = true; 
					}
				}
				
				//Change Color to earned medal
				if (PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time") < GoldGoalTime + .01f)
				{
					GUI_V_T_RTime.guiText.color = GoldColor; 
				}
				else if (PlayerPrefs.GetFloat(Application.loadedLevelName+"_Time") < SilverGoalTime + .01f)
				{	
					GUI_V_T_RTime.guiText.color = SilverColor; 
				}
				else
				{	
					GUI_V_T_RTime.guiText.color = BronzeColor; 
				}
			}
		}
		
		// Once the flag clears after a graded showing, both flags reset so the next showing grades
		// and saves again. The same traversal as Start then hides every element.
		if (!GamePlayManager.ShowVictoryScreen && ScoreSet == true) 
		{
			ScoreSet = false;
			PPSaved = false;
			
			foreach (Transform t in transform) 
			{
				if (t.childCount != 0)
				{
					foreach (Transform t2 in t) 
					{
						//Toggle on/off functions for GUI
						if (t2.guiText != null)
						{
							t2.guiText.enabled = false;
						}
						else if (t2.guiTexture != null)
						{
							t2.guiTexture.enabled = false;
						}	
					}
				}
				else 
				{
					//Toggle on/off functions for GUI
					if (t.guiText != null)
					{
						t.guiText.enabled = false;
					}
					else if (t.guiTexture != null)
					{
						t.guiTexture.enabled = false;
					}
				}
			}
		}
	}
}
