// Stand-in for the TOD_Sky day-and-night sky component (see README).
using UnityEngine;

public class TOD_Sky : MonoBehaviour
{
}
