/*
 * Holds the player's mercenaries in one shared dictionary keyed by pk and converts server
 * _stMercenaryData into CSoldierDataBase records. Callers can then update enchant, exp, level and
 * party slot in place. The class also keeps the active and passive skill lists, the rented friend
 * mercenary and a virtual friend that offers an NPC mercenary. VirtualFriendSetting loads those
 * entries once, and VirtualSoldierSetting then picks one by the player's NPC rent value. Three
 * stat methods compute HP, attack and defence from a mercenary definition, level and enchant, with
 * a different growth rule above level 30.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObleBex
{
   public class CSoldierDataBase
   {
      public uint pk_ = 0; // 고유 PK
      public ushort code_ = 0; // 고유 코드
      public ushort slot_ = 0; // 장착 유무
      public byte enchant_ = 0; // 강화 단계
      public long revivaltime = 0;
      public int exp = 0;
      public byte level = 0;
      public byte overbreak = 0;
      public byte enchantpoint = 0;

      public ushort itemcode1 = 0;
      public byte enchant1 = 0;
      public ushort itemcode2 = 0;
      public byte enchant2 = 0;

      public bool newSoldier = false;

      /// <summary>
      /// DataParsing leaves this default object in place, while ScrollDataParsing replaces it with
      /// the definition passed in.
      /// </summary>
      public CMercenaryBase mercenaryBase_ = new CMercenaryBase();
   }

   public class SoldierBaseData
   {
      /// <summary>
      /// Party slot numbers that CSoldierDataBase.slot_ holds; 0 is not in the party.
      /// </summary>
      public class eMercenaryPos
      {
         public const ushort Slot1 = 1;
         public const ushort Slot2 = 2;
         public const ushort Slot3 = 3;
      }

      private static SoldierBaseData Instance;

      public Dictionary<uint, CSoldierDataBase> MemMercenaryData = new Dictionary<uint, CSoldierDataBase>();
      public Dictionary<uint, CSoldierDataBase> MemBackUpMercenaryData = new Dictionary<uint, CSoldierDataBase>();

      private CSoldierDataBase MemSoldierData;
      private uint MemSoldierSlotPk = 0;

      private CFriendMercenary MemRentalFriendMercenary;
      private uint MemFriendData;
      private bool MemRentalOk;

      private int MemCount = 0;
      private byte MemVirtualFriendPk = 0;

      List<CSkillData> MemActiveSkill = new List<CSkillData>();
      List<CPassiveSkill> MemPassiveSkill = new List<CPassiveSkill>();

      CMyFriendData MemVirtualFriendSoldier = new CMyFriendData();
      List<CFriendMercenary> MemVirtualSolder = new List<CFriendMercenary>();
      List<CVirtualFriendData> MemVirtualFriend = new List<CVirtualFriendData>();

      /// <summary>
      /// Number of per-level growth steps counted once a mercenary passes MemBuildUpLevel; it
      /// equals MemBuildUpLevel - 1, so the two formula branches meet at level 30.
      /// </summary>
      int MemEnchantMaxLevel = 29;

      /// <summary>
      /// Level cap for normal growth; each level above it adds the MemLimit* stats instead of the
      /// MemLevel* stats.
      /// </summary>
      int MemBuildUpLevel = 30;

      public SoldierBaseData()
      {

      }

      public static SoldierBaseData GetInstance
      {
         get
         {
            if (Instance == null)
            {
               Instance = new SoldierBaseData();
            }
            return Instance;
         }
      }

      public void SetSoldierData(CSoldierDataBase data_)
      {
         MemSoldierData = data_;
      }

      public CSoldierDataBase GetSoldierData()
      {
         return MemSoldierData;
      }

      public void Add(_stMercenaryData Data_)
      {
         // An existing pk is replaced by a brand-new object, so references to the old record held
         // elsewhere do not see the update.
         if (true == MemMercenaryData.ContainsKey(Data_.pk_))
         {
            MemMercenaryData[Data_.pk_] = DataParsing(Data_);
         }
         else
         {
            MemMercenaryData.Add(Data_.pk_, DataParsing(Data_));
         }
      }

      /// <summary>
      /// Only replaces an entry whose pk is already stored; an unknown pk returns false and nothing
      /// is inserted.
      /// </summary>
      public bool Renewal(CSoldierDataBase data_)
      {
         if (true == MemMercenaryData.ContainsKey(data_.pk_))
         {
            MemMercenaryData[data_.pk_] = data_;
            return true;
         }

         return false;
      }

      public void ScrollAdd(_stMercenaryData Data_, CMercenaryBase soldata_, bool newitem_)
      {
         if (true == MemMercenaryData.ContainsKey(Data_.pk_))
         {
            MemMercenaryData[Data_.pk_] = ScrollDataParsing(Data_, soldata_, newitem_);
         }
         else
         {
            MemMercenaryData.Add(Data_.pk_, ScrollDataParsing(Data_, soldata_, newitem_));
         }
      }

      public CSoldierDataBase DataParsing(_stMercenaryData data_)
      {
         // Item codes, their enchants and newSoldier are not copied and keep their defaults of 0
         // and false.
         CSoldierDataBase data = new CSoldierDataBase();
         data.pk_ = data_.pk_;
         data.code_ = data_.code_;
         data.slot_ = data_.slot_;
         data.enchant_ = data_.enchant_;
         data.exp = data_.exp;
         data.level = data_.level;
         data.revivaltime = data_.revivaltime;
         data.overbreak = data_.overbreak;
         data.enchantpoint = data_.enchantpoint;
         return data;
      }

      public CSoldierDataBase ScrollDataParsing(_stMercenaryData data_, CMercenaryBase soldata_, bool newSoldier_)
      {
         CSoldierDataBase data = new CSoldierDataBase();
         data.pk_ = data_.pk_;
         data.code_ = data_.code_;
         data.slot_ = data_.slot_;
         data.enchant_ = data_.enchant_;
         data.revivaltime = data_.revivaltime;
         data.exp = data_.exp;
         data.level = data_.level;
         data.overbreak = data_.overbreak;
         data.enchantpoint = data_.enchantpoint;
         data.newSoldier = newSoldier_;

         data.mercenaryBase_ = soldata_;
         // Parsing has side effects: a soldier with a non-zero slot is registered with
         // cRegistSoldier, and the inventory new-marker is updated on every call.
         if (0 != data.slot_)
         {
            cRegistSoldier.GetInstance.SetData(data);
         }
         CGUIInventoryMngr.GetInstance.InventoryNewHide(newSoldier_);
         return data;
      }

      public CSoldierDataBase FindSoldierDataCount(int count_)
      {

         // Returns the count_-th record in the dictionary's enumeration order, or null when count_
         // is negative or not below the count.
         for (int i = 0; i < MemMercenaryData.Values.Count; ++i)
         {
            if (count_ == i)
            {
               return MemMercenaryData.Values.ElementAt(i);
            }
         }

         return null;
      }

      public void Search()
      {
         for (int i = 0; i < MemMercenaryData.Values.Count; ++i)
         {
         }
      }

      private void MercenaryDataBackUp()
      {
         if (null != MemBackUpMercenaryData)
         {
            MemBackUpMercenaryData.Clear();
         }

         foreach (KeyValuePair<uint, CSoldierDataBase> cardData_ in MemMercenaryData)
         {
            MemBackUpMercenaryData.Add(cardData_.Key, cardData_.Value);
         }
      }

      public int CardCount()
      {
         return MemMercenaryData.Values.Count;
      }

      public CSoldierDataBase LoadCardData(uint pk_)
      {
         CSoldierDataBase tempdata;

         // An unknown pk gives null.
         if (false == MemMercenaryData.ContainsKey(pk_))
            return null;

         tempdata = MemMercenaryData[pk_];

         return tempdata;
      }


      public void Delete(uint cardpk_)
      {
         MemMercenaryData.Remove(cardpk_);
      }

      //Enchant,Exchange Update
      public void CardEnchantReward(uint pk_, byte enchant)
      {
         // These update methods change the stored object in place and silently ignore an unknown
         // pk.
         if (MemMercenaryData.ContainsKey(pk_))
         {
            MemMercenaryData[pk_].enchant_ = enchant;
         }
      }

      public void CardEnchantPoint(uint pk_, byte point_)
      {
         if (MemMercenaryData.ContainsKey(pk_))
         {
            MemMercenaryData[pk_].enchantpoint = point_;
         }
      }

      //Exp
      public void CardExpChange(uint pk_, int exp_)
      {
         if (MemMercenaryData.ContainsKey(pk_))
         {
            MemMercenaryData[pk_].exp = exp_;
         }
      }

      //LevelUp
      public void CardLevelup(uint pk_, byte level_, int exp_)
      {
         // Level and exp are set together; exp_ replaces the stored value rather than adding to
         // it.
         if (MemMercenaryData.ContainsKey(pk_))
         {
            MemMercenaryData[pk_].level = level_;
            MemMercenaryData[pk_].exp = exp_;
         }
      }

      //Slot 
      public CSoldierDataBase FindSoldierSlot(ushort slot_)
      {
         // Slot 0 means not in the party, so it never matches; otherwise the first soldier in that
         // slot is returned, or null.
         if (0 == slot_)
            return null;

         return MemMercenaryData.Values.FirstOrDefault(p => p.slot_ == slot_);
      }

      public void SlotChange(uint pk_, int slot_)
      {
         // The indexer throws KeyNotFoundException for an unknown pk. No occupancy check is made,
         // unlike in EquipSlotChange.
         if (MemMercenaryData[pk_] != null)
         {
            MemMercenaryData[pk_].slot_ = (ushort)slot_;
         }
      }

      public void EquipSlotChange(uint pk_, int slot_)
      {
         if (MemMercenaryData[pk_] != null)
         {
            // Every soldier is scanned, pk_ included. If slot_ is already held by anyone, the slot
            // is left unchanged.
            bool already_ = false;

            foreach (KeyValuePair<uint, CSoldierDataBase> data_ in MemMercenaryData)
            {
               if (data_.Value.slot_ == slot_)
               {
                  already_ = true;
               }
            }

            if (!already_)
            {
               MemMercenaryData[pk_].slot_ = (ushort)slot_;
            }
         }
      }

      public Dictionary<ushort, uint> GetEquipSoldier()
      {
         Dictionary<ushort, uint> temp_ = new Dictionary<ushort, uint>();
         temp_.Clear();

         foreach (KeyValuePair<uint, CSoldierDataBase> data_ in MemMercenaryData)
         {
            // Only party slots 1 to 3 are recorded, each mapped to the mercenary definition's
            // MemTextureNumber. The first soldier met per slot wins.
            CMercenaryBase tid = COtherXMLParser.GetInstance.GetMercenaryData(data_.Value.code_);
            if (1 == data_.Value.slot_)
            {
               if (false == temp_.ContainsKey(data_.Value.slot_))
               {
                  temp_.Add(data_.Value.slot_, tid.MemTextureNumber);
               }
            }

            if (2 == data_.Value.slot_)
            {
               if (false == temp_.ContainsKey(data_.Value.slot_))
               {
                  temp_.Add(data_.Value.slot_, tid.MemTextureNumber);
               }
            }

            if (3 == data_.Value.slot_)
            {
               if (false == temp_.ContainsKey(data_.Value.slot_))
               {
                  temp_.Add(data_.Value.slot_, tid.MemTextureNumber);
               }
            }
         }

         return temp_;
      }

      public void SendSoldierDatatypeTwo(uint pk_, byte slot_)
      {
         ServerNet.Protocol.Tcp.X2G_IT_CARD_EQUIP_UPDATE_REQ pkg;
         pkg = new ServerNet.Protocol.Tcp.X2G_IT_CARD_EQUIP_UPDATE_REQ();
         // Builds and sends the equip update request and starts the packet check under its name.
         // Local MemMercenaryData is not changed here.
         pkg.Initialize();

         pkg.pk = pk_;
         pkg.slot = slot_;

         AsyncSocketSampleApp.FrmClient.GetInstance.SendGamePacket<ServerNet.Protocol.Tcp.X2G_IT_CARD_EQUIP_UPDATE_REQ>(PACKET.X2G_IT_CARD_EQUIP_UPDATE_REQ, pkg);
         AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckStart("X2G_IT_CARD_EQUIP_UPDATE_REQ");

         CNGUIMngr.GetInstance.OpenSmallLoad();
      }

      //-------------------------------------
      //-- Mercenary Rental System
      public void SetSoldierSlotPk(uint pk_)
      {
         MemSoldierSlotPk = pk_;
      }
      public uint GetSoldierSlotPk()
      {
         return MemSoldierSlotPk;
      }

      //-------------------------------------
      //-- Mercenary Rental System

      public void SetRentalFriendMercenary(CFriendMercenary data_)
      {
         MemRentalFriendMercenary = data_;
      }
      public CFriendMercenary GetRentalFriendMercenary()
      {
         return MemRentalFriendMercenary;
      }

      public void SetFriendData(uint pk_)
      {

      }

      public uint GetFriendData()
      {
         return MemFriendData;
      }

      public void SetRentalOk(bool state_)
      {
         MemRentalOk = state_;
      }

      public bool GetRentalOk()
      {
         return MemRentalOk;
      }

      /// <summary>
      /// Returns the live list, so callers' additions and removals change this manager's state.
      /// </summary>
      public List<CSkillData> GetActiveSkill()
      {
         return MemActiveSkill;
      }

      /// <summary>
      /// Replaces the list reference itself; a list obtained earlier from GetActiveSkill is no
      /// longer the one stored.
      /// </summary>
      public void SetActiveSkill(List<CSkillData> data_)
      {
         MemActiveSkill = data_;
      }

      public void ActiveSkillAdd(CSkillData data_)
      {
         MemActiveSkill.Add(data_);
      }

      public void ActiveSkillClear()
      {
         MemActiveSkill.Clear();
      }

      public List<CPassiveSkill> GetPassiveSkill()
      {
         return MemPassiveSkill;
      }

      public void SetPassiveSkill(List<CPassiveSkill> data_)
      {
         MemPassiveSkill = data_;
      }

      public void PassiveSkillAdd(CPassiveSkill data_)
      {
         MemPassiveSkill.Add(data_);
      }

      public void PassiveSkillClear()
      {
         MemPassiveSkill.Clear();
      }

      public CMyFriendData GetVirtualFriendSoldier()
      {
         return MemVirtualFriendSoldier;
      }

      public void SetVirtualFriendPk(byte pk_)
      {
         MemVirtualFriendPk = pk_;
      }

      public byte GetVirtualFriendPk()
      {
         return MemVirtualFriendPk;
      }

      //-- 가상 친구 용병 셋팅
      public void VirtualFriendSetting()
      {
         // An NPC rent value of 0 drops the virtual friend entirely, and VirtualSoldierSetting
         // then does nothing.
         if(CPlayerManager.GetInstance.MyPlayerData.GetNpcMerrentCheck() == 0)
         {
            MemVirtualFriendSoldier = null;
            return;
         }

         // The XML entries are loaded only once. Later calls just recreate the virtual friend when
         // it was set to null.
         if(MemVirtualFriend.Count != 0)
         {
            if(MemVirtualFriendSoldier == null)
            {
               MemVirtualFriendSoldier = new CMyFriendData();
               MemVirtualFriendSoldier.VirtualFriendDataSetting();
            }
            return;
         }

         MemVirtualFriend.Clear();
         MemVirtualSolder.Clear();

         MemVirtualFriendSoldier = new CMyFriendData();

         MemVirtualFriend = COtherXMLParser.GetInstance.GetVirtualFriendData();

         MemVirtualFriendSoldier.VirtualFriendDataSetting();

         // One CFriendMercenary is added per entry, so MemVirtualSolder[i] stays index-aligned
         // with MemVirtualFriend[i]; VirtualSoldierSetting relies on this.
         for(int i = 0; MemVirtualFriend.Count > i; ++i)
         {
            CFriendMercenary soldierData = new CFriendMercenary();

            soldierData.VirtualFrienDataSetting(MemVirtualFriend[i]);
            if(soldierData == null)
                continue;

            MemVirtualSolder.Add(soldierData);
         }
      }

      //-- 가상 용병 셋팅
      public void VirtualSoldierSetting()
      {
         //-- 0이면 빼버리는걸로.
         MemCount = CPlayerManager.GetInstance.MyPlayerData.GetNpcMerrentCheck();
         // Expects VirtualFriendSetting to have run with the same non-zero value, so that
         // MemVirtualFriendSoldier is not null.
         if(MemCount == 0)
         {
            return;
         }

         MemVirtualFriendSoldier.MercenaryList.Clear();

         // The first soldier whose entry's MemSoldierDay equals the rent value becomes the only
         // mercenary offered, and its name becomes the friend's nickname. If none matches, the
         // list stays empty.
         for(int i = 0; MemVirtualSolder.Count > i; ++i)
         {
            if(MemCount == MemVirtualFriend[i].MemSoldierDay)
            {
               MemVirtualFriendSoldier.MemFriendNick = MemVirtualSolder[i].MemMercenary.MemName;
               MemVirtualFriendSoldier.MercenaryList.Add(MemVirtualSolder[i]);
               break;
            }
         }
      }

      public int SoldierEnchantHp(CMercenaryBase mercenaryBase_, byte level_, byte enchant_)
      {
         int hq_ = 0;

         // Example: MemHp 100, MemLevelHP 10, MemEnchantHP 5, MemLimitHp 3 and enchant 2. Level 30
         // gives 100 + 10*29 + 5*2 = 400. Level 32 gives 100 + 10*29 + 3*2 + 5*2 = 406.
         if (level_ <= MemBuildUpLevel)
         {
            hq_ = (int)mercenaryBase_.MemHp + ((int)mercenaryBase_.MemLevelHP * (level_ - 1)) + ((int)mercenaryBase_.MemEnchantHP * enchant_);
         }
         else if (level_ > MemBuildUpLevel)
         {
            hq_ = (int)mercenaryBase_.MemHp + ((int)mercenaryBase_.MemLevelHP * MemEnchantMaxLevel) + (int)mercenaryBase_.MemLimitHp * (level_ - MemBuildUpLevel) + ((int)mercenaryBase_.MemEnchantHP * enchant_);
         }
         return hq_;
      }

      public int SoldierEnchantAttack(CMercenaryBase mercenaryBase_, byte level_, byte enchant_)
      {
         int hq_ = 0;
         // Uses the same two-branch rule as SoldierEnchantHp, with the attack fields.
         if (level_ <= MemBuildUpLevel)
         {
            hq_ = ((int)mercenaryBase_.MemAttack) + (mercenaryBase_.MemLevelAttack * (level_ - 1)) + ((int)mercenaryBase_.MemEnchantAttack * enchant_);
         }
         else if (level_ > MemBuildUpLevel)
         {
            hq_ = ((int)mercenaryBase_.MemAttack) + (mercenaryBase_.MemLevelAttack * MemEnchantMaxLevel) + (int)mercenaryBase_.MemLimitAttack * (level_ - MemBuildUpLevel) + ((int)mercenaryBase_.MemEnchantAttack * enchant_);
         }
         return hq_;
      }

      public int SoldierEnchantDefense(CMercenaryBase mercenaryBase_, byte level_, byte enchant_)
      {
         int hq_ = 0;

         // Uses the same two-branch rule as SoldierEnchantHp, with the defence fields.
         if (level_ <= MemBuildUpLevel)
         {
            hq_ = (int)mercenaryBase_.MemDefense + ((int)mercenaryBase_.MemLevelDefense * (level_ - 1)) + ((int)mercenaryBase_.MemEnchantDefense * enchant_);
         }
         else if (level_ > MemBuildUpLevel)
         {
            hq_ = (int)mercenaryBase_.MemDefense + ((int)mercenaryBase_.MemLevelDefense * MemEnchantMaxLevel) + (int)mercenaryBase_.MemLimitDefence * (level_ - MemBuildUpLevel) + ((int)mercenaryBase_.MemEnchantDefense * enchant_);
         }
         return hq_;
      }

   }
}
