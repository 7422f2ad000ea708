// Stand-in for NGUI's UIGrid (NGUI library, not available here): lays out its active children in
// cells cellWidth apart, left to right from its origin in one row (NGUI's default grid: horizontal,
// no line limit), then shifts the row so that `pivot` of it sits on the origin. It lays them out at
// Start, on the frame after repositionNow is set, or at once on Reposition().
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

	bool mReposition;

	// Setting it asks for a layout on the next Update.
	public bool repositionNow
	{
		get { return mReposition; }
		set
		{
			if (!value) return;
			mReposition = true;
			enabled = true;
		}
	}

	void Start()
	{
		Reposition();
		enabled = false;
	}

	void Update()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	public void Reposition()
	{
		mReposition = false;
		List<Transform> cells = new List<Transform>();
		Transform me = transform;
		for (int i = 0; i < me.childCount; i++)
		{
			Transform t = me.GetChild(i);
			if (t.gameObject.activeInHierarchy) cells.Add(t);
		}

		// The pivot's place along the row: 0 left, 0.5 centre, 1 right. The row is one cell high,
		// so the vertical part of the pivot moves nothing.
		float px = 0.5f;
		if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.BottomLeft) px = 0f;
		else if (pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.BottomRight) px = 1f;
		float shift = cells.Count > 0 ? (cells.Count - 1) * cellWidth * px : 0f;

		for (int i = 0; i < cells.Count; i++)
		{
			Transform t = cells[i];
			t.localPosition = new Vector3(cellWidth * i - shift, 0f, t.localPosition.z);
		}
	}
}
