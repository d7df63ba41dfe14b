/*
 * Moves a Unity camera over half a second from its current pose to a given position, rotation and
 * field of view, and back again. Init records the starting pose and the differences to the target.
 * BattleCameraOn is then called each frame until it returns true, and BattleCameraOff likewise for
 * the return trip. Both share one timer, which each resets to zero when it finishes.
 */
using UnityEngine;

namespace ObleBex{
public class CCameraWorldBoss {
	Camera MemCamera;
	public Vector3 MemOldPos = Vector3.zero;
	public Vector3 MemOldRot = Vector3.zero;
	public float MemOldBattleFieldOfView;
	float MemMoveTime;

	public Vector3 MemChangePos = new Vector3(-5.1f,1.1f,-1.1f);
	public Vector3 MemChangeRot = new Vector3 (12.2f, -25.2f, 0);
	public float MemChangeFieldOfView = -5f;
	public Vector3 MemTargetPos = Vector3.zero;

	Vector3 MemBattleCamPos = Vector3.zero;
	Quaternion MemBattleCamRot = Quaternion.identity;

	public void Init(Camera camera_, Vector3 pos_, Vector3 rot_, float fieldofview_){
		MemCamera = camera_;
		MemMoveTime = 0;
		MemOldPos = MemCamera.transform.position;
		MemOldRot = MemCamera.transform.rotation.eulerAngles;
		MemOldBattleFieldOfView = MemCamera.fieldOfView;

		MemChangePos = pos_ - MemCamera.transform.position;
		MemChangeRot = rot_ - MemCamera.transform.rotation.eulerAngles;
		// Each Euler difference of 180 or more is wrapped by 360 so the turn takes the short way;
		// a target of 10 from a current 350 gives -340, wrapped to 20.
		MemChangeRot.x = Mathf.Abs (MemChangeRot.x) < 180f ? MemChangeRot.x : MemChangeRot.x < 0 ? MemChangeRot.x + 360: MemChangeRot.x - 360;
		MemChangeRot.y = Mathf.Abs (MemChangeRot.y) < 180f ? MemChangeRot.y : MemChangeRot.y < 0 ? MemChangeRot.y + 360: MemChangeRot.y - 360;
		MemChangeRot.z = Mathf.Abs (MemChangeRot.z) < 180f ? MemChangeRot.z : MemChangeRot.z < 0 ? MemChangeRot.z + 360: MemChangeRot.z - 360;
		MemChangeFieldOfView = fieldofview_ - MemOldBattleFieldOfView;
	}

	public bool BattleCameraOn(){
		MemMoveTime += Time.deltaTime;
        // Progress is MemMoveTime / 0.5, so after 0.25 seconds the camera is halfway along each
        // straight-line change.
        Vector3 vPos = MemOldPos + MemChangePos * MemMoveTime / 0.5f;
		Vector3 vRot = MemOldRot + MemChangeRot * MemMoveTime / 0.5f;
		float fieldOfView = MemOldBattleFieldOfView + MemChangeFieldOfView * MemMoveTime / 0.5f;

		// On the frame the timer reaches 0.5 seconds, the exact end values are set instead of
		// interpolated ones that would overshoot.
		if (0.5f <= MemMoveTime) {
			MemMoveTime = 0;

			MemCamera.transform.position = MemOldPos + MemChangePos;

			MemCamera.transform.rotation = Quaternion.Euler(MemOldRot + MemChangeRot);

			MemCamera.fieldOfView = MemOldBattleFieldOfView + MemChangeFieldOfView;

			MemTargetPos = MemCamera.transform.position + MemCamera.transform.forward * 10;

			// The final pose is saved so BattleCameraOff can put the camera back there before
			// reversing.
			MemBattleCamPos = MemCamera.transform.position;
			MemBattleCamRot = MemCamera.transform.rotation;

			return true;
		} 

		MemCamera.transform.position = vPos;
		MemCamera.transform.rotation = Quaternion.Euler(vRot);
		MemCamera.fieldOfView = fieldOfView;
		return false;
	}

	public bool BattleCameraOff(){

		// A zero position means no pose is saved, so this restore runs only on the first off frame
		// after a completed on transition.
		if (MemBattleCamPos != Vector3.zero) {
			MemCamera.transform.position = MemBattleCamPos;
			MemCamera.transform.rotation = MemBattleCamRot;
			MemBattleCamPos = Vector3.zero;
			MemBattleCamRot = Quaternion.identity;
		}

		MemTargetPos = Vector3.zero;
		MemMoveTime += Time.deltaTime;
        // The same interpolation runs backwards, from the target to the recorded start.
        Vector3 vPos = MemOldPos + MemChangePos - MemChangePos * MemMoveTime / 0.5f;
		Vector3 vRot = MemOldRot + MemChangeRot - MemChangeRot * MemMoveTime / 0.5f;
		float fieldOfView = MemOldBattleFieldOfView + MemChangeFieldOfView - MemChangeFieldOfView * MemMoveTime / 0.5f;


		
		if (0.5f <= MemMoveTime) {
			MemMoveTime = 0;
			MemCamera.transform.position = MemOldPos;
			MemCamera.transform.rotation = Quaternion.Euler(MemOldRot);
			MemCamera.fieldOfView = MemOldBattleFieldOfView;
			return true;
		} 

		MemCamera.transform.position = vPos;
		MemCamera.transform.rotation = Quaternion.Euler(vRot);
		MemCamera.fieldOfView = fieldOfView;
		return false;
	}
}

}
