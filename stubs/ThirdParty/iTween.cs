// Stand-in for the iTween animation library (see README).
using UnityEngine;

public class iTween : MonoBehaviour
{
}
