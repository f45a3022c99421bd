// Stand-in for the BikeControl car controller asset: each frame it drives its car forward or back by
// accelFwd + accelBack and turns it by steerAmount, unless the car's Rigidbody is kinematic.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
	const float TopSpeed = 20, TurnSpeed = 60;
	public float accelFwd, accelBack, steerAmount;

	void Update()
	{
		if (GetComponent<Rigidbody>().isKinematic) return;
		transform.position += transform.forward * ((accelFwd + accelBack) * TopSpeed * Time.deltaTime);
		transform.Rotate(new Vector3(0, steerAmount * TurnSpeed * Time.deltaTime, 0));
	}
}
