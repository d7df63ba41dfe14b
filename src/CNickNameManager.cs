/*
 * Lazily creates one orthographic label camera under "UI Root" and places label objects under it
 * at the screen position of a world point. GetInstance builds the shared manager on first use, and
 * GetCamera builds the camera once and reuses it. ConvertPosToCameraNick projects through
 * CBattleWorkCamMngr's effect camera while its work state is neither None nor End and that camera
 * exists. Otherwise it projects through the current game camera. That choice also decides whether
 * the label camera draws the GUI layer.
 */
using UnityEngine;
using ObleBex;

public class CNickNameManager
{
    private static CNickNameManager Instance = null;
    private GameObject MemCam = null;

    public static CNickNameManager GetInstance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new CNickNameManager();
            }
            return Instance;
        }
    }

    public CNickNameManager()
    {

    }

    public GameObject GetCamera()
    {
        if (null == MemCam)
        {
            float baseResol_x = 1280f / Screen.width;
            float baseResol_y = 720f / Screen.height;

            // The size is the larger of the two ratios to a 1280x720 reference; 1920x1080 gives
            // 0.667 for both.
            float tempO = baseResol_x > baseResol_y ? baseResol_x : baseResol_y;

            GameObject ObjUIRoot = GameObject.Find("UI Root");

            MemCam = new GameObject("CamNickName");
            MemCam.AddComponent<Camera>();
            MemCam.camera.clearFlags = CameraClearFlags.Depth;
            MemCam.camera.cullingMask = (1 << LayerMask.NameToLayer("NickName") | 1 << LayerMask.NameToLayer("GUI"));
            MemCam.camera.orthographic = true;
            MemCam.camera.orthographicSize = tempO;
            // The near plane at -1 and the far plane at 2 render only a thin slab around the
            // camera's depth.
            MemCam.camera.nearClipPlane = -1;
            MemCam.camera.farClipPlane = 2;
            MemCam.camera.depth = 8; // 우선순위, 이펙트 보다 뒤에 있으면서 GUI 보다는 앞 
            MemCam.transform.parent = ObjUIRoot.transform;
           
            MemCam.transform.localPosition = new Vector3(0f, -5000f, 0f);
            MemCam.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            if (null != MemCam && null == MemCam.GetComponent<CFogControl>())
            {
                MemCam.AddComponent<CFogControl>();
            }
        }
        return MemCam;
    }

    public void ConvertPosToCameraNick(GameObject obj_, Vector3 position_)
    {
        // Vector2.zero converts implicitly to a zero Vector3 offset.
        ConvertPosToCameraNick(obj_, position_, Vector2.zero);
    }

    public void ConvertPosToCameraNick(GameObject obj_, Vector3 position_, Vector3 offset_)
    {
        // Reparenting goes through GetCamera, which creates the camera if needed; MemCam is used
        // below and depends on this.
        obj_.transform.parent = GetInstance.GetCamera().transform;
        Vector3 camPos = new Vector3(0, 0, 0);
        if (WorkState.None != CBattleWorkCamMngr.GetInstance.GetWorkState() &&
            CBattleWorkCamMngr.GetInstance.GetWorkState() != WorkState.End && 
            null != CBattleWorkCamMngr.GetInstance.GetEfcCamera())
        {
            camPos = CBattleWorkCamMngr.GetInstance.GetEfcCamera().WorldToScreenPoint(position_);
            MemCam.camera.cullingMask = (1 << LayerMask.NameToLayer("NickName"));
        }
        else
        {
            camPos = CGameCameraManager.GetInstance.MemCurrentCamera.WorldToScreenPoint(position_);
            MemCam.camera.cullingMask = (1 << LayerMask.NameToLayer("NickName") | 1 << LayerMask.NameToLayer("GUI"));
        }

        // A negative z means the point is behind the projecting camera, so the label is moved
        // 10000 units out on each axis.
        if (0 > camPos.z)
        {
            obj_.transform.localPosition = new Vector3(10000f, 10000f, 10000f);
            return;
        }

        float baseResol_x = 1280f / Screen.width;
        float baseResol_y = 720f / Screen.height;

		// Maps pixels to a centred 1280x720 space. At 1920x1080, pixel x 1440 gives (1440 - 960) *
		// 0.667 = 320. Screen.width / 2 uses integer division.
		obj_.transform.localPosition = new Vector3((camPos.x - Screen.width / 2) * baseResol_x, (camPos.y - Screen.height / 2) * baseResol_y, camPos.z);
        obj_.transform.localPosition += new Vector3(offset_.x, offset_.y, offset_.z);
    }
}
