/*
 * slideEffect waits 0.5 s, rotates the object on the given axis to angle with iTween, then removes
 * this component after time seconds. The static isSlideEffectDone, shared by every instance and
 * true at start, is false from the coroutine's start until rotateDone sets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlideEffect : MonoBehaviour {

	float angle,time;
	float speed;
	string axis;

	public static bool isSlideEffectDone = true;
	public SlideEffect(float angle,float time,float speed, string axis){
		this.angle = angle;
		this.time = time;
		this.axis = axis;
		this.speed = speed;
	}
	void Start () {
	}

	IEnumerator slideEffect(float angle, float time,float speed,string axis)
	{
		isSlideEffectDone = false;
		yield return new WaitForSeconds (0.5f);
		iTween.RotateTo (gameObject,iTween.Hash(axis,angle,"time",time,"speed",speed,"onComplete","rotateDone","onCompleteTarget",gameObject));
		yield return new WaitForSeconds (time);
		Destroy (gameObject.GetComponent<SlideEffect> ());
	}

	public static void rotateDone() {
		isSlideEffectDone = true;
	}
	~SlideEffect(){
		angle = 0;
		speed = 0;
		time = 0;
		axis = null;
	}
	// Update is called once per frame
	void Update () {

	}
}
