/*
 * Runs a delayed map action for one trigger entry: once the wait time has passed, ObjectType 3
 * starts a sound and lowers the background sounds, and ObjectType 4 spawns a hidden NPC onto the
 * terrain. WaitUpdate does this one-time work and picks the next state. ActionUpdate raises the
 * lowered volumes back after the started clip ends, and EndUpdate stops that clip. MemAudio
 * carries the started AudioSource from WaitUpdate to the two later stages.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
public class CActionTrigger : IActionTrigger
{
    /// <summary>
    /// The AudioSource started in WaitUpdate for ObjectType 3; ActionUpdate clears it when the
    /// volume restore finishes, so null there means there is nothing left to wait for.
    /// </summary>
    AudioSource MemAudio;

    public CActionTrigger()
    {
    }

    public override void WaitUpdate()
    {
        base.WaitUpdate();

        // Fires only when MemNowTime is strictly greater than DelayTime; MemNowTime is reset to 0
        // at the end of this block whether or not a target was found.
        if (MemData.DelayTime < MemNowTime)
        {
            base.CreateSkip();

            switch (MemData.ObjectType)
            {
                case 3: //사운드
                    // Every sound entry is visited, not only the first match: the ObjectID match
                    // is played, and every UniqueID 0 entry is dropped to volume 0.1, including
                    // the played one when ObjectID is 0.
                    List<IMapObject> soundData = CMapDataManager.GetInstance.FindSound();

                    foreach (SoundData data in soundData)
                    {
                        if (data.UniqueID.Equals(MemData.ObjectID))
                        {
                            GameObject TempObject = data.MyObj as GameObject;
                            if (null != TempObject)
                            {
                                AudioSource AudioTemp = TempObject.GetComponent<AudioSource>();
                                if (null != AudioTemp)  //소리 재생
                                {
                                    AudioTemp.Play();

                                    MemAudio = AudioTemp;
                                    // MemAction changes only when a playable AudioSource was
                                    // found; with no match the state is left as it was.
                                    MemAction = TRIGGER_STATE.Action;
                                }
                            }
                        }

                        if (0 == data.UniqueID)
                        {
                            GameObject TempObject = data.MyObj as GameObject;
                            if (null != TempObject)
                            {
                                AudioSource AudioTemp = TempObject.GetComponent<AudioSource>();
                                if (null != AudioTemp)
                                {
                                    // These UniqueID 0 sounds sit under the triggered clip;
                                    // ActionUpdate raises them back in 0.01 steps, about 90 calls
                                    // from 0.1 to 1.
                                    AudioTemp.volume = 0.1f;
                                }
                            }
                        }
                    }
                    break;
                // NoCreateObjData : 비활성화 된 오브젝트 만들어한다.
                case 4:
                    List<IMapObject> noCreateObjData = CMapDataManager.GetInstance.MemObjDB["NoCreateObjData"];

                    foreach (NoCreateObjData data in noCreateObjData)
                    {
                        if (data.UniqueID.Equals(MemData.ObjectID))
                        {
                            switch (data.ObjType)
                            {
                                case 0: // Npc
                                    data.MyObj = CLoaderNpc.GetInstance.ProcGameObjNpc(new CLoderData(data.Name));
                                    break;
                                case 1: // Monster
                                    break;
                            }

                            if( null != data.MyObj )
                            {
                                AddShadow((GameObject)data.MyObj);

                                //위치
                                Transform TempTransform = ((GameObject)data.MyObj).transform;
                                RaycastHit hit;

                                // Casts straight down from height 500 for up to 1000 units against
                                // the TerrainB layer only, so ground between y 500 and y -500 is
                                // found; e.g. stored (10, 0, 20) over ground at y 3.2 becomes (10,
                                // 3.2, 20).
                                Ray raytest = new Ray(new Vector3(data.Position.x, 500, data.Position.z), new Vector3(0, -1, 0));

                                if (Physics.Raycast(raytest, out hit, 1000, 1 << LayerMask.NameToLayer("TerrainB")))
                                {
                                    // The snapped point is written back into data.Position, so the
                                    // entry keeps the ground height; on a miss the stored position
                                    // is used unchanged.
                                    data.Position = hit.point;
                                }

                                TempTransform.position = data.Position;
                                TempTransform.rotation = data.Rotate;
                                TempTransform.localScale = data.Scale;

                                // ActionTrigger : NpcAni3
                                // Npc 쓰러지는 에니매이션 재생
                                AnimationSupport temp = TempTransform.GetComponent<AnimationSupport>();
                                // AnimationSupport is looked up on the root first and then on
                                // direct children only, taking the first one found; deeper
                                // descendants are not searched.
                                if (null == temp)
                                {
                                    int childCount = TempTransform.childCount;
                                    for (int ii = 0; ii < childCount; ii++)
                                    {
                                        temp = TempTransform.GetChild(ii).GetComponent<AnimationSupport>();
                                        if (null != temp)
                                        {
                                            break;
                                        }
                                    }
                                }
                                
                                if (null != temp)
                                {
                                    temp.SetWaitTwoPlay();
                                }

                                // Spawning finishes the trigger directly, skipping the Action
                                // stage; if no object was built the state is left as it was.
                                MemAction = TRIGGER_STATE.End;
                            }

                            break;
                        }
                    }
                    break;
            }
            MemNowTime = 0f;
        }
    }

    /// <summary>
    /// Instantiates the Resources prefab Shadow/Blob under obj_ and returns it; WaitUpdate does not
    /// use the returned object.
    /// </summary>
    public GameObject AddShadow(GameObject obj_)
    {
        GameObject shadow = (GameObject)Object.Instantiate(Resources.Load("Shadow/Blob"));
        shadow.transform.parent = obj_.transform;
        shadow.transform.position = new Vector3(0f, 0.03f, 0f);
        shadow.transform.rotation = Quaternion.identity;

        return shadow;
    }

    /// <summary>
    /// Every UniqueID 0 object is raised one step per frame, and the trigger ends once all of them
    /// are back at full volume.
    /// </summary>
    public override void ActionUpdate()
    {
        base.ActionUpdate();

        switch (MemData.ObjectType)
        {
            case 3:
                if (null != MemAudio)
                {
                    // Volumes are raised only after the triggered clip has stopped; while it
                    // plays, the state stays Action.
                    if (!MemAudio.isPlaying)
                    {
                        List<IMapObject> soundData = CMapDataManager.GetInstance.FindSound();
                        bool allRaised = true;

                        foreach (SoundData data in soundData)
                        {
                            if (0 == data.UniqueID)
                            {
                                GameObject TempObject = data.MyObj as GameObject;
                                if (null != TempObject)
                                {
                                    AudioSource AudioTemp = TempObject.GetComponent<AudioSource>();
                                    if (null == AudioTemp)
                                    {
                                        continue;
                                    }
                                    if (1f > AudioTemp.volume)
                                    {
                                        AudioTemp.volume += 0.01f;
                                        allRaised = false;
                                    }
                                    else
                                    {
                                        // A volume at or above 1, including an overshoot from the
                                        // last 0.01 step, is set to exactly 1, and such entries no
                                        // longer clear allRaised.
                                        AudioTemp.volume = 1f;
                                    }
                                }
                            }
                        }

                        if (allRaised)
                        {
                            MemAudio = null;
                            MemAction = TRIGGER_STATE.End;
                        }
                    }
                }
                else
                {
                    // With no clip started in WaitUpdate there is nothing to restore, so the
                    // trigger ends at once.
                    MemAction = TRIGGER_STATE.End;
                }
                break;
            default:
                MemAction = TRIGGER_STATE.End;
                break;
        }
    }


    public override void EndUpdate()
    {
        base.EndUpdate();
        switch (MemData.ObjectType)
        {
            case 3:
                if (null != MemAudio)
                {
                    // When ActionUpdate has finished the restore, MemAudio is already null, so on
                    // that path nothing is stopped here.
                    MemAudio.Stop();
                }
                break;
            default:
                break;
        }
    }
}
}
