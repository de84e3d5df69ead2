// Small replacement for the TBDrag drag component: the host's finger sets Dragging.
using UnityEngine;

public class TBDrag : MonoBehaviour {
	public bool Dragging;

	public void EndDrag() {
		Dragging = false;
	}
}
