using UnityEngine;

public class ScrollScript : MonoBehaviour {

	public Vector2 speed = new Vector2 (3, 0);
	public Vector2 direction = new Vector2 (-1, 0);

	// Update is called once per frame
	void Update () {
		// Moves by speed times direction in units per second, local space; with the defaults 3
		// units per second to the left.
		Vector3 movement = new Vector3(speed.x * direction.x, speed.y*direction.y,0);
		movement*= Time.deltaTime;
		//Move object
		transform.Translate(movement);
	}
}
