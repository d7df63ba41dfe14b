/*
 * Drives a GameObject's legacy Animation component by clip name. Start assigns blend layers once,
 * and Push then plays each known clip with its own wrap mode, stop mode and tracked
 * eAnimationState. Most paths go through CrossFadeClip, which records the state and the
 * AnimationState it started, so SetFreeze, ReSetFreeze and EndCurrentAni can later act on that
 * clip. The string overload of Push turns a name into a clip, with fallbacks for Cb, Run and Wait,
 * and then calls the clip overload. The NoCrossFade methods play at once and set MemState but
 * leave MemAnimationState untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CLSCompliant(false)]
public class AnimationSupport : MonoBehaviour
{
    private Queue<AnimationClip> MemAnimation;
    public float MemEndTime;
    public float MemStartTime;
    /// <summary>
    /// Last state requested through this class. It is NONE after Awake and after Stop, and Push
    /// leaves it unchanged for a clip name that matches no case.
    /// </summary>
    public eAnimationState MemState;
    private int MemNowWaitNum;
    /// <summary>
    /// The AnimationState that SetFreeze, ReSetFreeze and EndCurrentAni act on. Only CrossFadeClip
    /// and the Died and SetDiedPlay paths assign it, so it is null until the first such play and
    /// still points at the previous clip after a NoCrossFade call.
    /// </summary>
    public AnimationState MemAnimationState;
    /// <summary>
    /// Name of the last clip passed to Push(AnimationClip), assigned even when the name matched no
    /// case and nothing was played.
    /// </summary>
    public string MemAniName;
    public string MemConfig;

    private void Awake()
    {
        MemAnimation = new Queue<AnimationClip>();
        MemStartTime = 0f;
        MemEndTime = 0f;
        MemState = eAnimationState.NONE;
        MemNowWaitNum = -1;
    }

    /// <summary>
    /// Assigns blend layers so action clips override looping ones. Legacy Animation gives higher
    /// layers weight first, so Die (4) beats attacks, skills and Cb (2), which beat Appear, Damage,
    /// Defence, Died and Miss (1), which play over the Wait, Run and Walk loops (0).
    /// </summary>
    private void Start()
    {
        SetAnimationLayer("Die", 4);
        SetAnimationLayer("Attack01", 2);
        SetAnimationLayer("Attack02", 2);
        SetAnimationLayer("Attack03", 2);
        SetAnimationLayer("Skill01", 2);
        SetAnimationLayer("Skill02", 2);
        SetAnimationLayer("Skill03", 2);
        SetAnimationLayer("Skill04", 2);
        SetAnimationLayer("Skill05", 2);
        SetAnimationLayer("Skill06", 2);
        SetAnimationLayer("Cb01", 2);
        SetAnimationLayer("Cb02", 2);
        SetAnimationLayer("CB01", 2);
        SetAnimationLayer("CB02", 2);
        SetAnimationLayer("Appear", 1);
        SetAnimationLayer("Damage", 1);
        SetAnimationLayer("Defence", 1);
        SetAnimationLayer("Died", 1);
        SetAnimationLayer("Miss", 1);
        SetAnimationLayer("Wait", 0);
        SetAnimationLayer("Wait01", 0);
        SetAnimationLayer("Wait02", 0);
        SetAnimationLayer("Run", 0);
        SetAnimationLayer("Run01", 0);
        SetAnimationLayer("Run02", 0);
        SetAnimationLayer("Walk", 0);
    }

    private void SetAnimationLayer(string name_, int layer_)
    {
        // The indexer yields null when the component has no state of that name, so a model that
        // lacks one of these clips is passed over without error.
        AnimationState state = animation[name_];
        if (state == null)
        {
            return;
        }
        state.layer = layer_;
    }

    /// <summary>
    /// Records the target state and its AnimationState, then starts a 0.3-second cross-fade, so
    /// later freeze and end calls reach this clip. The name must exist on the component, because a
    /// missing state makes the wrapMode assignment throw NullReferenceException.
    /// </summary>
    private void CrossFadeClip(string name_, eAnimationState state_, WrapMode wrapMode_, PlayMode playMode_)
    {
        MemState = state_;
        MemAnimationState = animation[name_];
        MemAnimationState.wrapMode = wrapMode_;
        animation.CrossFade(name_, 0.3f, playMode_);
    }

    /// <summary>
    /// Chooses play settings from the clip's name. One-shot actions use WrapMode.Once with
    /// PlayMode.StopAll. Damage, Defence and Miss use StopSameLayer, so they overlay a lower-layer
    /// loop without stopping it. Wait, Run and Walk variants loop with StopSameLayer. Cb01 and CB01
    /// map to one state, as do Cb02 and CB02, and names with no case play nothing.
    /// </summary>
    public void Push(AnimationClip clip_)
    {
        string name = clip_.name;
        switch (name)
        {
            case "Appear":
                CrossFadeClip(name, eAnimationState.Appear, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Attack01":
                CrossFadeClip(name, eAnimationState.Attack01, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Attack02":
                CrossFadeClip(name, eAnimationState.Attack02, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Attack03":
                CrossFadeClip(name, eAnimationState.Attack03, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Skill01":
                CrossFadeClip(name, eAnimationState.Skill01, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Skill02":
                CrossFadeClip(name, eAnimationState.Skill02, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Skill03":
                CrossFadeClip(name, eAnimationState.Skill03, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Skill04":
                CrossFadeClip(name, eAnimationState.Skill04, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Skill05":
                CrossFadeClip(name, eAnimationState.Skill05, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Skill06":
                CrossFadeClip(name, eAnimationState.Skill06, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Cb01":
            case "CB01":
                CrossFadeClip(name, eAnimationState.Cb01, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Cb02":
            case "CB02":
                CrossFadeClip(name, eAnimationState.Cb02, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Damage":
                // A Damage clip that is already playing is rewound to time 0 rather than
                // cross-faded again, so repeated hits restart it at once.
                if (animation.IsPlaying(name))
                {
                    animation[name].time = 0f;
                }
                else
                {
                    CrossFadeClip(name, eAnimationState.Damage, WrapMode.Once, PlayMode.StopSameLayer);
                }
                break;
            case "Defence":
                CrossFadeClip(name, eAnimationState.Defence, WrapMode.Once, PlayMode.StopSameLayer);
                break;
            case "Die":
                CrossFadeClip(name, eAnimationState.Die, WrapMode.Once, PlayMode.StopAll);
                break;
            case "Died":
                // Died reuses the Die state rather than a clip of its own, and it uses Play rather
                // than a cross-fade, so nothing blends into the pose.
                MemState = eAnimationState.Died;
                MemAnimationState = animation["Die"];
                MemAnimationState.wrapMode = WrapMode.Once;
                // Sets the time of the "Die" state to its length, then plays "Die" so only its
                // final pose shows.
                MemAnimationState.time = animation["Die"].length;
                animation.Play("Die", PlayMode.StopAll);
                break;
            case "Miss":
                // Miss restarts in the same way as Damage when it is already running.
                if (animation.IsPlaying(name))
                {
                    animation[name].time = 0f;
                }
                else
                {
                    CrossFadeClip(name, eAnimationState.Miss, WrapMode.Once, PlayMode.StopSameLayer);
                }
                break;
            case "Wait":
                CrossFadeClip(name, eAnimationState.Wait, WrapMode.Loop, PlayMode.StopSameLayer);
                break;
            case "Wait01":
                CrossFadeClip(name, eAnimationState.Wait01, WrapMode.Loop, PlayMode.StopSameLayer);
                break;
            case "Wait02":
                CrossFadeClip(name, eAnimationState.Wait02, WrapMode.Loop, PlayMode.StopSameLayer);
                break;
            case "Run":
                CrossFadeClip(name, eAnimationState.Run, WrapMode.Loop, PlayMode.StopSameLayer);
                break;
            case "Run01":
                CrossFadeClip(name, eAnimationState.Run01, WrapMode.Loop, PlayMode.StopSameLayer);
                break;
            case "Run02":
                CrossFadeClip(name, eAnimationState.Run02, WrapMode.Loop, PlayMode.StopSameLayer);
                break;
            case "Walk":
                CrossFadeClip(name, eAnimationState.Walk, WrapMode.Loop, PlayMode.StopSameLayer);
                break;
        }
        MemAniName = name;
    }

    /// <summary>
    /// Returns true only when the requested name is found, or its upper-cased form for names
    /// containing Cb. Run falls back to Run01 and then Run02, and Wait falls back to Wait01. These
    /// fallbacks still play a clip but return false. Example: on a model with only Run02,
    /// Push("Run") plays Run02 and returns false.
    /// </summary>
    public bool Push(string aniname_)
    {
        AnimationClip clip = animation.GetClip(aniname_);
        if (clip == null && aniname_.Contains("Cb"))
        {
            // For "Cb01" this tries "CB01", which matches models that use the upper-case spelling.
            clip = animation.GetClip(aniname_.ToUpper());
        }

        if (clip != null)
        {
            Push(clip);
            return true;
        }

        if (aniname_ == "Run")
        {
            AnimationClip run01 = animation.GetClip("Run01");
            if (run01 != null)
            {
                Push(run01);
            }
            else
            {
                AnimationClip run02 = animation.GetClip("Run02");
                if (run02 != null)
                {
                    Push(run02);
                }
            }
        }
        else if (aniname_ == "Wait")
        {
            AnimationClip wait01 = animation.GetClip("Wait01");
            if (wait01 != null)
            {
                Push(wait01);
            }
        }
        return false;
    }

    public bool isPlaying(string aniname_)
    {
        return animation.IsPlaying(aniname_);
    }

    /// <summary>
    /// Returns the clip only while it is playing, and null otherwise, including when the name has
    /// no clip.
    /// </summary>
    public AnimationClip PlayingGetClip(string aniname_)
    {
        if (animation.IsPlaying(aniname_))
        {
            return animation.GetClip(aniname_);
        }
        return null;
    }

    /// <summary>
    /// MemAnimationState keeps its last value here, so freeze and end calls still reach that
    /// stopped state.
    /// </summary>
    public void Stop()
    {
        MemState = eAnimationState.NONE;
        animation.Stop();
    }

    /// <summary>
    /// Wait02 and Wait01 have no fallback in Push(string), so on models without these clips nothing
    /// plays. SetWaitPlay can fall back from Wait to Wait01.
    /// </summary>
    public void SetWaitTwoPlay()
    {
        Push("Wait02");
    }

    public void SetWaitOnePlay()
    {
        Push("Wait01");
    }

    public void SetWaitPlay()
    {
        Push("Wait");
    }

    /// <summary>
    /// Starts Wait looping with no blend, and Play with one argument stops only clips on the same
    /// layer. Does nothing if the clip is missing, and leaves MemAnimationState and MemAniName
    /// unchanged.
    /// </summary>
    public void NoCrossFadeWaitPlay()
    {
        string name = "Wait";
        if (animation.GetClip(name) == null)
        {
            return;
        }
        MemState = eAnimationState.Wait;
        animation[name].wrapMode = WrapMode.Loop;
        animation.Play(name);
    }

    /// <summary>
    /// Same steps as NoCrossFadeWaitPlay, but for Wait02.
    /// </summary>
    public void NoCrossFadeListWaitPlay()
    {
        string name = "Wait02";
        if (animation.GetClip(name) == null)
        {
            return;
        }
        MemState = eAnimationState.Wait02;
        animation[name].wrapMode = WrapMode.Loop;
        animation.Play(name);
    }

    /// <summary>
    /// Plays Die once with no blend. The clip check first avoids the null state that CrossFadeClip
    /// would hit.
    /// </summary>
    public void NoCrossFadeDiePlay()
    {
        string name = "Die";
        if (animation.GetClip(name) == null)
        {
            return;
        }
        MemState = eAnimationState.Die;
        animation[name].wrapMode = WrapMode.Once;
        animation.Play(name);
    }

    /// <summary>
    /// Passes on Push's result, so false also covers the case where a Run01 or Run02 fallback is
    /// now playing.
    /// </summary>
    public bool SetRunPlay()
    {
        return Push("Run");
    }

    public bool SetWalkPlay()
    {
        return Push("Walk");
    }

    /// <summary>
    /// Same steps as the Died case in Push, but without checking that Die exists, and MemAniName is
    /// not updated.
    /// </summary>
    public void SetDiedPlay()
    {
        MemState = eAnimationState.Died;
        MemAnimationState = animation["Die"];
        MemAnimationState.wrapMode = WrapMode.Once;
        MemAnimationState.time = animation["Die"].length;
        animation.Play("Die", PlayMode.StopAll);
    }

    /// <summary>
    /// Pauses the tracked clip by setting its speed to 0. ReSetFreeze sets the speed to 1, not to
    /// any earlier speed.
    /// </summary>
    public void SetFreeze()
    {
        if (MemAnimationState == null)
        {
            return;
        }
        MemAnimationState.speed = 0f;
    }

    public void ReSetFreeze()
    {
        if (MemAnimationState == null)
        {
            return;
        }
        MemAnimationState.speed = 1f;
    }

    /// <summary>
    /// Sets the tracked clip's time to its length, which skips it to its final frame.
    /// </summary>
    public void EndCurrentAni()
    {
        if (MemAnimationState == null)
        {
            return;
        }
        MemAnimationState.time = MemAnimationState.length;
    }

    private void Update()
    {
    }

    /// <summary>
    /// States recorded by Push and the play methods. RUN and DIE are aliases with the same values
    /// as Run and Die, and no code in this class assigns Field, Tired or BATTLEEND.
    /// </summary>
    public enum eAnimationState
    {
        NONE = 0,
        Appear = 1,
        Attack01 = 2,
        Attack02 = 3,
        Attack03 = 4,
        Skill01 = 5,
        Skill02 = 6,
        Skill03 = 7,
        Skill04 = 8,
        Skill05 = 9,
        Skill06 = 10,
        Cb01 = 11,
        Cb02 = 12,
        Damage = 13,
        Defence = 14,
        Die = 15,
        Died = 16,
        Field = 17,
        Miss = 18,
        Run = 19,
        Run01 = 20,
        Run02 = 21,
        Tired = 22,
        Wait = 23,
        Wait01 = 24,
        Wait02 = 25,
        Walk = 26,
        BATTLEEND = 27,
        RUN = Run,
        DIE = Die,
    }
}
