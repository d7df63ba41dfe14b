// Stand-in for the UI toolkit's EventDelegate (headless; see README).
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
}
