/*
 * Pushes inspector-tuned camera settings into CBattleWorkCamMngr and ticks that manager each
 * frame. Each public value has a private shadow copy. Update copies a value across only when it
 * differs from its shadow and then updates the shadow. LateUpdate calls the manager's Update after
 * all Update calls. Awake keeps this object and its parent alive across scene loads.
 */
using UnityEngine;


public class CBattleTest : MonoBehaviour {
	public float MemNearRunTime = 0.5f;
	public float MemNearCamLen = 6;
	public float MemNearCamHeight = 2.5f;
	public float MemNearLookHeight = 1.2f;
	public float MemAngle = 1.2f;
    public string   MemFarCamLookat = "Dummy_DAMAGE";
    public string   MemNearCam_MovingLink = "Bip01 Pelvis";
	
	float MemOldNearRunTime;
	float MemOldNearCamLen;
	float MemOldNearCamHeight;
	/// <summary>
	/// The shadows start at 0 or empty except this one. On the first frame, a public value equal to
	/// its starting shadow (for example a run time of 0) is not pushed. The default look height of
	/// 1.2 is pushed, because it differs from 2.
	/// </summary>
	float MemOldNearLookHeight = 2;
	float MemOldAngle;
    string MemOldFarCamLookat = string.Empty;
    string MemOldNearCam_MovingLink = string.Empty;
	void Awake()
	{
		DontDestroyOnLoad(gameObject.transform.parent);
        DontDestroyOnLoad(gameObject);
	}
	
	void Update()
	{
		if(MemNearRunTime != MemOldNearRunTime)
		{
            CBattleWorkCamMngr.GetInstance.MemTime = MemNearRunTime;
			MemOldNearRunTime = MemNearRunTime;
		}
		if(MemNearCamLen != MemOldNearCamLen)
		{
            CBattleWorkCamMngr.GetInstance.MemCamLen = MemNearCamLen;
            MemOldNearCamLen = MemNearCamLen;
		}
		if(MemNearCamHeight != MemOldNearCamHeight)
		{
            CBattleWorkCamMngr.GetInstance.MemCamHeight = MemNearCamHeight;
            MemOldNearCamHeight = MemNearCamHeight;
		}
		if(MemNearLookHeight != MemOldNearLookHeight)
		{
            CBattleWorkCamMngr.GetInstance.MemNearLookHeight = MemNearLookHeight;
            MemOldNearLookHeight = MemNearLookHeight;
		}
		if(MemAngle != MemOldAngle)
		{
			
            CBattleWorkCamMngr.GetInstance.MemAngle = MemAngle;
			MemOldAngle = MemAngle;
		}
        if (MemFarCamLookat != MemOldFarCamLookat)
        {
            CBattleWorkCamMngr.GetInstance.MemCamLookat = MemFarCamLookat;
            MemOldFarCamLookat = MemFarCamLookat;
        }
        if (MemNearCam_MovingLink != MemOldNearCam_MovingLink)
        {
            CBattleWorkCamMngr.GetInstance.MemNearCam_MovingLink = MemNearCam_MovingLink;
            MemOldNearCam_MovingLink = MemNearCam_MovingLink;
        }
	}

	void LateUpdate()
	{
        CBattleWorkCamMngr.GetInstance.Update();
	}
}
