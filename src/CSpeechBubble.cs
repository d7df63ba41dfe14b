using UnityEngine;

/// <summary>
/// Destroys its own object 6 seconds after creation or after the last Reset, and removes its entry
/// from the manager.
/// </summary>
public class CSpeechBubble : MonoBehaviour {

	public float MemDestroyTime = 0;
	public ulong MemID = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		MemDestroyTime += Time.deltaTime;

		if(6.0 < MemDestroyTime)
		{
			Object.Destroy(this.gameObject);
			ObleBex.CspeechBubbleManager.Getinstance.RemoveBubble(MemID);
		}
	}

	// 말풍선 갱신시 사용
	public void Reset()
	{
		MemDestroyTime = 0;
	}
}
