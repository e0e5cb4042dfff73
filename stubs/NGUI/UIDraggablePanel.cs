// Stand-in for NGUI 2.x (Tasharen Entertainment) lists: UIGrid lays out children in cells, UIDraggablePanel scrolls its content under a clip window, NGUITools.AddChild instantiates under a parent.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	bool started;

	void Start()
	{
		started = true;
		Reposition();
	}

	public void Reposition()
	{
		if (!started)
			return;
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf)
				list.Add(t);
		for (int i = 0; i < list.Count; i++)
		{
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * i, 0, z) : new Vector3(0, -cellHeight * i, z);
		}
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();
	public Vector3 scale = Vector3.one;
	public Vector2 clipSize;
	public OnDragFinished onDragFinished;
	public Vector3 currentMomentum { get; set; }
	Vector3 clipCenter;

	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	/// <summary>
	/// updateScrollbars is ignored here, as there are no scrollbars. NGUI's panel also refreshes
	/// its scrollbars when the flag is true.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Vector3 min, max;
		if (!Bounds(out min, out max))
			return;
		float ox = Mathf.Lerp(min.x + clipSize.x * 0.5f, max.x - clipSize.x * 0.5f, x);
		float oy = Mathf.Lerp(max.y - clipSize.y * 0.5f, min.y + clipSize.y * 0.5f, y);
		Move(new Vector3(scale.x != 0f ? clipCenter.x - ox : 0f, scale.y != 0f ? clipCenter.y - oy : 0f, 0f));
	}

	/// <summary>
	/// In NGUI, content can be dragged past its bounds and springs back on release, when
	/// onDragFinished fires. This version clamps at once and calls onDragFinished after every Drag.
	/// </summary>
	public void Drag(Vector3 delta)
	{
		delta = Vector3.Scale(delta, scale);
		Move(delta);
		currentMomentum = delta;
		Vector3 min, max;
		if (Bounds(out min, out max))
			Move(Vector3.Scale(new Vector3(Constrain(min.x, max.x, clipCenter.x, clipSize.x), Constrain(min.y, max.y, clipCenter.y, clipSize.y), 0f), scale));
		if (onDragFinished != null)
			onDragFinished();
	}

	void Move(Vector3 offset)
	{
		transform.localPosition += offset;
		clipCenter -= offset;
	}

	static float Constrain(float min, float max, float center, float size)
	{
		float lo = center - size * 0.5f, hi = center + size * 0.5f;
		if (max - min > size)
		{
			lo -= max - min - size;
			hi += max - min - size;
		}
		return min < lo ? lo - min : max > hi ? hi - max : 0f;
	}

	bool Bounds(out Vector3 min, out Vector3 max)
	{
		min = new Vector3(float.MaxValue, float.MaxValue, 0f);
		max = new Vector3(float.MinValue, float.MinValue, 0f);
		bool any = false;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			Vector3 p = Vector3.zero, e = new Vector3(0.5f, 0.5f, 0f);
			for (Transform t = w.transform; t != transform; t = t.parent)
			{
				p = t.localPosition + Vector3.Scale(t.localScale, p);
				e = Vector3.Scale(t.localScale, e);
			}
			min = new Vector3(Mathf.Min(min.x, p.x - Mathf.Abs(e.x)), Mathf.Min(min.y, p.y - Mathf.Abs(e.y)), 0f);
			max = new Vector3(Mathf.Max(max.x, p.x + Mathf.Abs(e.x)), Mathf.Max(max.y, p.y + Mathf.Abs(e.y)), 0f);
			any = true;
		}
		return any;
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		return go;
	}
}
