using UnityEngine;

public class LoopRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.transform.Rotate (new Vector3 (0, 0, 0));
		iTween.RotateTo (gameObject, iTween.Hash ("x", -1080.0f, "z", -180.0f, "time", 5f, "easeType", iTween.EaseType.linear));

	}

	// Update is called once per frame
	void Update () {

	}
}
