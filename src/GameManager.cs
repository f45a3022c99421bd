/*
 * Lazily created singleton, not a MonoBehaviour, whose flags and counters stay in static memory
 * and so survive scene reloads; the private constructor leaves Instance as the only way in.
 */
using UnityEngine;

public class GameManager {

	static GameManager instance = null;


	public bool gameover;
	public bool win;
	public bool firstTime;

	public int Counter;
	public int rateUsCounter;

	public bool b_ExitDialogEnable = false;
	public bool pressed = false;
	public bool FadeProcess = false;
	GameManager(){

	}

	public static GameManager Instance
	{
		get 
		{
			if (instance == null)
			{
				instance = new GameManager ();

			}
			return instance;
		}

	}

}
