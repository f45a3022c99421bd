/*
 * Each touch button (Gas, Brake, Left, Right) carries one instance: pointer down and up toggle
 * pressing, and Update ramps input toward 1 or 0, then writes it into the player's BikeControl
 * according to the button's object name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Controller_bike_zee : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {
	public GameObject PLAYER;
	public float input;

	public float sensitivity=5f;  // sensitivity of the controller
	private bool pressing; // checking if controller is pressed

	private bool steering;

	private bool leftReleased;
	private bool rightReleased;


	public void OnPointerDown (PointerEventData eventData){
		pressing = true;
	}
	public void OnPointerUp (PointerEventData eventData){
		pressing = false;
	}



	void Update(){
		if (pressing) {
			
			// At sensitivity 5 input goes from 0 to 1 in 0.2 s; the clamps below keep it within 0
			// to 1.
			input += Time.deltaTime * sensitivity;

		} else {
			input -= Time.deltaTime * sensitivity;
		}
		if (input < 0){
			input = 0;
		}

		if (input > 1){
			input = 1;
		}


		if (gameObject.name == "Gas") {
			PLAYER.GetComponent<BikeControl> ().accelFwd = input;
		}

		if (gameObject.name == "Brake") {
			if(input>0){
				PLAYER.GetComponent<BikeControl> ().accelFwd = 0;
			    PLAYER.GetComponent<BikeControl> ().accelBack = input * -1;
			}else{
				PLAYER.GetComponent<BikeControl> ().accelBack = 0;
			}		
		}


		if (gameObject.name == "Left") {
			// Steering acts only above 0.2; below that steerAmount keeps its last value.
			if (input>0.2f) {
				steering = true;
				PLAYER.GetComponent<BikeControl> ().steerAmount = input * -1;
			} else {
				steering = false;
			} 
		}

		if (gameObject.name == "Right") {
			if (input>0.2f) {
				steering = true;
				PLAYER.GetComponent<BikeControl> ().steerAmount = input;
			} else {
				steering = false;
			} 
		}

		// Every button reads both steering buttons each frame; steer is zeroed only when both are
		// under 0.1.
		leftReleased= GameObject.Find("Left").GetComponent<Controller_bike_zee>().input < 0.1f;
		rightReleased= GameObject.Find("Right").GetComponent<Controller_bike_zee>().input < 0.1f;

		if (leftReleased && rightReleased) {
			PLAYER.GetComponent<BikeControl> ().steerAmount = 0;
			leftReleased = false;
			rightReleased = false;
		}
	}
}
