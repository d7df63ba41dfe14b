// Stand-in for a row of the list views UIScrollView2 and UIScrollView3 (see README): its object and its index.
using UnityEngine;

public class UIListItem
{
	public GameObject Target;
	public int Index;
}
