// Stand-in for 2D Toolkit: sprites with a colour, a clipped sprite's clip rectangle, a text mesh's
// text, and a button that, when touched while enabled, sends its message to its target object.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dClippedSprite : tk2dSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName;
	/// <summary>Sent with the message where it is set.</summary>
	public object messageArgument;

	/// <summary>A touch: false, and nothing sent, while the button is disabled.</summary>
	public bool Touch()
	{
		if (!enabled) return false;
		targetObject.SendMessage(messageName, messageArgument);
		return true;
	}
}
