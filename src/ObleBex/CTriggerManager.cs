/*
 * Holds the shared trigger progress state and owns every action trigger built from the map data.
 * MemID is a 32-bit set in which bit 0 marks being in a dungeon and trigger ID n is stored at bit
 * 32 - n. Triggers test it with And and mark IDs through SetTriggerID, and it can be packed to or
 * loaded from a uint. Init must run after the map data is loaded; it creates one trigger per
 * ActionTriggerData entry according to its Type. FrameMove then updates each live trigger and
 * drops those that reach Destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObleBex;


namespace ObleBex
{
    public class CTriggerManager
    {
        private const int MAX_ID = 32;

        private bool MemSkip;

        public bool MemActionTrigger;

        public bool MemIsBattle;
        
        public Camera MemGUI;

        public Camera MemMain;

        public Camera MemNickCam;

        public int MemGuiCulling;

        public int MemMainCulling;

        public int MemNickCulling;

        public BitArray MemID = new BitArray(32);

        public bool MemQuestClearFlag;

        public int MemQuestClearCode;

        public IActionTrigger[] MemTriggerDB;

        private static CTriggerManager MyInstance = null;
        public static CTriggerManager GetInstance
        {
            get
            {
                // The single instance is created on first access with all 32 bits cleared.
                if (CTriggerManager.MyInstance == null)
                {
                    CTriggerManager.MyInstance = new CTriggerManager();
                    CTriggerManager.MyInstance.MemID.SetAll(false);
                }
                return CTriggerManager.MyInstance;
            }
        }

        public void Init()
        {
            this.MemActionTrigger = false;
            this.MemID.SetAll(false);
            this.MemIsBattle = false;

            // If several cameras are named Camera, the last one in Camera.allCameras wins. Only
            // enabled cameras appear in that list.
            foreach (Camera cam in Camera.allCameras)
            {
                if (cam.name == "Camera")
                {
                    this.MemGUI = cam;
                }
            }
            int trigger_count = CMapDataManager.GetInstance.MemObjDB["ActionTriggerData"].Count;
            this.MemTriggerDB = new IActionTrigger[trigger_count];
            for (int i = 0; i < trigger_count; i++)
            {
                ActionTriggerData data =
                    CMapDataManager.GetInstance.MemObjDB["ActionTriggerData"][i] as ActionTriggerData;
                // Type picks the trigger class. A Type outside 0 to 16 leaves the slot null, and
                // the next line then throws.
                switch (data.Type)
                {
                    case 0:
                        MemTriggerDB[i] = new CActionTrigger();
                        break;
                    case 1:
                        MemTriggerDB[i] = new CMoveActTrigger();
                        break;
                    case 2:
                        MemTriggerDB[i] = new CAnimationActTrigger();
                        break;
                    case 3:
                        MemTriggerDB[i] = new CQuestActTrigger();
                        break;
                    case 4:
                        MemTriggerDB[i] = new CBattleActTrigger();
                        break;
                    case 5:
                        MemTriggerDB[i] = new CTalkActTrigger();
                        break;
                    case 6:
                        MemTriggerDB[i] = new CMaterialActTrigger();
                        break;
                    case 7:
                        MemTriggerDB[i] = new CVisibleActTrigger();
                        break;
                    case 8:
                        MemTriggerDB[i] = new CMoveZoneActTrigger();
                        break;
                    case 9:
                        MemTriggerDB[i] = new CSetPosActTrigger();
                        break;
                    case 10:
                        MemTriggerDB[i] = new CWaitSkipActTrigger();
                        break;
                    case 11:
                        MemTriggerDB[i] = new CCameraSettingTrigger();
                        break;
                    case 12:
                        MemTriggerDB[i] = new CLookAtTrigger();
                        break;
                    case 13:
                        MemTriggerDB[i] = new CFadeInOutTrigger();
                        break;
                    case 14:
                        MemTriggerDB[i] = new CCheckTrigger();
                        break;
                    case 15:
                        MemTriggerDB[i] = new CStartTrigger();
                        break;
                    case 16:
                        MemTriggerDB[i] = new CEndTrigger();
                        break;
                }
                MemTriggerDB[i].MemNowTime = 0f;
                MemTriggerDB[i].MemData = data;
                // CheckID is a comma list of the trigger IDs this trigger waits for. For example,
                // "3,5" sets bits 29 and 27 of its MemCheckID and leaves MemIndex at 5. int.Parse
                // throws on an empty or non-numeric item.
                string check = data.CheckID.Trim();
                string[] check_ids = check.Split(new char[]
                {
                    ','
                });
                string[] array = check_ids;
                for (int j = 0; j < array.Length; j++)
                {
                    string id = array[j];
                    int idx = int.Parse(id);
                    this.MemTriggerDB[i].SetID(idx, true);
                }
            }
        }

        public uint ToUInt()
        {
            // BitArray.CopyTo puts bit 0 in the low bit of byte 0. Read with BitConverter on a
            // little-endian platform, bit k becomes value bit k, so the dungeon flag plus ID 1
            // gives 0x80000001.
            byte[] byte4 = new byte[4];
            this.MemID.CopyTo(byte4, 0);
            return BitConverter.ToUInt32(byte4, 0);
        }

        public uint ToUInt(int addId_)
        {
            // Works on a copy, so MemID is unchanged. The result is MemID with ID addId_ added and
            // the dungeon flag cleared.
            BitArray check = new BitArray(this.MemID);
            check.Set(32 - addId_, true);
            check.Set(0, false);
            byte[] byte4 = new byte[4];
            check.CopyTo(byte4, 0);
            return BitConverter.ToUInt32(byte4, 0);
        }

        public void SetBuff(uint buff_, bool inDungeon_)
        {
            byte[] numArray = BitConverter.GetBytes(buff_);
            this.MemID = new BitArray(numArray);
            // A zero value leaves all bits clear, so the dungeon flag is false whatever inDungeon_
            // says. For any other value, bit 0 is overwritten by inDungeon_.
            if (0u < buff_)
            {
                this.MemID.Set(0, inDungeon_);
            }
        }

        public bool And(BitArray check_)
        {
            // BitArray.And changes the array it is called on, hence the copy. It also throws
            // unless check_ has the same 32-bit length.
            BitArray check = new BitArray(this.MemID);
            BitArray id_check = check.And(check_);
            // Bit i passes when check_[i] is clear or MemID has it too, so the result is true only
            // if every ID bit in check_ is set in MemID; bit 0 is skipped. Example: check_ holds
            // IDs 3 and 5 and MemID holds only 3, so the result is false. A check_ with no bits
            // passes.
            for (int i = 1; i < 32; i++)
            {
                if (id_check[i] != check_[i])
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsInDungeon()
        {
            return this.MemID.Get(0);
        }

        public bool SetTriggerID(int id_)
        {
            // Returns true only when the ID is newly set, and setting any ID clears the dungeon
            // flag. ID 3 maps to bit 29. An id_ above 32 makes Set throw, and 32 lands on bit 0.
            if (0 < id_ && !this.MemID.Get(32 - id_))
            {
                this.MemID.Set(32 - id_, true);
                this.MemID.Set(0, false);
                return true;
            }
            return false;
        }

        public bool IsTriggerID(int id_)
        {
            // id_ must be 1 to 32, otherwise Get throws; 32 reads the dungeon flag.
            if (this.MemID.Get(32 - id_))
            {
                return true;
            }
            return false;
        }

        public bool IsActionTrigger()
        {
            return this.MemActionTrigger;
        }

        public void SetBattle(bool battle_)
        {
            this.MemIsBattle = battle_;
        }

        public void FrameMove()
        {
            if (this.MemTriggerDB == null)
            {
                return;
            }
            // Slots whose trigger reached Destroy are nulled and skipped from then on. The array
            // keeps its length.
            for (int i = 0; i < this.MemTriggerDB.Length; i++)
            {
                if (this.MemTriggerDB[i] != null)
                {
                    if (!this.MemTriggerDB[i].IsDestroy())
                    {
                        this.MemTriggerDB[i].Update();
                    }
                    else
                    {
                        this.MemTriggerDB[i] = null;
                    }
                }
            }
        }

        public bool IsSkip()
        {
            return this.MemSkip;
        }

        public void EndSkip()
        {
            // Clears the skip flag and fades the screen back in. CWaitSkipActTrigger calls this
            // when it ends.
            this.MemSkip = false;
            CFadeInOutManager.GetInstance.FadeIn();
        }
    }
}
