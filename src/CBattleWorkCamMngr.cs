using UnityEngine;
using ObleBex;

/// <summary>
/// The close-up camera of a special skill. SpecialSkillCamera starts it on the special's target
/// (Cast_Special): an effect camera runs in over MemTime to MemCamLen from the target's
/// MemCamLookat dummy, MemCamHeight up, turned by MemAngle, looking at MemNearLookHeight.
/// HitCamera moves it to the hit state while a special plays; EndCamera ends it and hides the
/// effect camera. While the state is neither None nor End, nicknames project through
/// GetEfcCamera. CBattleTest tunes the values at runtime.
/// </summary>
public class CBattleWorkCamMngr
{
	private static CBattleWorkCamMngr MemInstance;

	public static CBattleWorkCamMngr GetInstance
	{
		get
		{
			if (null == MemInstance)
			{
				MemInstance = new CBattleWorkCamMngr();
			}
			return MemInstance;
		}
	}

	public float MemTime = 0.5f;
	public float MemCamLen = 6.0f;
	public float MemCamHeight = 2.5f;
	public float MemNearLookHeight = 1.2f;
	public float MemAngle = 1.2f;
	public string MemCamLookat = "Dummy_DAMAGE";
	public string MemNearCam_MovingLink = "Bip01 Pelvis";

	private WorkState MemWorkState;
	private Camera MemEfcCamera;
	private GameObject MemTarget;
	private float MemRunTime;
	private Vector3 MemStartPosition;

	private CBattleWorkCamMngr()
	{
		MemWorkState = WorkState.None;
		MemEfcCamera = null;
		MemTarget = null;
		MemRunTime = 0.0f;
	}

	public WorkState GetWorkState()
	{
		return MemWorkState;
	}

	public Camera GetEfcCamera()
	{
		return MemEfcCamera;
	}

	/// <summary>
	/// Starts the close-up on the special skill's target.
	/// </summary>
	public void SpecialSkillCamera(CZoneBattle target_)
	{
		if (null == target_ || null == target_.MemGameObject)
		{
			return;
		}

		MemTarget = target_.MemGameObject;
		MemRunTime = 0.0f;

		Camera maincamera = CGameCameraManager.GetInstance.MemCurrentCamera;
		if (null == MemEfcCamera)
		{
			GameObject cameraobj = new GameObject("BattleWorkCamera");
			MemEfcCamera = cameraobj.AddComponent<Camera>();
		}

		if (null != maincamera)
		{
			MemEfcCamera.fieldOfView = maincamera.fieldOfView;
			MemEfcCamera.transform.position = maincamera.transform.position;
			MemEfcCamera.transform.rotation = maincamera.transform.rotation;
		}

		MemStartPosition = MemEfcCamera.transform.position;
		MemEfcCamera.gameObject.SetActive(true);
		MemWorkState = WorkState.Cast_Special;
	}

	/// <summary>
	/// A hit on target_ while a special plays moves the close-up to its hit state.
	/// </summary>
	public void HitCamera(GameObject target_)
	{
		if (null == target_)
		{
			return;
		}

		switch (MemWorkState)
		{
			case WorkState.Cast_Special:
				MemWorkState = WorkState.Hit_Special;
				break;
			case WorkState.Cast:
				MemWorkState = WorkState.Hit;
				break;
			case WorkState.Cast_Range:
				MemWorkState = WorkState.Hit_Range;
				break;
		}
	}

	/// <summary>
	/// Ends the close-up; target_ is not used by the callers and may be null.
	/// </summary>
	public void EndCamera(GameObject target_)
	{
		if (WorkState.None == MemWorkState)
		{
			return;
		}

		MemWorkState = WorkState.End;
		MemTarget = null;
		MemRunTime = 0.0f;

		if (null != MemEfcCamera)
		{
			MemEfcCamera.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Moves the effect camera while a close-up runs.
	/// </summary>
	public void Update()
	{
		if (WorkState.None == MemWorkState || WorkState.End == MemWorkState)
		{
			return;
		}

		if (null == MemEfcCamera || null == MemTarget)
		{
			return;
		}

		Transform lookat = FindChild(MemTarget.transform, MemCamLookat);
		Vector3 center = (null != lookat) ? lookat.position : MemTarget.transform.position;

		Transform link = FindChild(MemTarget.transform, MemNearCam_MovingLink);
		Vector3 basepos = (null != link) ? link.position : MemTarget.transform.position;

		Vector3 forward = MemTarget.transform.forward;
		Vector3 side = MemTarget.transform.right;
		Vector3 destpos = basepos + ((forward * Mathf.Cos(MemAngle)) + (side * Mathf.Sin(MemAngle))) * MemCamLen + (Vector3.up * MemCamHeight);

		MemRunTime += Time.deltaTime;
		float ratio = (0.0f < MemTime) ? Mathf.Min(1.0f, MemRunTime / MemTime) : 1.0f;

		MemEfcCamera.transform.position = MemStartPosition + ((destpos - MemStartPosition) * ratio);
		MemEfcCamera.transform.LookAt(new Vector3(center.x, basepos.y + MemNearLookHeight, center.z));
	}

	private static Transform FindChild(Transform root_, string name_)
	{
		if (null == root_ || string.IsNullOrEmpty(name_))
		{
			return null;
		}

		foreach (Transform child in root_.GetComponentsInChildren<Transform>())
		{
			if (child.name == name_)
			{
				return child;
			}
		}
		return null;
	}
}
