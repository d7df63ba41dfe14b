/*
 * Keeps a name label over the transform MemDummyID. It projects that point through the current
 * game camera and maps the screen result into the orthographic camera that is this object's
 * parent. The label destroys itself when the tracked transform is null or inactive. It also
 * destroys itself when the top of that transform's hierarchy is the game object of a CZoneMonster
 * in AllObjectManager whose action state is DIED. Its position is recomputed only after the camera
 * or the tracked point has moved.
 */
using UnityEngine;
using System.Collections.Generic;
using ObleBex;

public class CNickName : MonoBehaviour 
{
    public NickType MemType = NickType.NIK_BOSS;
    public Transform MemDummyID = null;

    public Vector3 MemAddPos = new Vector3 (0, 0, 0);
    public Vector3 MemAddObjPos = new Vector3(0, 0, 0);
    private Vector3 MemOldPos = new Vector3(0, 0, 0);
    private Vector3 MemOldCamPos = new Vector3(0, 0, 0);

	// Use this for initialization
	void Awake() 
    {
        // The NickName layer set here is one of the layers culled in by the camera that
        // CNickNameManager creates.
        transform.eulerAngles = new Vector3(0, 180, 0);
        transform.localScale = new Vector3(16, 16, 16);
        gameObject.layer       = LayerMask.NameToLayer("NickName");
    }	

    void LateUpdate()
    {
        if (null == CGameCameraManager.GetInstance.MemCurrentCamera)
        {
            return;
        }

        if (null != MemDummyID && MemDummyID.gameObject.activeSelf == true)
        {
            // Walks up to the topmost ancestor so it can be compared with each monster's root game
            // object.
            Transform obj = MemDummyID.parent;
            while (null != obj)
            {
                if (null == obj.parent) break;
                obj = obj.parent;
            }

            if (null != obj)
            {
                foreach (KeyValuePair<ulong, CZoneObject> it in AllObjectManager.GetInstance.MemObjectList)
                {
                    CZoneMonster MemObject = (it.Value as CZoneMonster);
                    if (null == MemObject)
                    {
                        continue;
                    }

                    if (MemObject.MemGameObject == obj.gameObject && MemObject.MemObjectData.MemAction == eACTION_STATE.DIED)
                    {
                        GameObject.Destroy(this.gameObject);
                        return;
                    }
                }
            }

            // If neither the camera nor the tracked point moved since the last frame, the previous
            // placement still holds.
            if (MemOldCamPos == CGameCameraManager.GetInstance.MemCurrentCamera.transform.position && MemOldPos == MemDummyID.position)
                return;

            MemOldCamPos = CGameCameraManager.GetInstance.MemCurrentCamera.transform.position;
            MemOldPos = MemDummyID.position;

            Vector3 pos = CGameCameraManager.GetInstance.MemCurrentCamera.WorldToScreenPoint
                (new Vector3(MemDummyID.position.x + MemAddObjPos.x, MemDummyID.position.y + MemAddObjPos.y, MemDummyID.position.z + MemAddObjPos.z));

            float inverseResol_x = 1f / Screen.width;
            float inverseResol_y = 1f / Screen.height;

            // 카메라의 orthographicSize 구한다.
            float Tmp = transform.parent.camera.orthographicSize;
            // orthographicSize is half the view height, so TmpWidth is half the view width. At
            // 1920x1080 with size 1.5, TmpWidth is about 2.67, so pixel x 960 maps to 0 and x 1920
            // maps to 2.67.
            float TmpWidth = (float)Screen.width / (float)Screen.height * Tmp;
            transform.localPosition = new Vector3( inverseResol_x * pos.x * TmpWidth * 2 - TmpWidth, inverseResol_y * pos.y * Tmp * 2 - Tmp,  pos.z);
            transform.localPosition += MemAddPos;
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
