/*
 * Sets up and runs one play session for the level stored under the levelConditions preference.
 * Start hides every optional prop and hurdle, shows the on-screen controls through ColorChange,
 * and restores time and physics through start_level. It then turns on that level's hurdle set and
 * places the car, parking point and animation object. Pause and resume slide screens with iTween
 * and chain into stuck or ColorChange when each slide ends. goto_menu, replay_game, next_level and
 * game_finished act only while GameManager.Instance.pressed is false, and each leaves through a
 * scene load.
 */
using UnityEngine;

public class play : MonoBehaviour 
{
	
	public GameObject m_camera;
	/// <summary>
	/// Indexed by level number minus one. The initializer gives eight slots, but an
	/// Inspector-assigned array replaces it and sets the length that the hide loop walks.
	/// </summary>
	public GameObject[] levels_hurdles = new GameObject[8];
	
	public GameObject dumyLimo;
	public GameObject parkingPoint;
	public GameObject car;
	public GameObject map;
	
	public GameObject decoration;
	
	public GameObject whiteLimo;
	public GameObject decorateLimo;
	
	
	public  bool levelStarted;
	public GameObject arrow;

	
	// Use this for initialization
	void  Start()
	{
		GameManager.Instance.firstTime = true;
		
		TsAdsManager.InitializeAdmobInterstitial();
		TsAdsManager.HideAdmob();
		
		decoration.SetActive(false);
		decorateLimo.SetActive(false);
		whiteLimo.SetActive(false);
				// The car starts in a default place, held kinematic. Every level from 1 to 8 below
				// moves it again, and start_level clears isKinematic before that.
				car.transform.position = new Vector3(759f, 0.0766f, 713.9f);
				car.GetComponent<Rigidbody>().isKinematic = true;
		arrow.SetActive(false);
		
		
		map.SetActive(false);
		
		//hide hurdles
		for(int i = 0; i<levels_hurdles.Length;i++)
		{
			levels_hurdles[i].SetActive(false);
		}
		
		// Both run before the level is read. ColorChange shows the controls and map, and
		// start_level restores time, audio and physics and sets the tk2dcam count from the same
		// preference.
		ColorChange();
		start_level();
		
		// PlayerPrefs.GetInt returns 0 when the key is absent, so levelNo must be at least 1 for
		// the levelNo-1 hurdle index below to be in range.
		int levelNo = PlayerPrefs.GetInt("levelConditions");
		print ("You are playing level No"+levelNo);
		Debug.Log("Current level is " + levelNo);
		// Levels 1 and 6 use the white limo with the arrow and set the parking point's
		// localPosition. The other levels use the decorated limo and decoration, with world
		// positions.
		if(levelNo == 1)
		{
				whiteLimo.SetActive(true);
				car.transform.position = new Vector3(585.82f, 0.9f, 262.06f);
				car.transform.rotation = Quaternion.Euler(0f,90f,0f);
				parkingPoint.transform.localPosition = new Vector3(528.77f, 1.87f, 514f);
				parkingPoint.transform.rotation = Quaternion.Euler(0f,180f,0f);
				levels_hurdles[0].SetActive(true);
				arrow.SetActive(true);
		}
		else
		{
			// Each other level picks its hurdle set by levelNo-1, so level 3 enables
			// levels_hurdles[2]. Level 1 enables index 0 in its own branch, so every level still
			// gets one set.
			levels_hurdles[levelNo-1].SetActive(true);
		}
		
		
		if(levelNo == 2)
		{
			
				decorateLimo.SetActive(true);
				decoration.SetActive(true);
				
				car.transform.position = new Vector3(528.8f, 0.9f, 522.67f);
				car.transform.rotation = Quaternion.Euler(0f,180f,0f);
				parkingPoint.transform.position = new Vector3(765.3f, 1.87f, 449.97f);
				parkingPoint.transform.rotation = Quaternion.Euler(0f,180f,0f);
				
				// The animation object held by CollisionScript is placed near the parking point
				// for levels 2, 3, 4, 7 and 8. Levels 1, 5 and 6 leave it where it is.
				car.GetComponent<CollisionScript>().anim.transform.position = new Vector3(766.35f, 1.36f, 468.17f);
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0f,0f,0f);
				
		}
	  
		if(levelNo == 3)
		{
				decorateLimo.SetActive(true);
				decoration.SetActive(true);
				car.transform.position = new Vector3(765.2f, 0.9f, 466.9f);
				car.transform.rotation = Quaternion.Euler(0f,180f,0f);
				parkingPoint.transform.position = new Vector3(387.52f, 1.87f, 217.48f);
				parkingPoint.transform.rotation = Quaternion.Euler(0f,90f,0f);
				
				car.GetComponent<CollisionScript>().anim.transform.position = new Vector3(378.32f, 1.27f, 219.8f);
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0f,-90f,0f);
				
		}
	  
		if(levelNo == 4)
		{
			decorateLimo.SetActive(true);
			decoration.SetActive(true);
			car.transform.position = new Vector3(447f, 0.9f, 374f);
			car.transform.rotation = Quaternion.Euler(0f,-90f,0f);
			parkingPoint.transform.position = new Vector3(387.52f, 1.87f, 217.48f);
			parkingPoint.transform.rotation = Quaternion.Euler(0f,90f,0f);
			car.GetComponent<CollisionScript>().anim.transform.position = new Vector3(378.32f, 1.27f, 219.8f);
			car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0f,-90f,0f);
		}
		
		if(levelNo == 5)
		{
			decorateLimo.SetActive(true);
			decoration.SetActive(true);
			car.transform.position = new Vector3(760f, 0.9f, 374f);
			car.transform.rotation = Quaternion.Euler(0f,0f,0f);
			parkingPoint.transform.position = new Vector3(443.43f, 1.87f, 570.64f);
			parkingPoint.transform.rotation = Quaternion.Euler(0f,-90f,0f);
			}
		
		if(levelNo == 6)
		{
				whiteLimo.SetActive(true);
				car.transform.position = new Vector3(471f, 0.9f, 218f);
				car.transform.rotation = Quaternion.Euler(0f,90f,0f);
				parkingPoint.transform.localPosition = new Vector3(528.77f, 1.87f, 514f);
				parkingPoint.transform.rotation = Quaternion.Euler(0f,180f,0f);
				arrow.SetActive(true);
		}
		
		// Level 7 repeats level 2's placements and level 8 repeats level 4's. They differ only
		// through their hurdle set and the count chosen in start_level.
		if(levelNo == 7)
		{
				decorateLimo.SetActive(true);
				decoration.SetActive(true);
				car.transform.position = new Vector3(528.8f, 0.9f, 522.67f);
				car.transform.rotation = Quaternion.Euler(0f,180f,0f);
				parkingPoint.transform.position = new Vector3(765.3f, 1.87f, 449.97f);
				parkingPoint.transform.rotation = Quaternion.Euler(0f,180f,0f);
				
				car.GetComponent<CollisionScript>().anim.transform.position = new Vector3(766.35f, 1.36f, 468.17f);
				car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0f,0f,0f);
		}
	  
		if(levelNo == 8)
		{
			decorateLimo.SetActive(true);
			decoration.SetActive(true);
			car.transform.position = new Vector3(447f, 0.9f, 374f);
			car.transform.rotation = Quaternion.Euler(0f,-90f,0f);
			parkingPoint.transform.position = new Vector3(387.52f, 1.87f, 217.48f);
			parkingPoint.transform.rotation = Quaternion.Euler(0f,90f,0f);
			car.GetComponent<CollisionScript>().anim.transform.position = new Vector3(378.32f, 1.27f, 219.8f);
			car.GetComponent<CollisionScript>().anim.transform.rotation = Quaternion.Euler(0f,-90f,0f);
		}
	}
	
	/// <summary>
	/// iTween calls this when the pause screen finishes sliding in. Freezing time here, rather than
	/// in pause_game, lets that slide run to its end first.
	/// </summary>
	void stuck()
	{
		print ("IN Stuck");
		Time.timeScale = 0.0f;
		AudioListener.pause = true;
	}
	
	/// <summary>
	/// GameObject.Find returns only active objects, so the four named control images must be active
	/// when this runs.
	/// </summary>
	public void  hideCanvas()
	{
		GameObject.Find("Gas").GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1, 0);
		GameObject.Find("Brake").GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1, 0);
		GameObject.Find("Right").GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1, 0);
		GameObject.Find("Left").GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1, 0);
	}
	
		// Update is called once per frame
	void Update ()
	{
			
		Screen.orientation = ScreenOrientation.LandscapeLeft;	
	}
	
	void RateUs()
	{
		TsAdsManager.RateUs();
		PlayerPrefs.SetInt("RateUs", 1);
		
		GameObject.Find("RateUsScreen").transform.localPosition = new Vector3(GameObject.Find("RateUsScreen").transform.localPosition.x,10f,GameObject.Find("RateUsScreen").transform.localPosition.z);
		
		// Clearing pressed lets goto_menu, replay_game, next_level and game_finished act again,
		// since they do nothing while it is true.
		GameManager.Instance.pressed = false;
	}
	void NoThanks()
	{
		GameObject.Find("RateUsScreen").transform.localPosition = new Vector3(GameObject.Find("RateUsScreen").transform.localPosition.x,10f,GameObject.Find("RateUsScreen").transform.localPosition.z);
		GameManager.Instance.pressed = false;
	}
	
	/// <summary>
	/// Stops the car through the CollisionScript flag and a kinematic Rigidbody, and hides the
	/// controls, timer, pause button and map at once (time 0). It then slides the pause screen to y
	/// 0 over 0.5 s and calls stuck.
	/// </summary>
	void pause_game()
	{
		car.GetComponent<CollisionScript>().paus = true;
		car.GetComponent<Rigidbody>().isKinematic = true;
		hideCanvas();
		iTween.MoveTo(GameObject.Find("timer"),iTween.Hash ("y",4f,"time",0f,"delay",0f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("pause_button"),iTween.Hash("y",4f,"time",0f,"delay",0f,"easetype",iTween.EaseType.linear));
		map.SetActive(false);
		iTween.MoveTo(GameObject.Find("pause_screen"),iTween.Hash ("y",0f,"time",0.5f,"delay",0f,"easetype",iTween.EaseType.linear,"oncomplete", "stuck", "oncompletetarget", gameObject));
	}
	
	void resume_game()
	{
		car.GetComponent<CollisionScript>().paus = false;
		// Time and audio are restored right after this call, so the 1 s slide runs after its 0.5 s
		// delay. ColorChange then brings back what pause_game hid.
		iTween.MoveTo(GameObject.Find("pause_screen"),iTween.Hash ("y",10f,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete", "ColorChange", "oncompletetarget", gameObject));

		
		car.GetComponent<Rigidbody>().isKinematic = false;
		Time.timeScale = 1;
		AudioListener.pause = false;
	
	}
 
   void  ColorChange()
   {
		Debug.Log("color change");
		Debug.Log("showing canvas");
		GameObject.Find("Gas").GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1, 1);
		GameObject.Find("Brake").GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1, 1);
		GameObject.Find("Right").GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1, 1);
		GameObject.Find("Left").GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1, 1);
 
  
		// Moves the timer and pause button back from the y of 4 that pause_game gave them, in 0.1
		// s.
		iTween.MoveTo(GameObject.Find("timer"),iTween.Hash ("x",-3.36f ,"y",2.57f, "z",1.23f, "time",0.1f,"islocal",true,"delay",0f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("pause_button"),iTween.Hash("y",1.81f, "time",0.1f,"islocal",true,"delay",0f, "easetype",iTween.EaseType.linear));
		map.SetActive(true);
 
   }
   
   void goto_menu()
	{
		// timeScale is global, so it is reset before loading; otherwise a paused session would
		// carry timeScale 0 into the menu.
		if(!GameManager.Instance.pressed)
		{
			TsAdsManager.ShowAdmobInterstitial();
			TsAdsManager.VisibleAdmob();
			Time.timeScale = 1;
			Application.LoadLevel("menu");
		}
   }
   
   void replay_game()
	 {
		 if(!GameManager.Instance.pressed)
		 {
		 Time.timeScale = 1;
		 AudioListener.pause = false;
		 
		 // Reloads playscreen with the same level. Time and audio pause are reset first, because
		 // both outlive the scene.
		 int levelNo= PlayerPrefs.GetInt("levelConditions");
		
					PlayerPrefs.SetInt("levelConditions", levelNo);
					Application.LoadLevel("playscreen");
			}
	  }
	  
	  void  start_level()
	  {
		 Time.timeScale = 1;
		 AudioListener.pause = false;
		
		car.GetComponent<Rigidbody>().isKinematic = false;
		levelStarted = true;
		// Levels outside 1 to 8 leave the tk2dcam count as it was.
		int levelNum= PlayerPrefs.GetInt("levelConditions");
				if(levelNum == 1)
				{
			GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 70f;
				}
				else if(levelNum == 2)
				{
					GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 75f;
				}
				else if(levelNum == 3)
				{
					GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 85f;
				}
				else if(levelNum == 4)
				{
					GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 95f;
				}
				else if(levelNum == 5)
				{
					GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 60f;
				}
				else if(levelNum == 6)
				{
					GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 65f;
				}
				else if(levelNum == 7)
				{
					GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 110f;
				}
				else if(levelNum == 8)
				{
					GameObject.Find("tk2dCamera").GetComponent<tk2dcam>().count = 85f;
				}
		
	  }
	  
	  
	  void next_level()
	  {
		if(!GameManager.Instance.pressed)
		{
			
			int levelNo= PlayerPrefs.GetInt("levelConditions");
			print("You was playing level" + levelNo);
			  // Advances the stored level, so 3 becomes 4, before loading levelselection.
			  // Application.LoadLevel takes effect at the end of the frame, so the ad call below
			  // still runs.
			  PlayerPrefs.SetInt("levelConditions", levelNo+1);
			  
			  Application.LoadLevel("levelselection");
			  
		
		TsAdsManager.VisibleAdmob();
		}
	  }
	  
	  void game_finished()
	  {
		// Unlike goto_menu, this returns to the menu without showing ads or resetting timeScale.
		if(!GameManager.Instance.pressed)
		{
		  Application.LoadLevel("menu");
		}
	  }
}
