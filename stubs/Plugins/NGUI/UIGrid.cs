// Stand-in for NGUI 2.x UIGrid: Reposition() lays out the active children in cells, as NGUI's inspector fields say.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;	// cells per line; 0 = one endless line
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	// Children in their order under the grid; each keeps its z.
	public void Reposition()
	{
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; ++i) {
			Transform t = transform.GetChild(i);
			if (!t.gameObject.active) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
