using System.Collections.Generic;
using UnityEngine;
using ObleBex;

/// <summary>
/// The dungeon camera. Out of battle it follows MemTarget (the hero) at the offset and angle
/// InitDungeon gives; InitBattle works out the battle view, and the StartBattleCamera/
/// UpdateBattleCamera steps (queued in the battle's action list) move the camera into it and back
/// out. While a boss direction runs (MemWorldKind BossDirection) the direction owns the camera.
/// </summary>
public class CCameraZoom : MonoBehaviour
{
    private enum eZoomState
    {
        FOLLOW,
        TO_BATTLE,
        BATTLE,
        TO_FOLLOW,
    }

    /// <summary>
    /// Seconds the camera takes to move into the battle view and back.
    /// </summary>
    private const float MOVE_TIME = 0.8f;

    /// <summary>
    /// The battle view stands this far behind and above the follow view, in camera space.
    /// </summary>
    private static readonly Vector3 BATTLE_PULL = new Vector3(0f, 1.5f, -3.0f);

    public GameObject MemTarget = null;

    /// <summary>
    /// What the battle view looks at.
    /// </summary>
    public Vector3 MemTargetPos = Vector3.zero;

    public eWorldKind MemWorldKind = eWorldKind.Battle;

    public Vector3 MemBattleCamPos = Vector3.zero;

    /// <summary>
    /// Offset from a hit target where a long skill's camera ends.
    /// </summary>
    public Vector3 MemHitTargetPosition = new Vector3(0f, 2.0f, -4.0f);

    /// <summary>
    /// Camera move and field-of-view change of each party slot's skill view.
    /// </summary>
    public List<Vector3> MemSkillPositionList = new List<Vector3>()
    {
        new Vector3(0f, -0.5f, 1.5f),
        new Vector3(0.5f, -0.5f, 1.5f),
        new Vector3(-0.5f, -0.5f, 1.5f),
        new Vector3(0f, -0.3f, 1.0f),
    };
    public List<float> MemSkillFOVList = new List<float>() { -5f, -5f, -5f, -3f };

    private eZoomState MemState = eZoomState.FOLLOW;
    private Vector3 MemOffset = new Vector3(0f, 2.5f, 6.5f);
    private Vector3 MemAngle = new Vector3(0f, 180f, 0f);
    private float MemFieldOfView = 55f;
    private float MemBattleFieldOfView = 50f;

    private float MemMoveTime = 0f;
    private Vector3 MemFromPos;
    private Quaternion MemFromRot;
    private float MemFromFov;

    /// <summary>
    /// Follows target_ from target_ + offset_, turned by angle_ (Euler degrees), with field of view
    /// fov_.
    /// </summary>
    public void InitDungeon(GameObject target_, Vector3 offset_, Vector3 angle_, float fov_)
    {
        MemTarget = target_;
        MemOffset = offset_;
        MemAngle = angle_;
        MemFieldOfView = fov_;
        MemBattleFieldOfView = fov_ - 5f;
        MemState = eZoomState.FOLLOW;
        Follow();
    }

    public float GetBattleFieldOfView()
    {
        return MemBattleFieldOfView;
    }

    /// <summary>
    /// The battle view of the coming fight: pulled back from the follow view, looking ten units
    /// ahead of the hero.
    /// </summary>
    public void InitBattle()
    {
        Vector3 followPos = FollowPosition();
        Quaternion followRot = Quaternion.Euler(MemAngle);

        MemBattleCamPos = followPos + followRot * BATTLE_PULL;
        Vector3 center = (null != MemTarget) ? MemTarget.transform.position : followPos;
        MemTargetPos = center + followRot * Vector3.forward * 10f;
    }

    /// <summary>
    /// The tower of ghosts keeps the fixed view its frame sets; the camera stops following.
    /// </summary>
    public void InitBattleTowerOfGhosts()
    {
        MemBattleCamPos = transform.position;
        MemTargetPos = transform.position + transform.forward * 10f;
        MemState = eZoomState.BATTLE;
    }

    public bool StartBattleCameraOn()
    {
        StartMove(eZoomState.TO_BATTLE);
        return true;
    }

    /// <summary>
    /// Moves toward the battle view; true once there.
    /// </summary>
    public bool UpdateBattleCameraOn()
    {
        Quaternion rot = Quaternion.LookRotation(MemTargetPos - MemBattleCamPos);
        if (false == Move(MemBattleCamPos, rot, MemBattleFieldOfView))
        {
            return false;
        }
        MemState = eZoomState.BATTLE;
        return true;
    }

    public bool StartBattleCameraOff()
    {
        StartMove(eZoomState.TO_FOLLOW);
        return true;
    }

    /// <summary>
    /// Moves back to the follow view; true once there, and following again.
    /// </summary>
    public bool UpdateBattleCameraOff()
    {
        if (false == Move(FollowPosition(), Quaternion.Euler(MemAngle), MemFieldOfView))
        {
            return false;
        }
        MemState = eZoomState.FOLLOW;
        return true;
    }

    void LateUpdate()
    {
        if (eWorldKind.BossDirection == MemWorldKind)
        {
            return;
        }

        if (eZoomState.FOLLOW == MemState)
        {
            Follow();
        }
    }

    private void Follow()
    {
        if (null == MemTarget)
        {
            return;
        }

        transform.position = FollowPosition();
        transform.rotation = Quaternion.Euler(MemAngle);
        if (null != camera)
        {
            camera.fieldOfView = MemFieldOfView;
        }
    }

    private Vector3 FollowPosition()
    {
        return (null != MemTarget) ? MemTarget.transform.position + MemOffset : transform.position;
    }

    private void StartMove(eZoomState state_)
    {
        MemState = state_;
        MemMoveTime = 0f;
        MemFromPos = transform.position;
        MemFromRot = transform.rotation;
        MemFromFov = (null != camera) ? camera.fieldOfView : MemFieldOfView;
    }

    private bool Move(Vector3 pos_, Quaternion rot_, float fov_)
    {
        MemMoveTime += Time.deltaTime;
        float rate = Mathf.Clamp01(MemMoveTime / MOVE_TIME);

        transform.position = Vector3.Lerp(MemFromPos, pos_, rate);
        transform.rotation = Quaternion.Slerp(MemFromRot, rot_, rate);
        if (null != camera)
        {
            camera.fieldOfView = Mathf.Lerp(MemFromFov, fov_, rate);
        }
        return 1f <= rate;
    }
}
