/*
 * Keeps the game's named AudioSources in MemEfcSnd and drives background music, effect sounds and
 * timed fades. Load and play requests run as coroutines that retry every 0.1 seconds until
 * CSoundLoading yields a clip, and CreateAudioSound parks each new source under the SoundManager
 * object. The BGM methods stop the current MemBGM before selecting another entry from MemEfcSnd.
 * Update runs two fade pairs. VolumeUp and VolumeDown fade this object's own AudioSource between 0
 * and 1. AllSoundVolumeUp and AllSoundVolumeDown fade the map sound objects gathered by
 * SetSoundData between 0 and MemBGMVolume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ObleBex
{
public class Soundmanager : MonoBehaviour
{
    /// <summary>
    /// The MemVolume fields hold a fade's duration and the MemDelay fields its elapsed seconds; a
    /// fade is active while elapsed is below duration.
    /// </summary>
    float MemVolumeUpTime;
    float MemVolumeDownTime;
    float MemDelayUpTime;
    float MemDelayDownTime;

    /// <summary>
    /// The list returned by FindSound and the GameObjects taken from it; the underscore timing
    /// fields below form the fade pair for those objects.
    /// </summary>
    List<IMapObject> MemSoundData_;
    List<GameObject> MemSoundData;
    float MemVolumeUpTime_;
    float MemVolumeDownTime_;
    float MemDelayUpTime_;
    float MemDelayDownTime_;
    float MemVolumeData;

    //배경음
    public AudioSource MemBGM;
    /// <summary>
    /// Upper volume for the map sound fades only; the BGM methods always play MemBGM at volume 1.
    /// </summary>
    public float MemBGMVolume = 0.5f;
    public Dictionary<string, AudioSource> MemEfcSnd = new Dictionary<string, AudioSource>();

    AudioSource MemInrtoSound;

    #region BGM
    string tempName = string.Empty;
    /// <summary>
    /// Stops the current BGM first, so an unknown name leaves music stopped with MemBGM unchanged;
    /// a known name is selected even when the BGM setting is off, but is then not played.
    /// </summary>
    public void ChangeBGMPlay(string name_)
    {
        OffBGMSnd();
        if (MemEfcSnd.ContainsKey(name_))
        {
            MemBGM = MemEfcSnd[name_];
        }
        else
        {
            return;
        }

        if (null == MemBGM)
        {
            return;
        }

        if (false == CSettingManager.GetInstance.GetBGMState())
        {
            return;
        }

        OnBGMSnd();
    }
    /// <summary>
    /// Same selection rules as ChangeBGMPlay, but the new track plays once without looping.
    /// </summary>
    public void ChangeBGMPlayNonLoop(string name_)
    {
        OffBGMSnd();
        if (MemEfcSnd.ContainsKey(name_))
        {
            MemBGM = MemEfcSnd[name_];
        }
        else
        {
            return;
        }

        if (null == MemBGM)
        {
            return;
        }

        if (false == CSettingManager.GetInstance.GetBGMState())
        {
            return;
        }
        OnBGMSndNonLoop();
    }
    #endregion
    #region EfcSnd
    public void OnEfcSnd()
    {
        foreach (KeyValuePair<string, AudioSource> pair in MemEfcSnd)
        {
            // Entries whose key contains "BGM" and null entries are skipped, so the effect
            // switches never touch music volume.
            if (null == pair.Value || pair.Key.Contains("BGM"))
            {
                continue;
            }
            else
            {
                pair.Value.volume = 1f;
            }
        }
    }
    public void OffEfcSnd()
    {
        foreach (KeyValuePair<string, AudioSource> pair in MemEfcSnd)
        {
            if (null == pair.Value || pair.Key.Contains("BGM"))
            {
                continue;
            }
            else
            {
                pair.Value.volume = 0f;
            }
        }
    }

    #endregion

    public bool GetBGMState()
    {
        if (null == MemBGM)
        {
            return false;
        }

        if (null == MemBGM.clip)
        {
            return false;
        }

        return MemBGM.isPlaying;
    }

    public void OnBGMSnd()
    {
        if (null == MemBGM)
        { 
            return;
        }
        MemBGM.volume = 1f;
        MemBGM.loop = true;

        MemBGM.Play();
    }
    public void OnBGMSndNonLoop()
    {
        if (null == MemBGM)
        {
            return;
        }
        MemBGM.volume = 1f;
        MemBGM.loop = false;

        MemBGM.Play();
    }
    public void OffBGMSnd()
    {
        if (null == MemBGM)
        {
            return;
        }
        // Volume is zeroed as well as stopped, so the source stays silent until OnBGMSnd or
        // OnBGMSndNonLoop sets it back to 1.
        MemBGM.volume = 0f;

        MemBGM.Stop();
    }
	void Start()
    {
        // Both this object and its parent survive scene loads, so Start needs a parent transform.
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(transform.parent);
        Init();

        MemVolumeUpTime = 0f;
        MemVolumeDownTime = 0f;
        MemDelayUpTime = 0f;
        MemDelayDownTime = 0f;
        MemVolumeUpTime_ = 0f;
        MemVolumeDownTime_ = 0f;
        MemDelayUpTime_ = 0f;
        MemDelayDownTime_ = 0f;
        MemVolumeData = 0f;

        MemSoundData_ = null;
        MemSoundData = null;
    }

    void Init()
    {
    }

	void Update () 
    {
        // Each fade step adds the frame time and sets volume to elapsed / duration; e.g.
        // VolumeUp(2) at 0.5 s elapsed gives 0.25. Once elapsed reaches the duration, both values
        // reset to 0, which ends the fade so the next one starts from 0.
        if (MemDelayUpTime < MemVolumeUpTime)
        {
            MemDelayUpTime += Time.deltaTime;
            gameObject.audio.volume = 0f + (1f * MemDelayUpTime / MemVolumeUpTime);
        }
        else
        {
            MemVolumeUpTime = 0f;
            MemDelayUpTime = 0f;
        }

        // If an up and a down fade run in the same frame, this block runs second and its volume
        // wins.
        if (MemDelayDownTime < MemVolumeDownTime)
        {
            MemDelayDownTime += Time.deltaTime;
            gameObject.audio.volume = 1f - (0f + (1f * MemDelayDownTime / MemVolumeDownTime));
        }
        else
        {
            MemVolumeDownTime = 0f;
            MemDelayDownTime = 0f;
        }

        if (MemDelayUpTime_ < MemVolumeUpTime_)
        {
            MemDelayUpTime_ += Time.deltaTime;
            // Scales the same ratio by MemBGMVolume; e.g. MemBGMVolume 0.5 and AllSoundVolumeUp(1)
            // give 0.25 after 0.5 s. With MemSoundData null the timer still advances but no volume
            // changes.
            MemVolumeData = 0f + (MemBGMVolume * MemDelayUpTime_ / MemVolumeUpTime_);
            if (null != MemSoundData)
            {
                foreach (GameObject data in MemSoundData)
                {
                    data.gameObject.audio.volume = MemVolumeData;
                }
            }
        }
        else
        {
            MemVolumeUpTime_ = 0f;
            MemDelayUpTime_ = 0f;
        }
        if (MemDelayDownTime_ < MemVolumeDownTime_)
        {
            MemDelayDownTime_ += Time.deltaTime;
            MemVolumeData = MemBGMVolume - (0f + (MemBGMVolume * MemDelayDownTime_ / MemVolumeDownTime_));
            if (null != MemSoundData)
            {
                foreach (GameObject data in MemSoundData)
                {
                    data.gameObject.audio.volume = MemVolumeData;
                }
            }
        }
        else
        {
            MemVolumeDownTime_ = 0f;
            MemDelayDownTime_ = 0f;
        }
	}

    #region GlobalVolum
    public void GlobalVolume( float volume_ )
    {
        AudioListener.volume = volume_;
    }

#endregion
    public void GetClip()
    {

    }
    /// <summary>
    /// Sets only the duration and keeps the elapsed time, so calling again mid-fade stretches or
    /// shortens the rest of the fade rather than restarting it.
    /// </summary>
    public void VolumeUp(float time_)
    {
        MemVolumeUpTime = time_;
    }

    public void VolumeDown(float time_)
    {
        MemVolumeDownTime = time_;
    }
    public void IntroSoundOff()
    {
        this.gameObject.audio.Stop();
        this.gameObject.audio.clip = null;
    }
    /// <summary>
    /// Keeps only entries whose MyObj is a GameObject; if FindSound returns null, the previous
    /// MemSoundData is left in place.
    /// </summary>
    public void SetSoundData()
    {
        MemSoundData_ = CMapDataManager.GetInstance.FindSound();
        if (null == MemSoundData_)
        {
            return;
        }

        MemSoundData = new List<GameObject>();
        foreach (IMapObject data in MemSoundData_)
        {
            GameObject temp = data.MyObj as GameObject;
            if (null != temp)
            {
                MemSoundData.Add(temp);
            }
        }
    }

    public void DeleteSoundData()
    {
        if (null != MemSoundData)
        {
            MemSoundData.Clear();
        }
        MemSoundData = null;
        if (null != MemSoundData_)
        {
            // Clear empties the list object FindSound returned, so any other holder of that same
            // object sees it emptied too.
            MemSoundData_.Clear();
        }
        MemSoundData_ = null;
    }

    public void AllSoundVolumeUp(float time_)
    {
        MemVolumeUpTime_ = time_;
    }

    public void AllSoundVolumeDown(float time_)
    {
        MemVolumeDownTime_ = time_;
    }

    public AudioSource GetInrtoSound()
    {
        // Created once on the first call and reused; if the loaded resource is not an AudioClip,
        // the source has no clip.
        if (null == MemInrtoSound)
        {
            Object temp = Resources.Load("Intro/s000");

            GameObject inrtoSndObj = new GameObject("InrtoSound");
            MemInrtoSound = inrtoSndObj.AddComponent<AudioSource>();
            MemInrtoSound.clip = (temp as AudioClip);
        }


        return MemInrtoSound;
    }

    public void Play(string name_)
    {
        StartCoroutine("PlaySound", name_);
    }

    /// <summary>
    /// In the town and character-creation frames this object's AudioSource is stopped first, so a
    /// new one-shot cuts off the previous one there; NonStopOneShotPlay never stops it.
    /// </summary>
    public void OneShotPlay(string name_)
    {
        if (false == CSettingManager.GetInstance.MemEfcSoundState)
        {
            return;
        }



        if (CFrameManager.GetInstance.CurrentFrame is CFrameTown
            || CFrameManager.GetInstance.CurrentFrame is CFrameCharMake)
        {
            if (tempName != null)
            {
                this.gameObject.GetComponent<AudioSource>().Stop();
                tempName = this.name;
            }
        }
        StartCoroutine("OneShotPlaySnd", name_);
    }

    public void StopOneShotPlay()
    {
        this.gameObject.GetComponent<AudioSource>().Stop();
    }

    public bool GetOneShotState()
    {
        return this.gameObject.GetComponent<AudioSource>().isPlaying;
    }

    public void NonStopOneShotPlay(string name_)
    {
        if (false == CSettingManager.GetInstance.MemEfcSoundState)
        {
            return;
        }

        StartCoroutine("OneShotPlaySnd", name_);
    }

    /// <summary>
    /// Each name gets its own coroutine, so all loads retry in parallel and finish in no fixed
    /// order.
    /// </summary>
    public void LoadBaseSound()
    {
        
        StartCoroutine("LoadSound", "ETC_0015");
        StartCoroutine("LoadSound", "ETC_0014");
        StartCoroutine("LoadSound", "ETC_0009");
        StartCoroutine("LoadSound", "ETC_0008");
        StartCoroutine("LoadSound", "ETC_0007");
        StartCoroutine("LoadSound", "ETC_0003");
        StartCoroutine("LoadSound", "ETC_0001");

        StartCoroutine("LoadSound", "BGM_0001");
        StartCoroutine("LoadSound", "BGM_0002");
        StartCoroutine("LoadSound", "BGM_0003");
        StartCoroutine("LoadSound", "BGM_0005");
        StartCoroutine("LoadSound", "BGM_0008");
        StartCoroutine("LoadSound", "BGM_0009");
        StartCoroutine("LoadSound", "BGM_0010");
    }

    public AudioSource GetSnd(string name_)
    {
        if (!MemEfcSnd.ContainsKey(name_))
        {
            return null;
        }

        return MemEfcSnd[name_];
    }

    public void Stop(string name_)
    {
        if (!MemEfcSnd.ContainsKey(name_))
        {
            return;
        }

        MemEfcSnd[name_].Stop();
    }

    IEnumerator PlaySound(string name_)
    {
        // Waits at least 0.1 s when the entry is missing, then retries every 0.1 s with no limit;
        // a failed load stores null, which keeps the loop going.
        while (!MemEfcSnd.ContainsKey(name_) || null == MemEfcSnd[name_])
        {
            yield return new WaitForSeconds(0.1f);
            MemEfcSnd[name_] = CreateAudioSound(name_, name_, true);
        }

        if (name_.Contains("BGM_"))
        {
            MemEfcSnd[name_].loop = true;
        }

        MemEfcSnd[name_].Play();
    }

    IEnumerator OneShotPlaySnd(string name_)
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            // Retries every 0.1 s until the clip loads; tempName is reset only after the one-shot
            // has actually started.
            if (CreateOneShotPlay(name_))
            {
                tempName = string.Empty;
                break;
            }
        }
    }

    IEnumerator LoadSound(string name_)
    {
        while (!MemEfcSnd.ContainsKey(name_) || null == MemEfcSnd[name_])
        {
            yield return new WaitForSeconds(0.1f);
            MemEfcSnd[name_] = CreateAudioSound(name_, name_, true);
        }
    }

    public AudioSource CreateAudioSound(string name_, string objName_, bool dontDestroy_)
    {
        AudioClip loadClip = CSoundLoading.GetInstance.Load(name_);
        if (null == loadClip)
        {
            return null;
        }

        GameObject newObj = new GameObject(objName_);
        // With dontDestroy_ set, a GameObject named SoundManager must exist, since the new object
        // is parented under it.
        if (dontDestroy_)
        {
            DontDestroyOnLoad(newObj);
        }
        AudioSource TempSnd = newObj.AddComponent<AudioSource>();
        TempSnd.clip = loadClip;
        if (dontDestroy_)
        {
            newObj.transform.parent = GameObject.Find("SoundManager").transform;
        }

        return TempSnd;
    }

    public bool CreateOneShotPlay(string name_)
    {
        AudioClip loadClip = CSoundLoading.GetInstance.Load(name_);
        if (null == loadClip)
        {
            return false;
        }

        // The volume is reset to 1 first, which undoes a finished VolumeDown on this source; a
        // fade still running overwrites it on the next Update.
        this.gameObject.GetComponent<AudioSource>().volume = 1f;
        this.gameObject.GetComponent<AudioSource>().PlayOneShot(loadClip, 1f);
        
        return true;
    }
}
}
