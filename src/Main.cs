/*
 * Acts as the persistent root object of the client. It starts networking, the frame manager and a
 * background heartbeat thread, and then, every frame, it handles received packets, frame logic and
 * effects. It keeps a client-side estimate of server time: the last server timestamp plus the
 * Time.time elapsed since it arrived. Its coroutines work through the character load manager's
 * queues one entry at a time: CreatePlayer loads and spawns queued players, and EquipChangePlayer
 * reapplies equipment. Both wait for the local character first and share MemPlayerLoadFlag as a
 * busy marker. It also unpacks zip downloads into the asset-bundle save path and, on Android,
 * schedules local notifications at quit and cancels them at start.
 */
using UnityEngine;

using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Collections;

using ICSharpCode.SharpZipLib.Zip;     // 압축풀기 DLL 사용을 위해 헤더

using ObleBex;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Held by the heartbeat thread across each heartbeat send and the 5-second sleep that follows
    /// it.
    /// </summary>
    private object switchingLock = new object();

    private enum MsgType
    {
        Message = 1,
        MessengerMsg = 2,
    }

    /// <summary>
    /// Server-time state, all in milliseconds: MemCurrentClientTime is Time.time at the last
    /// SetServerTime, MemServerTime is the server value received then, and MemServerTimeGap is how
    /// far that value differed from the local prediction.
    /// </summary>
    private static long MemOldClientTime;
    private static long MemCurrentClientTime;
    private static long MemServerTime;
    private static long MemServerTimeGap;

    /// <summary>
    /// The next moment HearbeatProc may send; it moves one second ahead after each send.
    /// </summary>
    private DateTime MemChkSeverHeartbeatTime = DateTime.Now;

    public UnityEngine.GUIText MemPingTxt;
    private Color MemPingClr;

    private Thread MemHeartChekThread;
    private bool MemGroundState = false;

    public bool MemEndUnZip = false;

    //------ CreatePlayer
    private bool MemPlayerLoadFlag = false;

    /// <summary>
    /// Notification ids passed as ints to the Android alarm calls, from NONE as 0 to COMEBACK_USER
    /// as 7; the same value is used to start and to cancel an alarm.
    /// </summary>
    private enum ePUSH_STATE_IN_GAME { NONE, FULL_TIME_ACTION_KEY, FULL_TIME_BATTEL_KEY, ACCESS_ONE, ACCESS_TWO, ACCESS_THREE, ACCESS_FOUR, COMEBACK_USER };

    public static long GetServerTime()
    {
        // Extrapolates the last server time by the client milliseconds elapsed since it arrived.
        // Example: server 505200 received at client 15000 ms gives 506200 at client 16000 ms.
        return MemServerTime + (long)(Time.time * 1000) - MemCurrentClientTime;
    }

    public static long GetServerTimeGap()
    {
        return MemServerTimeGap;
    }

    /// <summary>
    /// Records a server timestamp and the client time it arrived. Example: previous 500000 at
    /// client 10000 ms, new 505200 at client 15000 ms; the prediction is 500000 + 5000 = 505000, so
    /// the gap is 200, the server being ahead of the local estimate.
    /// </summary>
    public static void SetServerTime(long servertime_)
    {
        MemOldClientTime = MemCurrentClientTime;
        MemCurrentClientTime = System.Convert.ToInt64(Time.time * 1000);
        long OldServerTime = MemServerTime + (MemCurrentClientTime - MemOldClientTime);

        MemServerTimeGap = servertime_ - OldServerTime;
        MemServerTime = servertime_;
    }

    /// <summary>
    /// The packet argument is ignored; only the timestamp is used.
    /// </summary>
    public static void SetServerTime(PACKET paket, long servertime_)
    {
        SetServerTime(servertime_);
    }

    private void Awake()
    {
    }

    private void Start()
    {
        // Needs a scene object named PING_Test carrying a GUIText; if Find returns null, the
        // GetComponent call throws and the rest of Start does not run.
        MemPingTxt = GameObject.Find("PING_Test").GetComponent<GUIText>();

        // Without these, loading another scene would destroy the object whose Update handles
        // packets and frames.
        GameObject.DontDestroyOnLoad(MemPingTxt);
        GameObject.DontDestroyOnLoad(this);

        // The socket client is initialized before the heartbeat thread below starts sending
        // through it.
        AsyncSocketSampleApp.FrmClient.GetInstance.Initialize();

        CFrameManager.GetInstance.Initialize(new CFrameIntro());

        CLoadCharacterManager.GetInstace.MemMain = GetComponent<Main>();

        // Background loop that sends a heartbeat request every 5 seconds with no exit condition;
        // it touches only the socket client, and it ends through Abort in OnApplicationQuit or
        // when the process ends.
        MemHeartChekThread = new Thread(new ThreadStart(() => {
            while (true)
            {
                lock (switchingLock)
                {
                    AsyncSocketSampleApp.FrmClient.GetInstance.SEND_X2G_SERVER_HEARTBEAT_REQ();
                    Thread.Sleep(5000);
                }
            }
        }));
        MemHeartChekThread.Start(); 

    // Clears each notification that OnApplicationQuit may have scheduled, now that the player is
    // back in the game.
    if (Application.platform == RuntimePlatform.Android)
        {
            SendCancelPushAlram(ePUSH_STATE_IN_GAME.FULL_TIME_ACTION_KEY);
            SendCancelPushAlram(ePUSH_STATE_IN_GAME.FULL_TIME_BATTEL_KEY);
            SendCancelPushAlram(ePUSH_STATE_IN_GAME.ACCESS_ONE);
            SendCancelPushAlram(ePUSH_STATE_IN_GAME.ACCESS_TWO);
            SendCancelPushAlram(ePUSH_STATE_IN_GAME.ACCESS_THREE);
            SendCancelPushAlram(ePUSH_STATE_IN_GAME.ACCESS_FOUR);
            SendCancelPushAlram(ePUSH_STATE_IN_GAME.COMEBACK_USER);
        }
    }

    private void OnDestroy()
    {
    }
    
    private void Update()
    {
        // Received packets are handled first, so frame and effect updates in the same frame see
        // their results.
        AsyncSocketSampleApp.FrmClient.GetInstance.NetRecivePacket();

        CFrameManager.GetInstance.Update();

        EffectManager.GetInstance.Update();
    }

    /// <summary>
    /// Throttled heartbeat: after a 100 ms sleep it sends only if the scheduled time has passed,
    /// then schedules the next send for one second later. The sleep blocks whichever thread calls
    /// it.
    /// </summary>
    private void HearbeatProc()
    {
        Thread.Sleep(100);

        if (MemChkSeverHeartbeatTime <= DateTime.Now)
        {
            AsyncSocketSampleApp.FrmClient.GetInstance.SEND_X2G_SERVER_HEARTBEAT_REQ();
            MemChkSeverHeartbeatTime = DateTime.Now.AddSeconds(1);
        }
    }

    private void LateUpdate()
    {
        CFrameManager.GetInstance.LateUpdate();

        // Asset code raises this flag to request an unload; clearing it after starting the
        // coroutine makes each request run once.
        if (CAssetbundleUtil.GetInstance.MemUnloadUnusedAssets == true)
        {
            UnloadUnusedAssets();
            CAssetbundleUtil.GetInstance.MemUnloadUnusedAssets = false;
        }
    }

    public bool GetGroundState()
    {
        return MemGroundState;
    }

    public void SetGroundState(bool state_)
    {
        MemGroundState = state_;
    }

    public void OnApplicationPause(bool tf_)
    {
     
        // Pause and resume are forwarded to the current frame as events.
        if (tf_ == true)
        {
            CFrameManager.GetInstance.SendMessageEvent(eEventFRAME.APPLICATION_PAUSE_ON, null);
        }
        else
        {
            // tf_ is always false in this branch, so this clears the ground state whenever
            // MemReviewReward is set.
            if(CPlayerManager.GetInstance.MemReviewReward == true)
                MemGroundState = tf_;

            CFrameManager.GetInstance.SendMessageEvent(eEventFRAME.APPLICATION_PAUSE_OFF, null);
        }
    }

    void OnApplicationQuit()
    {
        if (CFrameManager.GetInstance != null)
        {
            CFrameManager.GetInstance.Release();
        }

        if (AsyncSocketSampleApp.FrmClient.GetInstance != null)
        {
            AsyncSocketSampleApp.FrmClient.GetInstance.Close();
        }

        // On Android this block schedules reminder notifications and then kills the process.
        if (Application.platform == RuntimePlatform.Android) {
            if (CSettingManager.GetInstance.MemPushActionKeyState == true) {
                TimeSpan timespan = CPlayerManager.GetInstance.MyPlayerData.GetSatisfyTime();
                // Scheduled only while the wait is still positive; SendStartPushAlram truncates
                // the seconds to an int.
                if (0 < timespan.TotalSeconds)
                    SendStartPushAlram(ePUSH_STATE_IN_GAME.FULL_TIME_ACTION_KEY,
                        COtherGameTextXml.GetInstance.GetGameTextData(387),
                        COtherGameTextXml.GetInstance.GetGameTextData(387),
                        COtherGameTextXml.GetInstance.GetGameTextData(388),
                        timespan.TotalSeconds);
            }
            if (CSettingManager.GetInstance.MemPushBattleKeyState == true) {
                TimeSpan timespan = CPlayerManager.GetInstance.MyPlayerData.GetBattleKeyTime();
                if (0 < timespan.TotalSeconds)
                    SendStartPushAlram(ePUSH_STATE_IN_GAME.FULL_TIME_BATTEL_KEY,
                        COtherGameTextXml.GetInstance.GetGameTextData(387),
                        COtherGameTextXml.GetInstance.GetGameTextData(387),
                        COtherGameTextXml.GetInstance.GetGameTextData(389),
                        timespan.TotalSeconds);
            }
            if (CSettingManager.GetInstance.MemPushAccessState == true) {
                // The access reminders are passed 1, 2, 3 and 4 days in seconds (86400 per day),
                // and the comeback reminder 21 days (1814400). Text 387 serves as both name and
                // title.
                SendStartPushAlram(ePUSH_STATE_IN_GAME.ACCESS_ONE,
                    COtherGameTextXml.GetInstance.GetGameTextData(387),
                    COtherGameTextXml.GetInstance.GetGameTextData(387),
                    COtherGameTextXml.GetInstance.GetGameTextData(390),
                    24 * 60 * 60);

                SendStartPushAlram(ePUSH_STATE_IN_GAME.ACCESS_TWO,
                    COtherGameTextXml.GetInstance.GetGameTextData(387),
                    COtherGameTextXml.GetInstance.GetGameTextData(387),
                    COtherGameTextXml.GetInstance.GetGameTextData(391),
                    2 * 24 * 60 * 60);

                SendStartPushAlram(ePUSH_STATE_IN_GAME.ACCESS_THREE,
                    COtherGameTextXml.GetInstance.GetGameTextData(387),
                    COtherGameTextXml.GetInstance.GetGameTextData(387),
                    COtherGameTextXml.GetInstance.GetGameTextData(392),
                    3 * 24 * 60 * 60);

                SendStartPushAlram(ePUSH_STATE_IN_GAME.ACCESS_FOUR,
                    COtherGameTextXml.GetInstance.GetGameTextData(387),
                    COtherGameTextXml.GetInstance.GetGameTextData(387),
                    COtherGameTextXml.GetInstance.GetGameTextData(393),
                    4 * 24 * 60 * 60);

                SendStartPushAlram(ePUSH_STATE_IN_GAME.COMEBACK_USER,
                    COtherGameTextXml.GetInstance.GetGameTextData(387),
                    COtherGameTextXml.GetInstance.GetGameTextData(387),
                    COtherGameTextXml.GetInstance.GetGameTextData(394),
                    21 * 24 * 60 * 60);
            }

            // Disposes the Process thread handles, then ends the process outright instead of
            // waiting for the heartbeat thread.
            System.Diagnostics.ProcessThreadCollection currentThreads = Process.GetCurrentProcess().Threads;

            foreach (ProcessThread procThread in currentThreads)
            {
                procThread.Dispose();
            }

            //completely kill prcoess
            Process.GetCurrentProcess().Kill();
        }

        // Stops the endless heartbeat loop; this is reached when the Android branch above has not
        // ended the process.
        if (MemHeartChekThread != null)
        {
            MemHeartChekThread.Abort();
            MemHeartChekThread = null;
        }
    }

    /// <summary>
    /// Clears MemEndUnZip and starts the extraction by name. Callers poll that flag, which turns
    /// true only after the coroutine has gone through every entry.
    /// </summary>
    public void UnZip(Stream openZip_)
    {
        MemEndUnZip = false;

        StartCoroutine("FrameUnZip", openZip_);
    }

    public void UnloadUnusedAssets()
    {
        StartCoroutine("FrameUnloadUnusedAssets");
    }

    IEnumerator FrameUnloadUnusedAssets()
    {
        yield return Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Streams each archive entry to CAssetbundleUtil.GetSavePath() plus the entry name, yielding
    /// now and then so the main thread keeps running, and publishes progress through CVersion. If a
    /// read or write throws, the coroutine stops and MemEndUnZip stays false.
    /// </summary>
    IEnumerator FrameUnZip(Stream openZip_)
    {
        ZipInputStream zip_stream = new ZipInputStream(openZip_);
        ZipEntry theEntry;

        string _path;
        string _filename;
        string _directory;
        int size;

        while ((theEntry = zip_stream.GetNextEntry()) != null)
        {
            // Entries with a .. segment are skipped, not written.
            if (!IsEntryNameInsideSavePath(theEntry.Name))
            {
                continue;
            }

            _path = CAssetbundleUtil.GetSavePath() + theEntry.Name;
            // Normalizes backslashes so the directory and file name split on forward slashes.
            _path = _path.Replace("\\", "/");

            _directory = Path.GetDirectoryName(_path);
            _filename = Path.GetFileName(_path);

            // Creates parent folders first, for file entries and directory entries alike.
            if (!Directory.Exists(_directory))
            {
                Directory.CreateDirectory(_directory);
            }

            // Directory entries end with a separator and give an empty file name, so they only
            // produce the folder above.
            if (_filename != string.Empty)
            {
                CVersion.GetInstance.MemZipFileName = _filename;
                // Per-file progress: MemZipMaxSize is the stream's Length while positioned on this
                // entry, and MemZipSize counts the bytes read. MemNowByte adds up these lengths
                // across all files so far.
                CVersion.GetInstance.MemZipMaxSize = zip_stream.Length;
                CVersion.GetInstance.MemZipSize = 0;
                CVersion.GetInstance.MemNowByte += zip_stream.Length;

                FileStream _new_file_stream = File.Create(_path);
                // Copies in 1024-byte chunks; _new_file_size is reused to hold the count each Read
                // returns.
                int _new_file_size = 1024;
                byte[] _new_file_data = new byte[_new_file_size];

                int delay = 0;

                while (true)
                {
                    _new_file_size = zip_stream.Read(_new_file_data, 0, _new_file_data.Length);
                    CVersion.GetInstance.MemZipSize += _new_file_size;

                    // Only reads of at least 512 bytes count toward a pause. delay is checked
                    // before it is incremented, so the first pause comes on the 102nd such chunk
                    // (about 102 KB) and later ones every 101 chunks.
                    if (512 <= _new_file_size)
                    {
                        if (100 < delay)
                        {
                            yield return new WaitForSeconds(0.001f);
                            delay = 0;
                        }

                        ++delay;
                    }

                    // A Read returning 0 marks the end of the current entry.
                    if (_new_file_size > 0)
                    {
                        _new_file_stream.Write(_new_file_data, 0, _new_file_size);
                    }
                    else
                    {
                        break;
                    }
                }

                _new_file_stream.Dispose();
                _new_file_stream.Close();

                _new_file_stream = null;
                _new_file_data = null;

                // Yields once after each written file.
                yield return new WaitForSeconds(0.001f);
            }
        }

        zip_stream.Dispose();
        zip_stream.Close();

        zip_stream = null;

        // Set only after the last entry; UnZip's callers wait on this.
        MemEndUnZip = true;
    }

    /// <summary>
    /// Rejects a name if any segment trims to "..", splitting on both / and \. Example: "a/../b" is
    /// rejected, "a/..b" is accepted.
    /// </summary>
    private static bool IsEntryNameInsideSavePath(string entryName_)
    {
        foreach (string part in entryName_.Split('/', '\\'))
        {
            if (part.Trim() == "..")
                return false;
        }

        return true;
    }

    /// <summary>
    /// Reapplies equipment for the ids queued in MemEquipChangeList, head first, after the local
    /// character has loaded. While CreatePlayer holds MemPlayerLoadFlag it waits a frame; ids no
    /// longer in the object list are dropped without yielding. It exits once the queue is empty.
    /// </summary>
    public IEnumerator EquipChangePlayer()
    {
        yield return StartCoroutine(CheckMyCharLoad());

        while (true)
        {
            if (CLoadCharacterManager.GetInstace.MemEquipChangeList.Count > 0)
            {
                if (MemPlayerLoadFlag == true)
                {
                    yield return null;
                    continue;
                }

                if (!AllObjectManager.GetInstance.MemObjectList.ContainsKey(CLoadCharacterManager.GetInstace.MemEquipChangeList[0]))
                {
                    CLoadCharacterManager.GetInstace.MemEquipChangeList.RemoveAt(0);
                    continue;
                }
            }
            else
            {
                break;
            }

            string weaponname = string.Empty;
            string armorname = string.Empty;

            // The last equipped weapon and armor found win; items that are not equipment are
            // ignored.
            CZoneObject player = AllObjectManager.GetInstance.Find(CLoadCharacterManager.GetInstace.MemEquipChangeList[0]);

            foreach (_stObjectItemData Equip in (player.MemObjectData as CPlayerCharacter).equipitemdata_)
            {
                CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)Equip.itemcode_);

                if (item != null)
                {
                    CEquipItem equipitem = item as CEquipItem;

                    if (equipitem != null)
                    {
                        if (equipitem.MemEquipPart == CBaseItem.eEquipType.WEAPON)
                        {
                            weaponname = equipitem.MemItem3DName;
                        }
                        else if (equipitem.MemEquipPart == CBaseItem.eEquipType.ARMOR)
                        {
                            armorname = equipitem.MemItem3DName;
                        }
                    }
                }
            }

            // Loads the assets for this job and equipment before they are swapped in.
            yield return StartCoroutine(LoadCharacter(player.MemObjectData.MemObjectCode, armorname, weaponname));

            // If CreatePlayer started loading meanwhile, the loop restarts and the head is loaded
            // again.
            if (MemPlayerLoadFlag == true)
                continue;

            if (CLoadCharacterManager.GetInstace.MemEquipChangeList.Count > 0)
            {
                if (!AllObjectManager.GetInstance.MemObjectList.ContainsKey(CLoadCharacterManager.GetInstace.MemEquipChangeList[0]))
                {
                    CLoadCharacterManager.GetInstace.MemEquipChangeList.RemoveAt(0);
                    continue;
                }
            }
            else
            {
                break;
            }

            // During a dungeon move the head is neither applied nor removed, so it is tried again
            // after the 0.2 s wait.
            if (CLoadAssetBundle.GetInstance.DungeonMoveFlag == false)
            {
                if (CLoadCharacterManager.GetInstace.MemEquipChangeList.Count > 0)
                {
                    CZoneObject zoneOB = AllObjectManager.GetInstance.Find(CLoadCharacterManager.GetInstace.MemEquipChangeList[0]);

                    if (zoneOB != null)
                    {
                        yield return StartCoroutine(EquipChangeCharacter(zoneOB));
                    }
                }
                else
                {
                    break;
                }
            }

            yield return new WaitForSeconds(0.2f);

            if (CLoadCharacterManager.GetInstace.MemEquipChangeList.Count < 1)
                break;

            yield return null;
        }
    }

    /// <summary>
    /// Polls PlayerCharacterLoad every 0.2 s until it reports progress of 1 or more, or -1. A -1
    /// ends the loop at once; completion ends it after one more wait. Example: 0.4, 0.8, 1.0 takes
    /// three polls and three waits.
    /// </summary>
    IEnumerator LoadCharacter(int jobcode_, string armor_, string weapon_)
    {
        float progress = 0f;

        while (true)
        {
            progress = CLoadCharacterManager.GetInstace.PlayerCharacterLoad(jobcode_, armor_, weapon_, eWorldType.TOWN);

            if (progress == -1f)
                break;

            yield return new WaitForSeconds(0.2f);

            if (progress >= 1f)
                break;
        }

        yield return null;
    }

    IEnumerator LoadAnotherPlayer(sLoadAnotherPlayerInfo info_)
    {
        // Loads only while the player is still in the object list; the loop ends on progress of 1
        // or on -1.
        if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(info_.player.MemObjectData.MemID) == true)
        {
            float progress = 0f;

            while (progress < 1f)
            {
                progress = CLoadCharacterManager.GetInstace.PlayerCharacterLoad(info_.player.MemObjectData.MemObjectCode, info_.armor, info_.wepon, eWorldType.TOWN);
                
                if (progress == -1f)
                    break;

                yield return new WaitForSeconds(0.2f);
            }
        }

        yield return null;
    }

    /// <summary>
    /// In the town frame, swaps the armor and weapon models on the player's charbase child. In any
    /// frame it then removes the id from the equip queue, and destroys the player if its id was
    /// queued for deletion meanwhile.
    /// </summary>
    IEnumerator EquipChangeCharacter(CZoneObject player_)
    {
        if (CFrameManager.GetInstance.CurrentFrame is CFrameTown)
        {
            string armorname = string.Empty;
            string weaponname = string.Empty;

            foreach (_stObjectItemData Equip in (player_.MemObjectData as CPlayerCharacter).equipitemdata_)
            {
                CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)Equip.itemcode_);

                if (item != null)
                {
                    // Each found item is treated as a CEquipItem.
                    if ((item as CEquipItem).MemEquipPart == CBaseItem.eEquipType.ARMOR)
                    {
                        armorname = item.MemItem3DName;
                    }
                    else if ((item as CEquipItem).MemEquipPart == CBaseItem.eEquipType.WEAPON)
                    {
                        weaponname = item.MemItem3DName;
                    }
                }
            }

            player_.MemChangeObjectState = CZoneObject.eChangeObjectState.Ready;
            player_.MemCharacterLoadState = CZoneObject.eCharacterLoadState.None;

            GameObject obj = player_.MemGameObject;

            GameObject dummy = new GameObject();

            // GetComponentsInChildren includes obj itself; the last transform whose name contains
            // charbase is used.
            foreach (Transform tr in obj.GetComponentsInChildren<Transform>())
            {
                if (tr.name.Contains("charbase"))
                {
                    dummy = tr.gameObject;
                }
            }

            if (dummy != null)
            {
                CLoadCharacterManager.GetInstace.ChangeCharacter(player_.MemObjectData.MemObjectCode, dummy, armorname, weaponname);
            }
        }

        // Removing the id here is what moves EquipChangePlayer's queue forward.
        CLoadCharacterManager.GetInstace.MemEquipChangeList.Remove(player_.MemObjectData.MemID);

        if (CLoadCharacterManager.GetInstace.MemDeleteList.Contains(player_.MemObjectData.MemID))
        {
            player_.DestroyObject();
            CLoadCharacterManager.GetInstace.MemDeleteList.Remove(player_.MemObjectData.MemID);
        }

        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// In the town frame, spawns a full model while the town model count is below its maximum and a
    /// ghost otherwise; MemIsGhost records which. The player then leaves MemPlayerList, and is
    /// destroyed if its id was queued for deletion.
    /// </summary>
    IEnumerator CreateCharacter(CZonePlayer player_)
    {
        if(CFrameManager.GetInstance.CurrentFrame is CFrameTown)
        {
            if (AllObjectManager.GetInstance.GetTownModelCount() < AllObjectManager.GetInstance.GetTownModelMaxCount())
            {
                player_.CreateObject();
                player_.MemIsGhost = false;
            }
            else
            {
                player_.CreateGhost();
                player_.MemIsGhost = true;
            }
        }

        CLoadCharacterManager.GetInstace.MemPlayerList.Remove(player_);

        if (CLoadCharacterManager.GetInstace.MemDeleteList.Contains(player_.MemObjectData.MemID))
        {
            player_.DestroyObject();
            CLoadCharacterManager.GetInstace.MemDeleteList.Remove(player_.MemObjectData.MemID);
        }

        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Polls every 0.2 s until the local character has finished loading.
    /// </summary>
    public IEnumerator CheckMyCharLoad()
    {
        while (true)
        {
            if (CLoadCharacterManager.GetInstace.MemMyCharLoadFlag == true)
                break;

            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Spawns the head of MemPlayerList, one player per run, then starts a fresh CreatePlayer if
    /// more remain. MemPlayerLoadFlag marks a run in progress, so a concurrent call takes the else
    /// branch and loads nothing; EquipChangePlayer also waits on this flag.
    /// </summary>
    public IEnumerator CreatePlayer()
    {
        yield return StartCoroutine(CheckMyCharLoad());

        if(CLoadCharacterManager.GetInstace.MemPlayerList.Count > 0 && MemPlayerLoadFlag == false)
        {
            MemPlayerLoadFlag = true;

            string weaponname = string.Empty;
            string armorname = string.Empty;
            
            // Diagnostics only: each check logs True when that part of the head entry is null.
            if (CLoadCharacterManager.GetInstace.MemPlayerList[0].MemObjectData == null)
            {
                UnityEngine.Debug.Log((CLoadCharacterManager.GetInstace.MemPlayerList[0].MemObjectData == null).ToString());
            }

            if ((CLoadCharacterManager.GetInstace.MemPlayerList[0].MemObjectData as CPlayerCharacter) == null)
            {
                UnityEngine.Debug.Log((CLoadCharacterManager.GetInstace.MemPlayerList[0].MemObjectData as CPlayerCharacter == null).ToString());
            }

            if ((CLoadCharacterManager.GetInstace.MemPlayerList[0].MemObjectData as CPlayerCharacter).equipitemdata_ == null)
            {
                UnityEngine.Debug.Log((((CLoadCharacterManager.GetInstace.MemPlayerList[0].MemObjectData as CPlayerCharacter).equipitemdata_ == null)).ToString());
            }
            foreach (_stObjectItemData Equip in (CLoadCharacterManager.GetInstace.MemPlayerList[0].MemObjectData as CPlayerCharacter).equipitemdata_)
            {
                CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)Equip.itemcode_);

                if (item != null)
                {
                    CEquipItem equipitem = item as CEquipItem;

                    if (equipitem != null)
                    {
                        if (equipitem.MemEquipPart == CBaseItem.eEquipType.WEAPON)
                        {
                            weaponname = equipitem.MemItem3DName;
                        }
                        else if (equipitem.MemEquipPart == CBaseItem.eEquipType.ARMOR)
                        {
                            armorname = equipitem.MemItem3DName;
                        }
                    }
                }
            }

            yield return StartCoroutine(LoadCharacter(CLoadCharacterManager.GetInstace.MemPlayerList[0].MemObjectData.MemObjectCode, armorname, weaponname));

            // During a dungeon move the head is neither spawned nor removed, so the next run tries
            // it again.
            if (CLoadAssetBundle.GetInstance.DungeonMoveFlag == false)
            {
                if (CLoadCharacterManager.GetInstace.MemPlayerList.Count > 0)
                {
                    yield return StartCoroutine(CreateCharacter(CLoadCharacterManager.GetInstace.MemPlayerList[0]));
                }
            }

            yield return new WaitForSeconds(0.2f);

            if (CLoadCharacterManager.GetInstace.MemPlayerList.Count > 0)
            {
                // Clearing the flag before the new run starts lets that run pass its own check.
                MemPlayerLoadFlag = false;

                StartCoroutine(CreatePlayer());
            }
            else if (CLoadCharacterManager.GetInstace.MemPlayerList.Count == 0)
            {
                MemPlayerLoadFlag = false;
            }
        }
        else
        {
            // The flag is cleared only when the list is empty; while another run holds it with
            // entries left, it stays set.
            if (CLoadCharacterManager.GetInstace.MemPlayerList.Count == 0)
            {
                MemPlayerLoadFlag = false;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Android only: schedules a notification through the Java alarm receiver class, passing the
    /// enum id and time_ truncated to an int.
    /// </summary>
    private void SendStartPushAlram(ePUSH_STATE_IN_GAME type_, string name_, string title_, string label_, double time_)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jc = new AndroidJavaObject("com.macaronics.notification.AlarmReceiver");
            jc.CallStatic("startAlarm", (int)type_, name_, title_, label_, (int)time_);
        }
    }
    
    /// <summary>
    /// Cancels by the same enum id that was used to start the alarm.
    /// </summary>
    private void SendCancelPushAlram(ePUSH_STATE_IN_GAME type_)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject jc = new AndroidJavaObject("com.macaronics.notification.AlarmReceiver");
            jc.CallStatic("CancelAlarm", (int)type_);
        }
    }
}
