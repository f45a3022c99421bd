using UnityEngine;

/// <summary>
/// Level timer on the tk2dCamera object. play.start_level sets count to the level's time; while the
/// level is played it counts down in game time, shows the whole seconds left on the timer, and when
/// it runs out ends the level as a crash does.
/// </summary>
public class tk2dcam : MonoBehaviour {

	public float count;

	void Update () {
		CollisionScript player = GameObject.FindWithTag("Player").GetComponent<CollisionScript>();
		// A frozen game has a deltaTime of 0, so pause and the end screens stop the count too.
		if(count <= 0 || player.level_completed || player.game_over)
			return;
		count -= Time.deltaTime;
		GameObject.Find("timer").GetComponent<tk2dTextMesh>().text = Mathf.CeilToInt(count).ToString();
		if(count <= 0)
			player.gameOver();
	}
}
