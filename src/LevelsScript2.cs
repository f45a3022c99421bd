/*
 * Runs the level-selection screen. PlayerPrefs "Level" holds the highest unlocked level and
 * "levelConditions" the last chosen one; both fall back to 1 when unset. Start hides the lock over
 * each unlocked level and opens the panel for the last choice. The Left and Right buttons page
 * through Levels, turning off whichever arrow reaches an end. Picking an unlocked level shows an
 * interstitial, stores the pick and loads the play scene asynchronously, while Update widens the
 * loading bar with the load's progress.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;
public class LevelsScript2 : MonoBehaviour {


	static int Level=1;
	static int levelConditions=1;
	public AsyncOperation bar;
	public GameObject loadingMenu;
	public GameObject filling;
	public GameObject[] locks;
	public GameObject[] Levels;
	bool btnPress;
	bool leftDisabled;
	bool rightDisabled;
	int panelIndex;
	bool isLoading;
	void Start () {
		
		AudioListener.pause = false;

		if (GameManager.Instance.firstTime)
		{
			// An interstitial is loaded here only when GameManager flags a first visit.
			TsAdsManager.InitializeAdmobInterstitial();
		}




		// GetInt returns 0 for a missing key, so 0 marks a first run and level 1 becomes unlocked.
		if (PlayerPrefs.GetInt("Level")==0) 
		{
			PlayerPrefs.SetInt("Level",1);
		}


		if(PlayerPrefs.GetInt("levelConditions")==0)
		{
			PlayerPrefs.SetInt("levelConditions",1);
		}

		if(PlayerPrefs.GetInt("levelConditions")>=1 && PlayerPrefs.GetInt("levelConditions")<=8 )
		{
			// For example, levelConditions 3 gives panelIndex 2, so Levels[2] is shown.
			panelIndex=PlayerPrefs.GetInt("levelConditions")-1;
			print("first"+panelIndex);
			Levels[panelIndex].SetActive(true);

			if(PlayerPrefs.GetInt("levelConditions")>1)
			{
				Levels[panelIndex-1].SetActive(false);
			}

			// At either end that arrow is turned off and its flag set, which makes the matching
			// button handler do nothing.
			if(PlayerPrefs.GetInt("levelConditions")==8)
			{
				GameObject.Find("Right").GetComponent<tk2dButton>().enabled=false;
				rightDisabled=true;
					print("third");
			}
			else if(PlayerPrefs.GetInt("levelConditions")==1)
			{
				GameObject.Find("Left").GetComponent<tk2dButton>().enabled=false;
				leftDisabled=true;
				print("sec");
			}
		}

		btnPress=false;
		Level=1;
		print(PlayerPrefs.GetInt("Level"));
		// With Level 3, locks[0] to locks[2] are hidden and levels 4 onward stay locked.
		for(int i=0;i<PlayerPrefs.GetInt("Level");i++)
		{
			locks[i].SetActive(false);
		}
	}

	void Update () {

	
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("menu");
		}

		// isLoading is set only after LoadLevelAsync, so bar is never read while still null.
		if(isLoading)
		{
			// The clip width follows progress from 0 to 1 and is set to full width once the load
			// is done.
			if(bar.isDone)
				filling.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, 0,1,1);
			else
					
			filling.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, 0,bar.progress,1);
		}
			
	}

	void btnLevel(int num)
	{
		// btnPress is set once a level starts loading, so a second tap does nothing.
		if(!btnPress)
		{
			// Only levels up to the highest unlocked one can start. The pick is saved in
			// levelConditions, which Start reads to reopen the same panel.
			if(num<=PlayerPrefs.GetInt("Level"))
			{
				TsAdsManager.ShowAdmobInterstitial();

				PlayerPrefs.SetInt("levelConditions",num);

				loadingMenu.SetActive(true);
				bar=Application.LoadLevelAsync("playscreen");
				isLoading=true;
				btnPress=true;

				}
		}
	}
	void leftBtnFunc()
	{
		// leftDisabled stops the index at 0, so Levels[-1] is never reached through this path.
		if(panelIndex>=0 && !leftDisabled )
		{
			panelIndex--;
			Levels[panelIndex].SetActive(true);
			Levels[panelIndex+1].SetActive(false);

			if(panelIndex==0)
			{
				
				GameObject.Find("Left").GetComponent<tk2dButton>().enabled=false;
				leftDisabled=true;
			}

			// Any step left leaves room to the right, so Right is turned back on.
			if(panelIndex<7)
			{
				GameObject.Find("Right").GetComponent<tk2dButton>().enabled=true;
				rightDisabled=false;
			}
		}
	}
	void rightBtnFunc()
	{
		if(panelIndex<8 && !rightDisabled)
		{
			panelIndex++;
			Levels[panelIndex].SetActive(true);
			Levels[panelIndex-1].SetActive(false);

			// Index 7 is the last panel, matching how Start handles levelConditions 8.
			if(panelIndex==7)
			{
				
				GameObject.Find("Right").GetComponent<tk2dButton>().enabled=false;
				rightDisabled=true;
			}

			// Any step right leaves room to the left, so Left is turned back on.
			if(panelIndex>0)
			{
				GameObject.Find("Left").GetComponent<tk2dButton>().enabled=true;
				leftDisabled=false;
			}
		}
	}
}
