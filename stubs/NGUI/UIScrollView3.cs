// Stand-in for the project's list view UIScrollView3 (neither the toolkit's nor in the sources; written from its
// callers, see README): the same rows-per-item list as UIScrollView2.
using UnityEngine;

public class UIScrollView3 : UIScrollView2
{
}
