// Stand-in for UIScrollView2, a list view of neither the toolkit nor the sources, written from its callers (see README).
using System.Collections.Generic;
using UnityEngine;

// One row object per item, made under the view's grid and filled by the Init callback.
public class UIScrollView2 : UIScrollView
{
	public delegate void OnInitializeItem(UIListItem item_, int index_);

	List<UIListItem> MemList = new List<UIListItem>();
	OnInitializeItem MemInitItem;

	// The rows, in item order.
	public List<UIListItem> List
	{
		get { return MemList; }
	}

	public void Init(int count_, OnInitializeItem initItem_)
	{
		MemInitItem = initItem_;
		SetCount(count_);
		ResetPosition();
	}

	// The rows are refilled for the new count from the top.
	public void ReSelectData(int count_)
	{
		SetCount(count_);
		ResetPosition();
	}

	// The rows are refilled for the new count where the view stands.
	public void ReSelectDataSavePos(int count_)
	{
		SetCount(count_);
	}

	public void RemoveAll()
	{
		foreach (UIListItem item in MemList)
		{
			if (null != item.Target)
			{
				item.Target.transform.parent = null;
				Object.Destroy(item.Target);
			}
		}

		MemList.Clear();
	}

	// The rows go under the first child that holds a UIGrid, else under the view itself.
	Transform RowParent()
	{
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);

			if (null != NGUITools.FindOn<UIGrid>(child.gameObject))
				return child;
		}

		return transform;
	}

	void SetCount(int count_)
	{
		if (count_ < 0)
			count_ = 0;

		while (MemList.Count > count_)
		{
			UIListItem last = MemList[MemList.Count - 1];
			MemList.RemoveAt(MemList.Count - 1);

			if (null != last.Target)
			{
				last.Target.transform.parent = null;
				Object.Destroy(last.Target);
			}
		}

		Transform parent = RowParent();

		// A row that the view holds (a child "Item" of the grid: the children a row walks by name)
		// is copied for each row; else the rows are blank.
		GameObject row = null;
		for (int i = 0; i < parent.childCount; ++i)
		{
			if ("Item" == parent.GetChild(i).name)
				row = parent.GetChild(i).gameObject;
		}

		while (MemList.Count < count_)
		{
			UIListItem item = new UIListItem();
			item.Index = MemList.Count;
			item.Target = null == row ? new GameObject() : Object.Instantiate(row);
			item.Target.name = "Item" + item.Index;
			item.Target.transform.parent = parent;
			MemList.Add(item);
		}

		if (null == MemInitItem)
			return;

		for (int i = 0; i < MemList.Count; ++i)
		{
			MemList[i].Index = i;
			MemInitItem(MemList[i], i);
		}
	}
}
