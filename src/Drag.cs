/*
 * Lets the mouse drag the object, keeping the offset from where it was grabbed and pinning z to 0,
 * and raises down, move and up events for listeners.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class Drag :  MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;


	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;

	void OnMouseDown() {
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		// Events fire only when something has subscribed.
		if (ActionDownEvent != null) {
			ActionDownEvent ();
		}
	}

	void OnMouseDrag() {
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		gameObject.transform.position = new Vector3 (curPosition.x, curPosition.y, 0.0f);


		if (ActionMoveEvent != null) {
			ActionMoveEvent ();
		}
	}
	void OnMouseUp(){
		

		Cursor.visible = true;

		if (ActionUpEvent != null) {
			ActionUpEvent ();
		}

	}
}
