/*
 * Scrolls the shared material's main texture sideways, wrapping every 1/speed seconds, and starts
 * two named particle systems at sorting order 50.
 */
using UnityEngine;

public class bgScrollling : MonoBehaviour {

	public float speed;
	private Vector2 savedOffset;

	void Start () {

		savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");	
		GameObject.Find("collision").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 50;
		GameObject.Find("collision").GetComponent<ParticleSystem>().Play();
		GameObject.Find("partical1").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 50;
		GameObject.Find("partical1").GetComponent<ParticleSystem>().Play();


	}

	void Update () {
		// With speed 0.2 at 7 s, Repeat turns 1.4 into 0.4.
		float x = Mathf.Repeat (Time.time * speed, 1);
		Debug.Log("X1 :"+x);
		Vector2 offset = new Vector2 (x, 0);
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset ("_MainTex", offset);
	}


	/// <summary>
	/// Shared-material edits reach every user of that material, so the offset saved in Start is put
	/// back here.
	/// </summary>
	void OnDisable ()
	{
		
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
	}
}
