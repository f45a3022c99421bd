/*
 * Drives the main menu. Start slides the Play and RateUs buttons in with iTween. Until the privacy
 * notice has been accepted once (PlayerPrefs "Privacy" set to 1), Start also scales the notice
 * open and turns both buttons off. Two flags gate input: privacyOn while the notice is shown and
 * dialogOn while the quit dialog is up. Escape moves the quit dialog into view, btnYes quits and
 * btnNo moves it back off-screen.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;

public class MainMenuEfftecs : MonoBehaviour {

	bool dialogOn;

	bool privacyOn;
	void Start () {
		
		Time.timeScale = 1;
		iTween.MoveTo(GameObject.Find("Play"),iTween.Hash("y", -0.7f,"time", 1.5f, "delay",   0.0f,"easetype", iTween.EaseType.easeOutElastic));
		iTween.MoveTo(GameObject.Find("RateUs"),iTween.Hash("y", -1.6f,"time", 1.5f, "delay",   0.0f,"easetype", iTween.EaseType.easeOutElastic));

		AudioListener.pause = false;

		if(PlayerPrefs.GetInt("Privacy")==0)
		{
			iTween.ScaleTo(GameObject.Find("Privacy"), iTween.Hash("y", 1f,"time", 1f, "delay",   0f,"islocal",true,"easetype", iTween.EaseType.linear));
			privacyOn=true;
			GameObject.Find("Play").GetComponent<tk2dButton>().enabled=false;
			GameObject.Find("RateUs").GetComponent<tk2dButton>().enabled=false;
			// Play's entry tween is paused while the notice covers it, and Accept resumes it.
			iTween.Pause(GameObject.Find("Play"));
		}
	}

    void Update() {
    

            Screen.orientation = ScreenOrientation.LandscapeLeft;
            // Escape is ignored while the notice is open; dialogOn then blocks the other buttons
            // until btnNo.
            if (Input.GetKey(KeyCode.Escape)&& !privacyOn) 
            {

                iTween.MoveTo(GameObject.Find("Dialog"),iTween.Hash("y", 0f,"time", 0.5f, "delay",   0f,"easetype", iTween.EaseType.linear));
                dialogOn=true;
            }
        
    }

	/// <summary>
	/// Reopens the notice on request, but only when neither the notice nor the quit dialog is
	/// showing.
	/// </summary>
	void PrivacyPolicy()
	{
		if(!dialogOn && !privacyOn)
		{
			iTween.ScaleTo(GameObject.Find("Privacy"), iTween.Hash("y", 1f,"time", 1f, "delay",   0f,"islocal",true,"easetype", iTween.EaseType.linear));
			privacyOn=true;
			GameObject.Find("Play").GetComponent<tk2dButton>().enabled=false;
			GameObject.Find("RateUs").GetComponent<tk2dButton>().enabled=false;
			iTween.Pause(GameObject.Find("Play"));
		}
	}

	void Accept()
	{
		iTween.ScaleTo(GameObject.Find("Privacy"), iTween.Hash("y", 0f,"time", .35f, "delay",   0f,"islocal",true,"easetype", iTween.EaseType.linear));
		// Storing 1 stops Start from opening the notice on later launches.
		PlayerPrefs.SetInt("Privacy",1);
		privacyOn=false;
		GameObject.Find("Play").GetComponent<tk2dButton>().enabled=true;
		GameObject.Find("RateUs").GetComponent<tk2dButton>().enabled=true;
		iTween.Resume(GameObject.Find("Play"));
	}

	void VisitWebsite()
	{
		Application.OpenURL("http://www.studio-games.example/privacy-policy.html");
	}
	
	/// <summary>
	/// The play, more-games and rate buttons do nothing while the quit dialog is up.
	/// </summary>
	void btnPlay()
	{
		if(!dialogOn)
			Application.LoadLevel("levelselection");
	}

	void btnFun()
	{
		if(!dialogOn)
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Top%203D%20Gamers&hl=en");
	}
	void btnRateUs()
	{
		if(!dialogOn)
		TsAdsManager.RateUs();
	}

    void btnYes() {

        Application.Quit();

    }

    void btnNo() {

        dialogOn = false;
        iTween.MoveTo(GameObject.Find("Dialog"), iTween.Hash("y", -6f, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.linear));




    }
    
}
