// Small replacement for 2D Toolkit (tk2d), written from the scripts' calls: sprites with a colour,
// a button, and a text mesh that shows its text only once Commit() is called.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = Color.white;
}

public class tk2dAnimatedSprite : tk2dSprite {}

public class tk2dButton : MonoBehaviour {}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	public string shownText { get; private set; } = "";

	public void Commit() {
		shownText = text;
	}
}
