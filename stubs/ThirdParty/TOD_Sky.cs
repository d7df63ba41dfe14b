// Stand-in for the TOD_Sky day-and-night sky component (see README): the sky dome object, drawn by nothing here.
using UnityEngine;

public class TOD_Sky : MonoBehaviour
{
}
