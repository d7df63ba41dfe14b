/*
 * Each LateUpdate, when BillBoardFlag is set, rotates the object to match a camera's Euler angles
 * plus the MemRotBillBoard offset. A null camera is replaced by CGameCameraManager's current
 * camera on every frame, not only at Start. NORMAL copies all three camera angles. UP copies only
 * yaw and roll and takes pitch from the offset alone.
 */
using UnityEngine;

public class CNewBillBoard : MonoBehaviour
{
    public enum BILLBOARD_TYPE
    {
        NORMAL = 0,
        UP,
    }

    public BILLBOARD_TYPE Type = BILLBOARD_TYPE.NORMAL;
    public bool BillBoardFlag;
    public Camera MemCamera;
    public Vector3 MemRotBillBoard;

	// Use this for initialization
	void Start () 
    {
        if (MemCamera == null)
        {
            MemCamera = CGameCameraManager.GetInstance.MemCurrentCamera;
        }

        transform.rotation = new Quaternion(0,0,0,0);
	}
	
	// Update is called once per frame
	void LateUpdate () 
    {
        if (MemCamera == null)
        {
            MemCamera = CGameCameraManager.GetInstance.MemCurrentCamera;
        }

        switch (Type)
        {
            case BILLBOARD_TYPE.UP:
                {
                    if (true == BillBoardFlag && MemCamera != null)
                    {
                        // Angles add in degrees: a camera yaw of 350 plus an offset of 20 gives
                        // 370, which Unity treats as 10.
                        float rotY = MemCamera.transform.eulerAngles.y + MemRotBillBoard.y;
                        float rotZ = MemCamera.transform.eulerAngles.z + MemRotBillBoard.z;
                        transform.eulerAngles = new Vector3(0.0f + MemRotBillBoard.x, rotY, rotZ);
                    }
                }
                break;
            case BILLBOARD_TYPE.NORMAL:
                {
                    if (true == BillBoardFlag && MemCamera != null)
                    {
                        transform.eulerAngles = (MemCamera.transform.eulerAngles + MemRotBillBoard);
                    }
                }
                break;
        }
	}
}
