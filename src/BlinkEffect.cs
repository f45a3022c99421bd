/*
 * Makes the object's tk2dSprite flicker by switching its alpha between 0 and 1, holding each state
 * for a random 0 to 1 second.
 */
using UnityEngine;
using System.Collections;

public class BlinkEffect : MonoBehaviour {
	
	private float time;
	
	// Use this for initialization
	void Start () {
	
		StartCoroutine (blinkEffect ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator blinkEffect()
	{
		gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
		time=Random.Range(0,1f);
		yield return new WaitForSeconds(time);
		gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
		time=Random.Range(0,1f);
		yield return new WaitForSeconds(time);
		// Starts a fresh copy of itself, so the cycle never ends.
		StartCoroutine(blinkEffect());

	}

}
