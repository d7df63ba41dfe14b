// Stand-in for the UI toolkit's UIGrid (headless; see README): lays its children out in cells, in order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	// The children to lay out: in sibling order, or by name when sorted alphabetically.
	List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();

		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);

			if (!hideInactive || child.gameObject.activeSelf)
				list.Add(child);
		}

		if (Sorting.Alphabetic == sorting)
			list.Sort((a_, b_) => string.CompareOrdinal(a_.name, b_.name));

		return list;
	}

	public void Reposition()
	{
		int x = 0;
		int y = 0;

		foreach (Transform child in GetChildList())
		{
			float depth = child.localPosition.z;

			child.localPosition = (Arrangement.Horizontal == arrangement)
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);

			if (++x >= maxPerLine && 0 < maxPerLine)
			{
				x = 0;
				++y;
			}
		}
	}
}
