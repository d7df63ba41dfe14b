/*
 * Drives the main camera in battle through one lazily created instance: it follows a skill target,
 * tweens position and field of view, and jitters the camera for screen shake. OnSkillCameraOne
 * starts a sequence, HitSkillCamera may redirect it and OffSkillCameraOne ends it; these only set
 * state, and Update must run every frame to apply it. Each tween lasts 0.1 seconds of
 * Time.deltaTime and is selected by a small state number. Shake entries are kept per character id
 * around one saved base position, which following and moving refresh so the jitter stays centered
 * on the camera's current spot.
 */
using UnityEngine;
using System.Collections;

internal class CGameCameraManager
{
    /// <summary>
    /// One running shake per character; the timer counts up from zero to the total time.
    /// </summary>
    private class CBattleShakeData
    {
        public ulong MemCharID;
        public float MemTime;
        public float MemTotalTime;
        public short MemShakeScale;
        public CBattleShakeData(ulong charid, float totaltime_, short shakescale_)
        {
            MemTime = 0.0f;
            MemCharID = charid;
            // The given time is scaled by 0.01, so 50 becomes 0.5 seconds.
            MemTotalTime = totaltime_ * 0.01f;
            MemShakeScale = shakescale_;
        }
        /// <summary>
        /// Restarts the timer and replaces time and scale when the same character shakes again.
        /// </summary>
        public void Update(float totaltime_, short shakescale_)
        {
            MemTime = 0.0f;
            MemTotalTime = totaltime_ * 0.01f;
            MemShakeScale = shakescale_;
        }
        /// <summary>
        /// Adds this frame's delta and returns true once the total time is reached, telling the
        /// caller to drop the entry.
        /// </summary>
        public bool UpdateTime()
        {
            MemTime += Time.deltaTime;

            if (MemTotalTime <= MemTime)
            {
                return true;
            }

            return false;
        }
    };
    public Camera CurrentCamera;
    private static CGameCameraManager Instance = null;
    private ArrayList MemShakeScaleList = new ArrayList();

    /// <summary>
    /// Base position that shake offsets are added to and that is restored when the last shake ends.
    /// </summary>
    private Vector3 MemBeforeShakeAngle = Vector3.zero;
    private Vector3 MemCurrentShakeAngle = Vector3.zero;
    public Vector3 MemStartPos = new Vector3(3.6f, 180.0f, 0);
    public Vector3 MemDestPos = Vector3.zero;
    public Vector3 MemStartLocalPos = Vector3.zero;
    public Vector3 MemLocalPos = Vector3.zero;
    /// <summary>
    /// Skill offset taken from CCameraZoom; move state 0 shifts the follow offset by this amount
    /// over 0.1 seconds.
    /// </summary>
    public Vector3 MemMoveGap = Vector3.zero;

    public Vector3 MemHitStartPos = Vector3.zero;
    public Vector3 MemHitDestPos = Vector3.zero;

    private eSKILL_ANI_TYPE MemSkillAniType;

    private float MemMoveTime;
    private float MemFovTime;
    private bool MemIsMoveing;
    private bool MemIsHit;
    /// <summary>
    /// 0 idle, 1 zoom to MemDestFOV, 2 hold, 3 zoom back to MemStartFOV.
    /// </summary>
    private byte MemFovState = 0;
    /// <summary>
    /// 0 tweens the follow offset, 1 returns to MemStartPos, 2 flies to the hit point.
    /// </summary>
    private byte MemMoveState = 0;

    private float MemStartFOV;
    public ulong MemTargetID = 0;
    public Transform MemTargetObj = null;
    private float MemDestFOV;
    /// <summary>
    /// SHORT ignores hits, LONG_ONE flies to the hit point, LONG_ALL ends the sequence on a hit and
    /// skips the field-of-view zoom.
    /// </summary>
    public enum eSKILL_ANI_TYPE
    {
        NONE = 0,
        SHORT,
        LONG_ONE,
        LONG_ALL,
        END
    }

    public CGameCameraManager()
    {

    }

    /// <summary>
    /// Looks up the object named Main Camera on first use and caches its camera; if Find returns
    /// null the property access throws.
    /// </summary>
    public Camera MemCurrentCamera
    {
        get
        {
            if (CurrentCamera == null)
            {
                CurrentCamera = GameObject.Find("Main Camera").camera;
            }

            return CurrentCamera;
        }
    }

    public static CGameCameraManager GetInstance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new CGameCameraManager();
            }

            return Instance;
        }
    }
    public void initialize()
    {
        if (CurrentCamera == null)
        {
            CurrentCamera = GameObject.Find("Main Camera").camera;
        }
    }
    /// <summary>
    /// Resets all sequence, shake and tween fields to their starting values but leaves the camera's
    /// transform, rect and field of view as they are.
    /// </summary>
    public void Clear()
    {
        this.MemShakeScaleList.Clear();

        MemBeforeShakeAngle = Vector3.zero;
        MemCurrentShakeAngle = Vector3.zero;

        MemSkillAniType = eSKILL_ANI_TYPE.NONE;

        MemMoveTime = 0.0f;
        MemFovTime = 0.0f;
        MemIsMoveing = false;
        MemIsHit = false;

        MemFovState = 0;
        MemMoveState = 0;

        MemStartPos = new Vector3(3.6f, 180.0f, 0);

        MemStartFOV = 0.0f;
        MemTargetID = 0;
        MemTargetObj = null;
        MemDestPos = Vector3.zero;
        MemStartLocalPos = Vector3.zero;
        MemLocalPos = Vector3.zero;
        MemMoveGap = Vector3.zero;

        MemHitStartPos = Vector3.zero;
        MemHitDestPos = Vector3.zero;

        MemDestFOV = 0.0f;
    }
    /// <summary>
    /// A repeat shake from the same character restarts that entry instead of adding another. The
    /// base is saved only when the list was empty, so overlapping shakes all return the camera to
    /// where it was before the first one began.
    /// </summary>
    public void StartCameraShake(ulong charid_, short shakescale_, float totaltime_)
    {
        for (int i = 0; i < MemShakeScaleList.Count; ++i)
        {
            CBattleShakeData tmp = MemShakeScaleList[i] as CBattleShakeData;
            if (tmp == null)
            {
                continue;
            }

            if (charid_ == tmp.MemCharID)
            {
                tmp.Update(totaltime_, shakescale_);
                return;
            }

        }
        if (MemShakeScaleList.Count == 0)
        {
            MemBeforeShakeAngle = (MemCurrentCamera as Camera).transform.localPosition;
        }

        MemShakeScaleList.Add(new CBattleShakeData(charid_, totaltime_, shakescale_));
    }
    public void ResetCameraRect()
    {
        MemCurrentCamera.rect = new Rect(0, 0, 1, 1);
    }
    public void SetCameraRect()
    {
        // 카메라는 비율로 잡고 상대 카메라는 Rect를 주어서
        // 그리지 않는 부분은 블랙으로 처리한다.
        float height = 1280f / (float)Screen.width;
        // Once the size checks below pass both ratios are at least 1, so max equals 1 only on an
        // exact 1280 by 720 screen, which leaves the rect unchanged.
        float width = 720f / (float)Screen.height;

        float max = height > width ? height : width;

        if (UnityEngine.Screen.width > 1280)
        {
            MemCurrentCamera.rect = new Rect(0, 0, 1, 1);
            return;
        }
        if (UnityEngine.Screen.height > 720)
        {
            MemCurrentCamera.rect = new Rect(0, 0, 1, 1);
            return;
        }

        GameObject uiObject = UnityEngine.GameObject.Find("UI Root");
        if (null == uiObject || null == MemCurrentCamera)
        {
            return;
        }

        if (1.0f != max)
        {
            float activeHeight = uiObject.GetComponent<UIRoot>().activeHeight;

            if (0 < activeHeight)
            {
                // Example: activeHeight 720 gives about 0.00278, so the rect starts at y 0.0139
                // with height 0.972, leaving equal strips at top and bottom.
                float pixelpernoswith = 2f / activeHeight;

                MemCurrentCamera.rect = new Rect(0.0f, pixelpernoswith * 10.0f * 0.5f, 1.0f, 1.0f - pixelpernoswith * 10.0f);
            }
        }

    }

    public void Update()
    {
        
        // A zero or negative time scale freezes tweens, following and shake alike.
        if (Time.timeScale <= 0.0f)
        {
            return;
        }

        // Tweens run first, then following, then shake, so the random offset lands on top of the
        // position set this frame.
        UpdateMoveCamera();
        UpdateFovCamera();

        // While MemIsHit is set the camera stays at the hit point instead of following.
        if (null != MemTargetObj && !MemIsHit)
        {
            SetCamerraPosition(MemTargetObj.position - MemLocalPos);
            if (0 < MemShakeScaleList.Count)
            {

                // Refreshing the base keeps the shake centered on the follow position rather than
                // pulling the camera back to the old base.
                MemBeforeShakeAngle = (MemCurrentCamera).transform.position;
            }
        }
        UpdateShake();
    }

    public void UpdateShake()
    {
        if (MemShakeScaleList.Count == 0)
        {
            return;
        }

        // Scale starts at 1 and takes the largest scale among entries still running this frame;
        // entries expiring now do not count.
        int Scale = 1;
        float maxShakeScale = 0.1f;
        for (int i = 0; i < MemShakeScaleList.Count; ++i)
        {
            CBattleShakeData tmp = MemShakeScaleList[i] as CBattleShakeData;
            if (tmp == null)
            {
                continue;
            }

            if (tmp.UpdateTime())
            {
                // Decrementing i keeps the loop on the entry that slid into the removed slot.
                MemShakeScaleList.RemoveAt(i--);

                if (MemShakeScaleList.Count == 0)
                {
                    MemCurrentCamera.transform.localPosition = MemBeforeShakeAngle;

                    MemBeforeShakeAngle = Vector3.zero;
                    return;
                }
            }
            else
            {
                Scale = Scale < tmp.MemShakeScale ? tmp.MemShakeScale : Scale;
            }
        }

        // Example: remaining scales 1 and 3 give Scale 3 and a range of plus or minus 0.5; any
        // value other than 2 or 3 uses 0.15, so the 0.1 start value is always replaced.
        switch (Scale)
        {
            case 2:
                maxShakeScale = 0.3f;
                break;
            case 3:
                maxShakeScale = 0.5f;
                break;
            default:
                maxShakeScale = 0.15f;
                break;
        }

        // Only x and z are jittered; y stays at the base.
        MemCurrentCamera.transform.localPosition = new Vector3(MemBeforeShakeAngle.x + Random.Range(-maxShakeScale, maxShakeScale),
            MemBeforeShakeAngle.y,
            MemBeforeShakeAngle.z + Random.Range(-maxShakeScale, maxShakeScale));
    }

    /// <summary>
    /// Ignored while a tween runs, while a target is already set, or when the camera lacks
    /// CCameraZoom. number_ indexes both MemSkillPositionList and MemSkillFOVList, so it must be
    /// valid in each.
    /// </summary>
    public void OnSkillCameraOne(ulong targetID_, Transform target_, ushort number_, eSKILL_ANI_TYPE type_)
    {
        if (MemIsMoveing)
        {
            return;
        }

        if (null != MemTargetObj)
        {
            return;
        }

        CCameraZoom cameraComp = MemCurrentCamera.GetComponent<CCameraZoom>();
        if (null == cameraComp)
        {
            return;
        }

        MemTargetID = targetID_;
        MemIsMoveing = true;
        MemStartPos = cameraComp.MemBattleCamPos;
        MemBeforeShakeAngle = cameraComp.MemBattleCamPos;
        MemStartFOV = cameraComp.GetBattleFieldOfView();
        MemTargetObj = target_;
        MemDestPos = MemStartPos + cameraComp.MemSkillPositionList[number_];

        MemDestFOV = MemStartFOV + cameraComp.MemSkillFOVList[number_];

        // Offset from camera to target; Update places the camera at the target position minus
        // MemLocalPos, so following keeps this offset.
        MemStartLocalPos = MemTargetObj.position - MemCurrentCamera.transform.position;

        MemMoveGap = cameraComp.MemSkillPositionList[number_];

        MemLocalPos = MemStartLocalPos;

        MemMoveTime = 0.0f;
        MemMoveState = 0;

        MemSkillAniType = type_;

        // Other types start a 0.1 s zoom, a 0.5 s hold and a 0.1 s zoom back.
        if (MemSkillAniType != eSKILL_ANI_TYPE.LONG_ALL)
        {
            MemFovTime = 0.0f;
            MemFovState = 1;
        }
    }
    /// <summary>
    /// Only the id that started the sequence can end it; clearing the target stops following and
    /// state 1 tweens from MemDestPos back to MemStartPos.
    /// </summary>
    public void OffSkillCameraOne(ulong targetID_)
    {
        if (null == MemTargetObj)
        {
            return;
        }

        if (MemTargetID != targetID_)
        {
            return;
        }

        MemIsMoveing = true;
        MemTargetObj = null;
        MemTargetID = 0;

        MemMoveState = 1;
        MemMoveTime = 0.0f;
    }
    /// <summary>
    /// Acts at most once per sequence and only for the current target id.
    /// </summary>
    public void HitSkillCamera(ulong targetID_, Transform hitObj_)
    {
        if (MemIsHit)
        {
            return;
        }

        if (null == MemTargetObj)
        {
            return;
        }

        if (MemTargetID != targetID_)
        {
            return;
        }

        switch (MemSkillAniType)
        {
            case eSKILL_ANI_TYPE.SHORT:
                {
                    return;
                }

            case eSKILL_ANI_TYPE.LONG_ONE:
                {
                    CCameraZoom cameraComp = MemCurrentCamera.GetComponent<CCameraZoom>();
                    if (null == cameraComp)
                    {
                        return;
                    }

                    MemIsHit = true;
                    MemHitStartPos = MemCurrentCamera.transform.position;
                    MemHitDestPos = hitObj_.position + cameraComp.MemHitTargetPosition;

                    MemMoveState = 2;
                }
                break;
            case eSKILL_ANI_TYPE.LONG_ALL:
                {
                    // LONG_ALL ends the sequence the same way OffSkillCameraOne does.
                    MemMoveState = 1;
                    MemTargetObj = null;
                    MemTargetID = 0;
                }
                break;
        }

        MemIsMoveing = true;
        MemMoveTime = 0.0f;
    }
    public void UpdateMoveCamera()
    {
        if (false == MemIsMoveing)
        {
            return;
        }

        switch (MemMoveState)
        {
            // Example: with MemMoveGap (0,0,2), after 0.05 s MemLocalPos is MemStartLocalPos minus
            // (0,0,1), so the followed camera sits one unit further along z; the final assignment
            // clamps any overshoot of the last frame.
            case 0:
                {
                    MemMoveTime += Time.deltaTime;
                    MemLocalPos = MemStartLocalPos - MemMoveGap * MemMoveTime / 0.1f;

                    if (0.1f <= MemMoveTime)
                    {
                        MemLocalPos = MemStartLocalPos - MemMoveGap;
                        MemIsMoveing = false;
                        MemMoveTime = 0.0f;
                    }
                }
                break;
            case 1:
                {
                    MemMoveTime += Time.deltaTime;

                    // At time zero the camera jumps to MemDestPos, then moves linearly toward
                    // MemStartPos until the snap below.
                    SetCamerraPosition(MemDestPos + (MemStartPos - MemDestPos) * MemMoveTime / 0.1f);

                    if (0 < MemShakeScaleList.Count)
                    {
                        MemBeforeShakeAngle = (MemCurrentCamera).transform.position;
                    }

                    if (0.1f <= MemMoveTime)
                    {
                        MemIsMoveing = false;
                        // Clearing MemIsHit lets the next sequence follow its target again.
                        MemIsHit = false;
                        MemMoveTime = 0.0f;
                        MemMoveState = 0;

                        SetCamerraPosition(MemStartPos);


                        if (0 < MemShakeScaleList.Count)
                        {
                            MemBeforeShakeAngle = (MemCurrentCamera).transform.position;
                        }
                    }
                }
                break;
            case 2:
                {
                    MemMoveTime += Time.deltaTime;

                    SetCamerraPosition(MemHitStartPos + (MemHitDestPos - MemHitStartPos) * MemMoveTime / 0.1f);

                    if (0 < MemShakeScaleList.Count)
                    {
                        MemBeforeShakeAngle = (MemCurrentCamera).transform.position;
                    }

                    if (0.1f <= MemMoveTime)
                    {
                        MemIsMoveing = false;

                        MemMoveTime = 0.0f;

                        MemMoveState = 0;

                        SetCamerraPosition(MemHitDestPos);
                        // Storing the hit point as MemDestPos makes a later return tween start
                        // from here.
                        MemDestPos = MemHitDestPos;


                        if (0 < MemShakeScaleList.Count)
                        {
                            MemBeforeShakeAngle = (MemCurrentCamera).transform.position;
                        }
                    }
                }
                break;
        }
    }
    public void SetCamerraPosition(Vector3 pos_)
    {
        MemCurrentCamera.transform.position = pos_;
    }
    /// <summary>
    /// Example: start 40 and a list value of -10 give a destination of 30; after 0.05 s in state 1
    /// the field of view is 35. A full cycle takes about 0.7 seconds.
    /// </summary>
    public void UpdateFovCamera()
    {
        if (MemFovState == 0)
        {
            return;
        }

        switch (MemFovState)
        {
            case 1:
                {
                    MemFovTime += Time.deltaTime;

                    MemCurrentCamera.fieldOfView = MemStartFOV + (MemDestFOV - MemStartFOV) * MemFovTime / 0.1f;

                    if (0.1f <= MemFovTime)
                    {
                        MemFovTime = 0.0f;
                        MemCurrentCamera.fieldOfView = MemDestFOV;
                        MemFovState = 2;
                    }
                }
                break;
            case 2:
                {
                    MemFovTime += Time.deltaTime;

                    if (0.5f <= MemFovTime)
                    {
                        MemFovTime = 0.0f;
                        MemFovState = 3;
                    }
                }
                break;
            case 3:
                {
                    MemFovTime += Time.deltaTime;

                    MemCurrentCamera.fieldOfView = MemDestFOV + (MemStartFOV - MemDestFOV) * MemFovTime / 0.1f;

                    if (0.1f <= MemFovTime)
                    {
                        MemFovTime = 0.0f;
                        MemCurrentCamera.fieldOfView = MemStartFOV;
                        MemFovState = 0;
                    }
                }
                break;
        }
    }


};
