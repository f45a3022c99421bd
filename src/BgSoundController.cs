/*
 * Keeps a single instance alive across scene loads, destroying any later copy as soon as it wakes.
 */
using UnityEngine;

public class BgSoundController : MonoBehaviour {

	private static BgSoundController instance = null;

	public static BgSoundController Instance
	{	
		get{
			return instance;
		}
	}


	void Awake()
	{
		if(instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
