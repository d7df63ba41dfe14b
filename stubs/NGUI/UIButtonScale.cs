// Stand-in for the UI toolkit's UIButtonScale (headless; see README): the press-scale effect, which draws nothing here.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
