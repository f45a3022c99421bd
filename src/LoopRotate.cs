using UnityEngine;

public class LoopRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.transform.Rotate (new Vector3 (0, 0, 0));
		// Both tweens target the same object, so the second call on x may cut off or override the
		// z rotation, depending on iTween's conflict handling.
		iTween.RotateTo (gameObject, iTween.Hash ("z", -180.0f, "time", 5f, "easeType", iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash ("x", -1080.0f, "time", 5f, "easeType", iTween.EaseType.linear));

	}

	// Update is called once per frame
	void Update () {

	}
}
