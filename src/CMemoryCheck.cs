/*
 * Unity component reached through a singleton that is found in the scene or created on a new
 * GameObject. MemoryCheck stores a string and raises MemResult; CallMemoryCheck lowers it again.
 */
using AsyncSocketSampleApp;
using UnityEngine;
using ObleBex;


public class CMemoryCheck : MonoBehaviour 
{
    static private CMemoryCheck MyInstance;

	void Awake()
	{
	}
	public static CMemoryCheck GetInstance
	{
		get
		{
			if( null == MyInstance)
			{
				MyInstance = (CMemoryCheck)UnityEngine.Object.FindObjectOfType(typeof(CMemoryCheck));
				if (MyInstance == null) // Need to create a new GameObject to attach the singleton to.
				{
					MyInstance = (new GameObject("CMemoryCheck")).AddComponent<CMemoryCheck>();
				}
			}
			return MyInstance;
		}
	}
	public AndroidJavaObject activity = null;
	public bool MemResult = false;

	public string Memvalue = string.Empty;

	public void CallMemoryCheck()
    {
		MemResult = false;
    }

    /// <summary>
    /// A caller can poll MemResult to learn that a value arrived since the last CallMemoryCheck.
    /// </summary>
    public void MemoryCheck( string str_ )
    {
		MemResult = true;
		Memvalue = str_;
    }
}
