// Stand-in for UIScrollView3, a list view of neither the toolkit nor the sources, written from its callers (see README).
using UnityEngine;

// The same rows-per-item list as UIScrollView2.
public class UIScrollView3 : UIScrollView2
{
}
