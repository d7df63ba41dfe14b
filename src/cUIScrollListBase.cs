using UnityEngine;

/// <summary>
/// Base of the scroll-list rows. A row is a component on its prefab instance; the list that
/// fills it gets it with GetComponent and calls the row's SetData.
/// </summary>
public class cUIScrollListBase : MonoBehaviour
{
	public cUIScrollListBase()
	{
	}

	public virtual void Update() { }
}
