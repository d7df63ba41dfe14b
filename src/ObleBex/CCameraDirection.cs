/*
 * Runs scripted boss camera sequences through one shared instance. Init and SetAllData load the
 * appear steps and create a helper camera that copies the current camera's pose, while the main
 * camera's culling mask is set to 0. DirectionStart is then called each frame until MemEndFlag is
 * set. DieInit and DieDirectionStart do the same for the death steps, and BossDie creates the
 * helper there. A step adds deltaTime to MemDeltaTime, treats 0 as its first frame, and resets it
 * when it advances MemDirectCount.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
    public class CCameraDirection
    {
        private const float BOSS_ZOOMINSPEED = 0.3f;
        /// <summary>
        /// Created lazily by GetInstace. Every caller shares this one object and all of its
        /// sequence state.
        /// </summary>
        private static CCameraDirection Instance;

        public GameObject MemTarget;
        public GameObject MemBossObj;
        public object MemBoss;

        private Camera MemCamera;
        private Camera MemMainCamera; 
        private Camera MemGuiCamera;

        /// <summary>
        /// Holds the steps of the active sequence, keyed 0..Count-1. MemDirectCount indexes it and
        /// MemMaxDirectCount holds Count, so reading the key MemMaxDirectCount would throw
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<int, CameraDirection> MemCameraDirection = new Dictionary<int, CameraDirection>();

        private int MemMaxDirectCount;
        private int MemDirectCount;
        /// <summary>
        /// Time spent in the current step. Each step handler resets it to 0 when it advances, which
        /// is how the next step detects its first frame.
        /// </summary>
        private float MemDeltaTime;
        public bool MemEndFlag;
        private string MemAniName = string.Empty;
        /// <summary>
        /// The GUI camera's culling mask, saved by Init and written back when the appear sequence
        /// ends.
        /// </summary>
        private int MemCulling;

        /// <summary>
        /// MemSecMove and MemDieSecMove are the full offsets from the helper camera to the appear
        /// viewpoint and the death viewpoint. They are set by BossCameraDistanceCalculate and
        /// spread over a step's duration.
        /// </summary>
        private Vector3 MemDistance = Vector3.zero;
        private Vector3 MemSecMove = Vector3.zero;
        private Vector3 MemDieSecMove = Vector3.zero;


        /// <summary>
        /// Rates for CameraZoomOut, filled by ZoomOutCalculate on that step's first frame.
        /// </summary>
        Vector3 MemFirstDistance = Vector3.zero;
        Vector3 MemFirstEuler = Vector3.zero;
        Vector3 MemZoomOutEuler = Vector3.zero;
        Vector3 MemZoomOutPos = Vector3.zero;

        public Vector3 MemBossFirstEuler = Vector3.zero; 
        public Vector3 MemZoominEuler = Vector3.zero;

        Vector3 MemBossFirstDistance = Vector3.zero;
        Vector3 MemBossFirstEule = Vector3.zero;
        /// <summary>
        /// The helper's pose when BossDie starts; BossZoomOut moves back to this position.
        /// </summary>
        Vector3 MemBossFPos = Vector3.zero;
        Vector3 MemBossFEuler = Vector3.zero;

        private Camera MemCamCamera = null;

        public bool MemDieFlag = false;
        private float MemDieAniTime;

        /// <summary>
        /// Range in degrees for the random pitch and roll used by the shake steps.
        /// </summary>
        float SHAKE_MIN_VALUE = -0.5f;
        float SHAKE_MAX_VALUE = 0.5f;

        public float BossDieSpeed;
        public float BossDieAfterTime;

        CUIBattle MemBattleUI;
        public bool MemDirectionEnd;

        public string MemBossName = string.Empty;

        public int qwe;
        public static CCameraDirection GetInstace
        {
            get
            {
                if (Instance == null)
                {
                    Instance = new CCameraDirection();
                }
                return Instance;
            }
        }


        /// <summary>
        /// Must run before SetAllData and DirectionStart. It loads the appear steps and finds
        /// cameras by name; a camera named GUI Camera_UI is required, because its culling mask is
        /// read here. The zoom-out target keeps the current camera's height, fixes x at -5.1 and
        /// moves z back by 2.5.
        /// </summary>
        public void Init()
        {
            DirectionLoad();
            Camera[] _cameras = Camera.allCameras;
            foreach (Camera _camera in _cameras)
            {
                if (_camera.name == "GUI Camera_UI")
                {
                    MemGuiCamera = _camera;
                }

                if (_camera.name == "CamNickName")
                {
                    MemCamCamera = _camera.camera;
                    MemCamCamera.gameObject.SetActive(false);
                }
            }

            MemZoomOutPos = CGameCameraManager.GetInstance.MemCurrentCamera.transform.position;
            MemZoomOutPos.x = -5.1f;
            MemZoomOutPos.z = MemZoomOutPos.z - 2.5f;

            MemCulling = MemGuiCamera.cullingMask;
        }

        /// <summary>
        /// Ends the appear sequence. Boss fields, the nickname camera and the death offsets are
        /// left as they are; AllRelease resets those as well.
        /// </summary>
        public void Release()
        {
            MemMaxDirectCount = 0;
            MemTarget = null;
            MemDirectCount = 0;
            MemDeltaTime = 0f;
            MemEndFlag = false;
            MemDistance = Vector3.zero;
            MemGuiCamera = null;
            // The main camera gets back the mask that the helper copied from it in SetAllData.
            // This has to happen before Destroy and the nulling, because it reads the helper
            // camera.
            MemMainCamera.cullingMask = MemCamera.cullingMask;
            Object.Destroy(MemCamera.gameObject);
            MemCamera = null;
            MemMainCamera = null;
            MemSecMove = Vector3.zero;
            MemCameraDirection.Clear();
            MemCulling = 0;
            MemAniName = string.Empty;
        }

        /// <summary>
        /// Runs one frame of the current step. The end check comes after the dispatch, so
        /// completion is seen on the same frame the last step advances. Callers must stop calling
        /// once MemEndFlag is true. At the end the zoom component targets a point 10 units ahead of
        /// the main camera.
        /// </summary>
        public void DirectionStart()
        {
            DirectionCamera(MemCameraDirection[MemDirectCount]);
            if( MemMaxDirectCount == MemDirectCount)
            {
                if(MemCamCamera != null)
                {
                    MemCamCamera.gameObject.SetActive(true);
                }
                MemEndFlag = true;
                MemGuiCamera.cullingMask = MemCulling;
                CCameraZoom zoom = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>();
                if(zoom != null)
                {
                    zoom.MemWorldKind = eWorldKind.Battle;
                    zoom.MemTargetPos = MemMainCamera.transform.position + MemMainCamera.transform.forward * 10f;
                }
            }
        }

        private void DirectionLoad()
        {
            MemCameraDirection.Clear();

            // Plays the Appear clip: fade (1 s), zoom in (0.4 s), boss name (1 s), the clip itself
            // (its length comes from the clip, so Sec is 0), then zoom out (1 s).
            // MemMaxDirectCount becomes 5.
            MemAniName = "Appear";

            CameraDirection zoomIn = new CameraDirection();
            zoomIn.Sec = 1f;
            zoomIn.State = eCameraDirection.FADEINOUT;
            MemCameraDirection.Add(0, zoomIn);

            CameraDirection zoomOut = new CameraDirection();
            zoomOut.Sec = 0.4f;
            zoomOut.State = eCameraDirection.ZOOMEIN;
            MemCameraDirection.Add(1, zoomOut);

            CameraDirection zoomDelay = new CameraDirection();
            zoomDelay.Sec = 1f;
            zoomDelay.State = eCameraDirection.NORMAL;
            MemCameraDirection.Add(2, zoomDelay);

            CameraDirection aniDirect = new CameraDirection();
            aniDirect.Sec = 0f;
            aniDirect.State = eCameraDirection.PLAYANIMATION;
            MemCameraDirection.Add(3, aniDirect);

            CameraDirection zoomOut2 = new CameraDirection();
            zoomOut2.Sec = 1f;
            zoomOut2.State = eCameraDirection.ZOOMOUT;
            MemCameraDirection.Add(4, zoomOut2);

            MemMaxDirectCount = MemCameraDirection.Count;
        }

        public void DirectionCamera(CCameraDirection.CameraDirection dic_)
        {
            // Sends one frame to the handler for the step's state. BOSSDIE ignores Sec and times
            // itself from the Die clip.
            switch (dic_.State)
            {
                case eCameraDirection.FADEINOUT:

                    FadeInOut(dic_.Sec);

                    break;

                case eCameraDirection.ZOOMEIN:

                    CameraZoomIn(dic_.Sec);

                    break;

                case eCameraDirection.SHAKE:

                    CameraShake(dic_.Sec);

                    break;

                case eCameraDirection.ZOOMIN_SHAKE:
                    CameraZoomInShake(dic_.Sec);
                    break;
                case eCameraDirection.PLAYANIMATION:

                    BossANiMation(dic_.Sec);
                    break;

                case eCameraDirection.ZOOMOUT:

                    CameraZoomOut(dic_.Sec);

                    break;

                case eCameraDirection.BOSSDIE:

                    BossDie();

                    break;

                case eCameraDirection.NORMAL:
                    NormalDirect(dic_.Sec);
                    break;

                case eCameraDirection.BOSSZOOMOUT:

                    BossZoomOut(dic_.Sec);
                    break;

            }
        }

        /// <summary>
        /// Moves y and z by MemSecMove every directtime_ seconds, so the whole offset is covered
        /// over the step. For example, MemSecMove.z = -4.7 over 0.4 s moves -11.75 units per
        /// second. The step ends on the first frame past directtime_, which can add up to one frame
        /// of extra travel.
        /// </summary>
        private void CameraZoomIn(float directtime_)
        {
            MemDeltaTime += Time.deltaTime;

            MemCamera.transform.position = new Vector3(
                MemSecMove.x,
                MemCamera.transform.position.y + MemSecMove.y / directtime_ * Time.deltaTime,
                MemCamera.transform.position.z + MemSecMove.z / directtime_ * Time.deltaTime);

            if (MemDeltaTime > directtime_)
            {
                MemDeltaTime = 0f;
                MemDirectCount++;
            }
        }

        /// <summary>
        /// Moves the same way as CameraZoomIn, but holds yaw at 180 and sets a random pitch and
        /// roll each frame.
        /// </summary>
        private void CameraZoomInShake(float directtime_)
        {
            MemDeltaTime += Time.deltaTime;

            MemCamera.transform.position = new Vector3(
                MemSecMove.x,
                MemCamera.transform.position.y + MemSecMove.y / directtime_ * Time.deltaTime,
                MemCamera.transform.position.z + MemSecMove.z / directtime_ * Time.deltaTime);
            MemCamera.transform.eulerAngles = new Vector3(Random.Range(SHAKE_MIN_VALUE, SHAKE_MAX_VALUE), 180f, Random.Range(SHAKE_MIN_VALUE, SHAKE_MAX_VALUE));

            if (MemDeltaTime > directtime_)
            {
                MemDeltaTime = 0f;
                MemDirectCount++;
            }
        }

        /// <summary>
        /// Shakes rotation only, for directtime_ seconds; the position is not changed.
        /// </summary>
        private void CameraShake(float directtime_)
        {
            MemDeltaTime += Time.deltaTime;

            MemCamera.transform.eulerAngles = new Vector3(Random.Range(SHAKE_MIN_VALUE, SHAKE_MAX_VALUE), 180f, Random.Range(SHAKE_MIN_VALUE, SHAKE_MAX_VALUE));

            if (MemDeltaTime > directtime_)
            {
                MemDeltaTime = 0f;
                MemDirectCount++;
            }
        }

        /// <summary>
        /// The first frame sets the rotation that CameraZoomOut later turns toward and starts the
        /// fade out. After directtime_ it fades in and calls Delete on the fade manager.
        /// </summary>
        private void FadeInOut(float directtime_)
        {
            if (MemDeltaTime == 0f)
            {
                MemZoomOutEuler = new Vector3(12f, 154f, 0f);
                CFadeInOutManager.GetInstance.FadeOut();
            } 
            
            MemDeltaTime += Time.deltaTime;

            if (MemDeltaTime > directtime_)
            {
                CFadeInOutManager.GetInstance.FadeIn();
                CFadeInOutManager.GetInstance.Delete();
                MemDeltaTime = 0f;
                MemDirectCount++;
            }
        }

        public void SetAllData(GameObject target_, Camera cam_)
        {
            // Does nothing when either argument is null. The helper camera is created only once;
            // while it exists, later calls only change the target and do not recompute the
            // offsets.
            if (target_ != null && cam_ != null)
            {
                MemTarget = target_;
                MemBossObj = MemTarget;

                if (null == MemCamera)
                {
                    GameObject go = new GameObject();
                    go.name = "CameraDirection";
                    go.AddComponent<Camera>();
                    go.transform.position = cam_.transform.position;
                    go.transform.eulerAngles = cam_.transform.eulerAngles;
                    go.camera.cullingMask = cam_.cullingMask;
                    go.camera.fieldOfView = cam_.fieldOfView;
                    go.camera.farClipPlane = cam_.farClipPlane;

                    MemCamera = go.camera;

                    MemMainCamera = cam_;
                    // With the main camera's mask at 0, the helper renders in its place until
                    // Release or AllRelease copies the helper's mask back.
                    MemMainCamera.cullingMask = 0;

                    BossCameraDistanceCalculate(MemTarget.transform.position);
                }
            }
        }
      

        /// <summary>
        /// Needs MemCamera. Example: with the target at (0,0,0) and the helper at (0,3,10), the
        /// appear point (0,1.7,5.3) gives MemSecMove (0,-1.3,-4.7). The death point (-2.2,2,7)
        /// gives MemDieSecMove (-2.2,-1,-3). MemDistance ends up holding the death point.
        /// </summary>
        private void BossCameraDistanceCalculate(Vector3 target_)
        {
            MemDistance.x = target_.x;
            MemDistance.y = target_.y + 1.7f;
            MemDistance.z = target_.z + 5.3f;

            MemSecMove.x = MemDistance.x - MemCamera.transform.position.x;
            MemSecMove.y = MemDistance.y - MemCamera.transform.position.y;
            MemSecMove.z = MemDistance.z - MemCamera.transform.position.z;



            MemDistance.x = target_.x - 2.2f ;
            MemDistance.y = target_.y + 2f;
            MemDistance.z = target_.z + 7f;

            MemDieSecMove.x = MemDistance.x - MemCamera.transform.position.x;
            MemDieSecMove.y = MemDistance.y - MemCamera.transform.position.y;
            MemDieSecMove.z = MemDistance.z - MemCamera.transform.position.z;


        }

        /// <summary>
        /// Null is ignored. The target is replaced without recomputing the offsets.
        /// </summary>
        public void SetTarget(GameObject obj_)
        {
            if (null != obj_)
            {
                MemTarget = obj_;
            }
        }

        /// <summary>
        /// Null is ignored. Once MemCamera is replaced, Release and AllRelease will destroy this
        /// camera's object.
        /// </summary>
        public void SetCamera(Camera cam_)
        {
            if (null != cam_)
            {
                MemCamera = cam_;
            }
        }

        /// <summary>
        /// The step's length comes from the MemAniName clip, not from directtime_. When it ends,
        /// the Wait clip plays if the target has one, and the helper faces yaw 180.
        /// </summary>
        private void BossANiMation(float directtime_)
        {
            if (MemDeltaTime == 0f)
            {
                MemTarget.GetComponent<Animation>().Play(MemAniName);
            }

            MemDeltaTime += Time.deltaTime;

            if (MemDeltaTime > MemTarget.GetComponent<Animation>()[MemAniName].length)
            {
                if (MemTarget.GetComponent<Animation>()["Wait"] != null)
                {
                    MemTarget.GetComponent<Animation>().Play("Wait");
                }

                MemCamera.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                MemDeltaTime = 0f;
                MemDirectCount++;
            }

        }

        /// <summary>
        /// Records the full position and rotation differences from the helper to the zoom-out pose.
        /// Euler angles are read in 0..360, so a yaw of 180 heading toward 154 gives -26.
        /// </summary>
        private void ZoomOutCalculate(Vector3 pos_)
        {
            MemFirstDistance.x = pos_.x - MemCamera.transform.position.x;
            MemFirstDistance.y = pos_.y - MemCamera.transform.position.y;
            MemFirstDistance.z = pos_.z - MemCamera.transform.position.z;

            MemFirstEuler.x = MemZoomOutEuler.x - MemCamera.transform.eulerAngles.x;
            MemFirstEuler.y = MemZoomOutEuler.y - MemCamera.transform.eulerAngles.y;
            MemFirstEuler.z = MemZoomOutEuler.z - MemCamera.transform.eulerAngles.z;
        }

       

        /// <summary>
        /// Shows the boss name from the first frame until directtime_ passes. The UI found under
        /// BattleCenterWin must be a CUIBattle, because the hide call at the end uses it.
        /// </summary>
        public void NormalDirect(float directtime_)
        {
            if (MemDeltaTime == 0f)
            {
                MemBattleUI = CNGUIMngr.GetInstance.MemGUIList["BattleCenterWin"] as CUIBattle;

                if (MemBattleUI != null)
                {
                    MemBattleUI.SetBossName(true, MemBossName);
                }
            }

            MemDeltaTime += Time.deltaTime;
            if (MemDeltaTime > directtime_)
            {
                MemBattleUI.SetBossName(false, string.Empty);
                MemDeltaTime = 0f;
                MemDirectCount++;
            }
        }


        /// <summary>
        /// Must run before DieDirectionStart. A camera named CamNickName must exist, because it is
        /// hidden here. Zeroing MemDeltaTime makes BossDie run its setup branch on the first call.
        /// </summary>
        public void DieInit()
        {
          
            DirectDieLoad();

            MemDirectionEnd = false;

            Camera[] _cameras = Camera.allCameras;
            foreach (Camera _camera in _cameras)
            {
                if (_camera.name == "GUI Camera_UI")
                {
                    MemGuiCamera = _camera;
                }
                if (_camera.name == "CamNickName")
                {
                    MemCamCamera = _camera.camera;
                }
            }  

            MemZoomOutPos = CGameCameraManager.GetInstance.MemCurrentCamera.transform.position;
            MemZoomOutPos.x = -5.1f;
            MemZoomOutPos.y = MemZoomOutPos.y + 1.1f;

            MemDieFlag = true;
            MemCamCamera.gameObject.SetActive(false);
            MemDeltaTime = 0;
        }

        /// <summary>
        /// The first frame computes the remaining offset. Each frame then adds offset / directtime_
        /// × deltaTime to both position and rotation.
        /// </summary>
        private void CameraZoomOut(float directtime_)
        {
            if (MemDeltaTime == 0f)
            {
                ZoomOutCalculate(MemZoomOutPos);
            }

            MemCamera.transform.position = new Vector3(
                MemCamera.transform.position.x + MemFirstDistance.x / directtime_ * Time.deltaTime,
                MemCamera.transform.position.y + MemFirstDistance.y / directtime_ * Time.deltaTime,
                MemCamera.transform.position.z + MemFirstDistance.z / directtime_ * Time.deltaTime);


            MemCamera.transform.eulerAngles = new Vector3(
                MemCamera.transform.eulerAngles.x + MemFirstEuler.x / directtime_ * Time.deltaTime,
                MemCamera.transform.eulerAngles.y + MemFirstEuler.y / directtime_ * Time.deltaTime,
                MemCamera.transform.eulerAngles.z + MemFirstEuler.z / directtime_ * Time.deltaTime);

            MemDeltaTime += Time.deltaTime;
            if (MemDeltaTime >= directtime_)
            {
                // The main camera takes the helper's pose, so the view continues from there after
                // the helper is destroyed.
                MemMainCamera.transform.position = MemCamera.transform.position;
                MemMainCamera.transform.eulerAngles = MemCamera.transform.eulerAngles;

                MemDeltaTime = 0f;
                MemDirectCount++;
            }
        }

        /// <summary>
        /// Returns the helper toward MemBossFPos over directtime_ (3 s) with a fixed rotation. It
        /// then hands the pose to the main camera and tears everything down.
        /// </summary>
        private void BossZoomOut(float directtime_)
        {
            if (MemDeltaTime == 0f)
            {
                BossZoomOutCalculate(MemBossFPos);
            }

            MemCamera.transform.position = new Vector3(
                MemCamera.transform.position.x + MemBossFirstDistance.x / directtime_ * Time.deltaTime,
                MemCamera.transform.position.y + MemBossFirstDistance.y / directtime_ * Time.deltaTime,
                MemCamera.transform.position.z + MemBossFirstDistance.z / directtime_ * Time.deltaTime);


            MemCamera.transform.eulerAngles = new Vector3(12.20001f, 154.8f, 0f);

            MemDeltaTime += Time.deltaTime;
            if (MemDeltaTime > directtime_)
            {
                MemMainCamera.transform.position = MemCamera.transform.position;
                MemMainCamera.transform.eulerAngles = MemCamera.transform.eulerAngles;

                MemDeltaTime = 0f;
                MemDirectCount++;

                // Zeroes the step and the step count, which DieDirectionStart then reads as the end.
                AllRelease();
            }
        }

        private void BossZoomOutCalculate(Vector3 pos_)
        {
            MemBossFirstDistance.x = pos_.x - MemCamera.transform.position.x;
            MemBossFirstDistance.y = pos_.y - MemCamera.transform.position.y;
            MemBossFirstDistance.z = pos_.z - MemCamera.transform.position.z;

            MemBossFirstEule.x = MemBossFEuler.x - MemCamera.transform.eulerAngles.x;
            MemBossFirstEule.y = MemBossFEuler.y - MemCamera.transform.eulerAngles.y;
            MemBossFirstEule.z = MemBossFEuler.z - MemCamera.transform.eulerAngles.z;
        }

        /// <summary>
        /// MemBossObj must already be set, because its Die clip is read before SetAllData runs. The
        /// first call creates the helper, saves its pose for BossZoomOut and slows time to 0.1.
        /// MemDeltaTime adds up scaled deltaTime, so the 0.3 zoom-in lasts about 3 real seconds and
        /// the 1.5 threshold for normal speed about 15. The step then waits for the Die clip length
        /// plus 2.
        /// </summary>
        public void BossDie()
        {
            if (MemDeltaTime == 0f)
            {
                MemDieAniTime = MemBossObj.GetComponent<Animation>()["Die"].length;
                SetAllData(MemBossObj,CGameCameraManager.GetInstance.MemCurrentCamera);

                MemBossFPos = MemCamera.transform.position;
                MemBossFEuler = MemCamera.transform.eulerAngles;

                MemBossFirstEuler.Set(10.54631f, 165.1621f, 0f);

                MemZoominEuler.x = MemBossFirstEuler.x - MemCamera.transform.eulerAngles.x;
                MemZoominEuler.y = MemBossFirstEuler.y - MemCamera.transform.eulerAngles.y;
                MemZoominEuler.z = MemBossFirstEuler.z - MemCamera.transform.eulerAngles.z;

                Time.timeScale = 0.1f;

                CCameraZoom zoom = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>();
                if (zoom != null)
                {
                    zoom.MemWorldKind = eWorldKind.BossDirection;
                }
            }

            MemDeltaTime += Time.deltaTime;
            if (MemDeltaTime > BOSS_ZOOMINSPEED)
            {
                if (MemDeltaTime > 1.5f)
                {
                    Time.timeScale = 1f;
                }

                if(MemDeltaTime > MemDieAniTime + 2f)
                {
                    MemDeltaTime = 0f;
                    MemDirectCount++;
                }
            }
            else
            {
                // Zooms in along MemDieSecMove at MemDieSecMove / 0.3 per second. Pitch is held,
                // while yaw and roll turn by MemZoominEuler over the same 0.3.
                MemCamera.transform.position = new Vector3(
                MemCamera.transform.position.x + MemDieSecMove.x / BOSS_ZOOMINSPEED * Time.deltaTime,
                MemCamera.transform.position.y + MemDieSecMove.y / BOSS_ZOOMINSPEED * Time.deltaTime,
                MemCamera.transform.position.z + MemDieSecMove.z / BOSS_ZOOMINSPEED * Time.deltaTime);
                MemCamera.transform.eulerAngles = new Vector3(
                    10.54631f, 
                    MemCamera.transform.eulerAngles.y + MemZoominEuler.y / BOSS_ZOOMINSPEED * Time.deltaTime,
                    MemCamera.transform.eulerAngles.z + MemZoominEuler.z / BOSS_ZOOMINSPEED * Time.deltaTime);
            }
        }

        /// <summary>
        /// Works frame by frame like DirectionStart, but for the death steps; MemDirectionEnd is
        /// set once the sequence is over.
        /// </summary>
        public void DieDirectionStart()
        {
            DirectionCamera(MemCameraDirection[MemDirectCount]);

            if (MemMaxDirectCount == MemDirectCount)
            {
                if (MemCamCamera != null)
                {
                    MemCamCamera.gameObject.SetActive(true);
                }

                MemEndFlag = true;
                MemDieFlag = false;
                MemDirectionEnd = true;
            }
        }

        public void DirectDieLoad()
        {
            // The death sequence has two steps: BOSSDIE, then a 3 s return. MemMaxDirectCount
            // becomes 2.
            MemCameraDirection.Clear();

            CameraDirection boss = new CameraDirection();
            boss.Sec = 0f;
            boss.State = eCameraDirection.BOSSDIE;
            MemCameraDirection.Add(0, boss);

            CameraDirection zoomOut2 = new CameraDirection();
            zoomOut2.Sec = 3f;
            zoomOut2.State = eCameraDirection.BOSSZOOMOUT;
            MemCameraDirection.Add(1, zoomOut2);

            MemMaxDirectCount = MemCameraDirection.Count;            
        }

        /// <summary>
        /// Full reset after the death sequence. It restores the main camera's mask, destroys the
        /// helper, re-enables the nickname camera and zeroes every sequence field. MemCamera,
        /// MemMainCamera and MemCamCamera must not be null here.
        /// </summary>
        public void AllRelease()
        {      
            MemMainCamera.cullingMask = MemCamera.cullingMask;
            Object.Destroy(MemCamera.gameObject);

        
            MemCameraDirection.Clear();
            MemTarget = null;
            MemBossObj = null;
            MemBoss = null;
            MemCamera = null;
            MemMainCamera = null;
            MemGuiCamera = null;
            MemMaxDirectCount = 0;
            MemDirectCount = 0;
            MemDeltaTime = 0f;
            MemEndFlag = false;
            MemCulling = 0;
            MemAniName = string.Empty;
            MemCamCamera.gameObject.SetActive(true);
            MemCamCamera = null;
            MemDieFlag = false;
            MemDistance = Vector3.zero;
            MemSecMove = Vector3.zero;
            MemDieSecMove = Vector3.zero;
            MemFirstDistance = Vector3.zero;
            MemFirstEuler = Vector3.zero;
            MemZoomOutEuler = Vector3.zero;
            MemZoomOutPos = Vector3.zero;
            MemBossFirstEuler = Vector3.zero;
            MemZoominEuler = Vector3.zero;
            MemBossFirstDistance = Vector3.zero;
            MemBossFirstEule = Vector3.zero;
            MemBossFPos = Vector3.zero;
            MemBossFEuler = Vector3.zero;
            MemDieAniTime = 0f;

            BossDieSpeed = 0f;
            BossDieAfterTime = 0f;
        }

        /// <summary>
        /// One step of a sequence. State picks its handler in DirectionCamera, and Sec is its
        /// duration in seconds of added-up scaled deltaTime.
        /// </summary>
        public class CameraDirection
        {
            public float Sec;
            public eCameraDirection State;
        }

    }

}
