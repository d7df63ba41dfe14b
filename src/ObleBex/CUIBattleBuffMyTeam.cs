/*
 * Drives the battle screen's buff icons. Each team object maps up to four named UI children to
 * slot objects, each slot owns eight icon holders named buff0 to buff7, and each holder shows,
 * hides or pulses one UITexture. Callers address a slot by index and a buff by their own id. The
 * slot gives each new buff the next position, shows it on an icon while that position is below
 * eight, and keeps a record for every position so buffs past the eighth are still tracked. Ending
 * a buff shifts every later buff one position forward, copying icon and record state so the icons
 * stay packed from position 0. Pulses advance only when Update is called down through team, slot
 * and icon, and each call steps by Time.deltaTime; a separate class spawns floating buff and
 * debuff text and slides it upward with iTween.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// One buff icon. It wraps the UITexture on its child and keeps a colour, a flash flag and a
    /// fade state (0 idle, 1 fading in, 2 fading out) that Update steps through. Alpha 0 hides the
    /// icon and alpha 1 shows it.
    /// </summary>
    public class CUIBattleBuffData
    {
        UITexture MemBuffTex;
        /// <summary>
        /// Starts fully transparent, so an icon stays hidden until SetTexture or FormerSetting
        /// gives it alpha.
        /// </summary>
        Color MemColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        bool MemIsFlash;
        int MemTimeState;
        /// <summary>
        /// Seconds for one full fade. Update moves alpha by deltaTime / 0.5, so a fade-out followed
        /// by a fade-in takes one second.
        /// </summary>
        float MemTimeUpdate = 0.5f;

        public CUIBattleBuffData()
        {
            MemColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            MemTimeState = 0;
            MemIsFlash = false;
        }

        /// <summary>
        /// Hides the icon on texture 0. MemColor is reset even when no texture is bound, but in
        /// that case the state and the flash flag keep their old values.
        /// </summary>
        public void DefaultSetting()
        {
            MemColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            if (null == MemBuffTex)
                return;
            MemBuffTex.sellectTextureNum = 0;
            MemBuffTex.color = MemColor;
            MemTimeState = 0;
            MemIsFlash = false;
        }
        /// <summary>
        /// child_ must carry a UITexture, because the result is used without a null check. The icon
        /// starts hidden on texture 0.
        /// </summary>
        public void Init(Transform child_)
        {
            MemBuffTex = child_.GetComponent<UITexture>();
            MemBuffTex.sellectTextureNum = 0;
            MemBuffTex.color = MemColor;
        }

        /// <summary>
        /// Copies a whole icon state in one step; Sort uses it to move the next position's state
        /// into this one. The colour reaches the texture at once, so a copied mid-fade alpha shows
        /// immediately.
        /// </summary>
        public void FormerSetting(int texnum_, bool isflash_, Color color_, int state_)
        {
            MemBuffTex.sellectTextureNum = texnum_;
            MemIsFlash = isflash_;
            MemColor = color_;
            MemTimeState = state_;
            MemBuffTex.color = MemColor;
        }

        /// <summary>
        /// Shows the texture at full alpha and stops any flashing. The fade state is left as it
        /// was.
        /// </summary>
        public void SetTexture(int texnum_)
        {
            MemBuffTex.sellectTextureNum = texnum_;
            MemColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            MemBuffTex.color = MemColor;
            MemIsFlash = false;
        }

        public int GetTexture()
        {
            return MemBuffTex.sellectTextureNum ;
        }
        /// <summary>
        /// State 2 makes the pulse start by fading out from the current alpha. Nothing changes on
        /// screen until the next Update writes the colour.
        /// </summary>
        public void FlashTexture()
        {
            MemTimeState = 2;
            MemIsFlash = true;
        }

        /// <summary>
        /// Same reset as DefaultSetting, but without the null check, so a texture must be bound.
        /// </summary>
        public void EndTexture()
        {
            MemColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            MemBuffTex.sellectTextureNum = 0;
            MemBuffTex.color = MemColor;
            MemTimeState = 0;
            MemIsFlash = false;
        }

        public bool GetIsFlash()
        {
            return MemIsFlash;
        }

        public Color GetColor()
        {
            return MemColor;
        }

        public int GetState()
        {
            return MemTimeState;
        }

        /// <summary>
        /// State 2 lowers alpha until it reaches 0 and then flips to 1; state 1 raises it until 1
        /// and flips back. Example: at 60 frames per second deltaTime is about 0.0167, so alpha
        /// moves about 0.033 per call and one fade takes about 30 calls. Alpha is clamped before
        /// each flip, so overshoot never reaches the texture.
        /// </summary>
        public void Update()
        {
            if (false == MemIsFlash)
                return;
            // Only states 1 and 2 have behaviour. States 3 to 10 pass this check and then do
            // nothing.
            if (MemTimeState < 1 || 10 < MemTimeState)
                return;
            if (MemTimeState == 1)
            {
                MemColor.a += Time.deltaTime / MemTimeUpdate;

                if (1.0f <= MemColor.a)
                {
                    MemTimeState = 2;
                    MemColor.a = 1.0f;
                }
                MemBuffTex.color = MemColor;
            }
            else if(2 == MemTimeState)
            {
                MemColor.a -= Time.deltaTime / MemTimeUpdate;
                if (MemColor.a <= 0.0f)
                {
                    MemTimeState = 1;
                    MemColor.a = 0.0f;
                }
                MemBuffTex.color = MemColor;                
            }
        }
        /// <summary>
        /// Only drops the reference. The UITexture itself stays in the scene.
        /// </summary>
        public void Destroy()
        {
            MemBuffTex = null;
        }
    };


    /// <summary>
    /// Allied side. It holds up to four slots, one per named child, and the battle code reaches
    /// them by index 0 to 3, which equals the key in td.
    /// </summary>
    public class CUIBattleBuffMyTeam
    {
		/// <summary>
		/// Maps child names to slot indices. For any other name Init returns false and adds
		/// nothing.
		/// </summary>
		private static Dictionary<string, int> td = new Dictionary<string, int>(4){{"MySlotBuff",0},{"SoldierSlot0Buff",1},{"SoldierSlot1Buff",2},{"SoldierSlot2Buff",3}};

		List<CUIBattleBuffMyTeamSlot> MemData = new List<CUIBattleBuffMyTeamSlot>();
        public CUIBattleBuffMyTeam()
        {}

		/// <summary>
		/// A slot is appended and then read back by key, so the index matches only when the names
		/// arrive in key order 0, 1, 2, 3. For example, SoldierSlot0Buff arriving first makes
		/// MemData[1] out of range. AllClearTexture and Update index all four slots, so all four
		/// must be set up before either runs.
		/// </summary>
		public bool Init(Transform child_)
        {
			int key;
			if (td.TryGetValue(child_.name, out key)) {
				switch (key) {
					case(0): MemData.Add(new CUIBattleBuffMyTeamSlot()); MemData[0].Init(child_); return true;
					case(1): MemData.Add(new CUIBattleBuffMyTeamSlot()); MemData[1].Init(child_); return true;
					case(2): MemData.Add(new CUIBattleBuffMyTeamSlot()); MemData[2].Init(child_); return true;
					case(3): MemData.Add(new CUIBattleBuffMyTeamSlot()); MemData[3].Init(child_); return true;
				}
			}
			return false;
        }
        public void SetAllEnable(bool isenable_)
        {
            for (int i = 0; i < MemData.Count; i++)
            {
                MemData[i].SetEnable(isenable_);
            }
        }

        /// <summary>
        /// id_ picks the slot. buffid_ is the caller's id for the buff and must not already be
        /// active in that slot.
        /// </summary>
        public void SetTexture(int id_, int buffid_, int texnum_)
        {
            MemData[id_].SetTexture(buffid_, texnum_);
        }
        public void FlashTexture(int id_, int buffid_)
        {
            MemData[id_].FlashTexture(buffid_);
        }
        public void EndTexture(int id_,int buffid_)
        {
            MemData[id_].EndTexture(buffid_);
        }
        public void ClearTexture(int id_)
        {
            MemData[id_].ClearData();
        }
        public void AllClearTexture()
        {
            MemData[0].ClearData();
            MemData[1].ClearData();
            MemData[2].ClearData();
            MemData[3].ClearData();
        }
        public void Update()
        {
            MemData[0].Update();
            MemData[1].Update();
            MemData[2].Update();
            MemData[3].Update();
        }
        /// <summary>
        /// Leaves MemData null, so this object can't be used again afterwards.
        /// </summary>
        public void Destroy()
        {
            if (null != MemData)
            {
                foreach (CUIBattleBuffMyTeamSlot i in MemData)
                {
                    if (null == i)
                        continue;
                    i.Destroy();
                }
                MemData.Clear();
                MemData = null;
            }
        }
    };


    /// <summary>
    /// Record kept for each position of a slot: texture number, colour, flash flag and fade state.
    /// Positions 8 and up have no icon, so this record is their only state, and Sort shifts these
    /// records together with the icons.
    /// </summary>
    public class CUIBattleBuffData_Mini
    {
        /// <summary>
        /// Starts opaque white, while DefaultSetting and EndTexture set alpha 0.
        /// </summary>
        public Color MemColor = Color.white;
        public bool MemIsFlash = false;
        public int MemTexNum = 0;
        public int MemTimeState = 0;
        public void SetData(int texnum_)
        {
            MemTexNum = texnum_;
        }

        public void FlashTexture()
        {
            // Only marks the record. Nothing animates it, so its alpha stays fixed until it is
            // handed to an icon.
            MemTimeState = 2;
            MemIsFlash = true;
        }

        public void EndTexture()
        {
            MemColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            MemTimeState = 0;
            MemIsFlash = false;
        }
        public void FormerSetting(int texnum_, bool isflash_, Color color_, int state_)
        {
            MemTexNum = texnum_;
            MemIsFlash = isflash_;
            MemColor = color_;
            MemTimeState = state_;
        }
        public void DefaultSetting()
        {
            MemColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            MemTexNum = 0;
            MemTimeState = 0;
            MemIsFlash = false;
        }
    }
    /// <summary>
    /// One unit's row of eight icons, plus bookkeeping for any number of active buffs. Positions
    /// run from 0 with no gaps, and a buff's position is its icon index when it is below 8.
    /// </summary>
    public class CUIBattleBuffMyTeamSlot
    {
        /// <summary>
        /// Number of active buffs. This is also the position the next SetTexture uses.
        /// </summary>
        int MemInputCount = 0;
        GameObject MemRoot;
        List<CUIBattleBuffData> MemData = new List<CUIBattleBuffData>();
        /// <summary>
        /// Buff id to position.
        /// </summary>
        Dictionary<int, int> MemSlotData = new Dictionary<int, int>();
        /// <summary>
        /// Position to record. Entries are overwritten or reset, but only ClearData removes them.
        /// </summary>
        Dictionary<int, CUIBattleBuffData_Mini> MemSlotData_texture = new Dictionary<int, CUIBattleBuffData_Mini>();

        public CUIBattleBuffMyTeamSlot()
        {
        }

        /// <summary>
        /// Requires direct children named buff0 to buff7, each with a UITexture, because the
        /// FindChild results are passed on unchecked. Update indexes all eight icons and skips only
        /// while this list is still empty.
        /// </summary>
        public bool Init(Transform child_)
        {
            for (int i = 0; i < 8; i++)
            {
                MemData.Add(new CUIBattleBuffData());
            }
            MemData[0].Init(child_.FindChild("buff0"));
            MemData[1].Init(child_.FindChild("buff1"));
            MemData[2].Init(child_.FindChild("buff2"));
            MemData[3].Init(child_.FindChild("buff3"));
            MemData[4].Init(child_.FindChild("buff4"));
            MemData[5].Init(child_.FindChild("buff5"));
            MemData[6].Init(child_.FindChild("buff6"));
            MemData[7].Init(child_.FindChild("buff7"));
            MemRoot = (child_ as Transform).gameObject;
            return true;
        }
        public void SetEnable(bool isenable_)
        {
            MemRoot.SetActive(isenable_);
        }

        /// <summary>
        /// Places the buff at the next position. A ninth or later buff gets no icon, but it still
        /// gets a record and a map entry, so ending an earlier buff can later pull it onto icon 7.
        /// Example: with 8 active buffs, a new one takes position 8, only MemSlotData_texture[8]
        /// holds its texture, and MemInputCount becomes 9.
        /// </summary>
        public void SetTexture(int buffid_, int texnum_)
        {
            if (MemInputCount < 8)
            {
                MemData[MemInputCount].SetTexture(texnum_);
            }
            
            CUIBattleBuffData_Mini value = new CUIBattleBuffData_Mini();
            value.SetData(texnum_);
            // Dictionary.Add throws ArgumentException when buffid_ is already active in this slot.
            MemSlotData.Add(buffid_, MemInputCount);

            // A record can remain at this position from a buff that was ended and shifted away, so
            // it is replaced instead of added twice.
            if (MemSlotData_texture.ContainsKey(MemInputCount))
            {
                MemSlotData_texture[MemInputCount] = value;
            }
            else
            {
                MemSlotData_texture.Add(MemInputCount, value);
            }

            MemInputCount++;
        }

        /// <summary>
        /// Unknown ids are ignored. Below position 8 the icon pulses. At 8 and above only the
        /// record is flagged, and Sort hands that flag to icon 7 when the buff moves up.
        /// </summary>
        public void FlashTexture(int buffid_)
        {
            if (MemSlotData.ContainsKey(buffid_))
            {
                int slotid = MemSlotData[buffid_];
                if (slotid < MemData.Count)
                {
                    MemData[slotid].FlashTexture();
                }
                else
                {
                    MemSlotData_texture[slotid].FlashTexture();
                }
            }
        }
        /// <summary>
        /// Hides the ended buff's icon, then lets Sort move every later buff forward one position.
        /// Sort runs while the ended id is still in MemSlotData, so the count Sort reads includes
        /// it, which its last-entry check depends on. Unknown ids do nothing.
        /// </summary>
        public void EndTexture(int buffid_)
        {
            if (MemSlotData.ContainsKey(buffid_))
            {
                int slotid = MemSlotData[buffid_];
                if (slotid < MemData.Count)
                { 
                    MemData[slotid].EndTexture();
                }
                else
                {
                    MemSlotData_texture[slotid].FlashTexture();
                }
                Sort(slotid);   // 一つ消えるので順番を前に詰める
                // Sort gave this id a position one lower as well; removing it by key discards that
                // entry.
                MemSlotData.Remove(buffid_);
                MemInputCount--;
            }
        }

        /// <summary>
        /// Hides all eight icons and forgets every buff and record, so the next SetTexture starts
        /// again at position 0.
        /// </summary>
        public void ClearData()
        {
            for (int i = 0; i < MemData.Count;i ++)
            {
                MemData[i].DefaultSetting();
            }
            MemSlotData_texture.Clear();
            MemSlotData.Clear();
            MemInputCount = 0;
        }
        /// <summary>
        /// Passes the step on to all eight icons; only the flashing ones change.
        /// </summary>
        public void Update()
        {
            if (MemData.Count == 0)
                return;
            MemData[0].Update();
            MemData[1].Update();
            MemData[2].Update();
            MemData[3].Update();
            MemData[4].Update();
            MemData[5].Update();
            MemData[6].Update();
            MemData[7].Update();
        }

        /// <summary>
        /// Every collection ends up null, so the slot can't be used again.
        /// </summary>
        public void Destroy()
        {
            if (null != MemData)
            {
                foreach (CUIBattleBuffData i in MemData)
                {
                    if (null == i)
                        continue;
                    i.Destroy();
                }
                MemData.Clear();
                MemData = null;
            }
            if (null != MemSlotData)
            {
                MemSlotData.Clear();
                MemSlotData = null;
            }
            if(null != MemSlotData_texture)
            { 
                MemSlotData_texture.Clear();
                MemSlotData_texture = null;
            }
            MemRoot = null;
        }

        /// <summary>
        /// Closes the gap left by the buff at position slotcount_. Every entry at or after that
        /// position moves back by one in the new map, and each icon from that position onward takes
        /// the state of the one behind it. countslot counts entries in position order and is
        /// used as a position, so the entries of MemSlotData are visited sorted by position.
        /// Example: A at 0, B at 1, C at 2, end B. A stays at 0, icon 1 takes icon 2's state and C
        /// moves to 1, icon 2 is reset, and EndTexture then removes B, leaving {A:0, C:1}.
        /// </summary>
        void Sort(int slotcount_)
        {
            Dictionary<int, int> value = new Dictionary<int, int>();
            int countslot = 0;

            // A copy ordered by position, because a Dictionary's enumeration order is not defined.
            // The loop reads MemSlotData while it builds the new map.
            List<KeyValuePair<int, int>> ordered = new List<KeyValuePair<int, int>>(MemSlotData);
            ordered.Sort((a, b) => a.Value.CompareTo(b.Value));
            foreach (KeyValuePair<int, int> pair in ordered)
            {
                // Entries before the gap keep their positions, and their icons are not touched.
                if (slotcount_ <= pair.Value)
                {
                    // The ended buff sits at slotcount_ and gets slotcount_ - 1 here. EndTexture
                    // removes it right after.
                    value.Add(pair.Key, pair.Value - 1);
                    if (countslot < MemData.Count)
                    {
                        // countslot + 1 equals the count only on the last entry, and that position
                        // is empty after the shift, so its icon and record are reset. Example:
                        // when the only buff, at 0, ends, icon 0 and record 0 are reset.
                        if (countslot + 1 == MemSlotData.Count)
                        {
                            MemData[countslot].DefaultSetting();
                            MemSlotData_texture[countslot].DefaultSetting();
                        }
                        else if (countslot + 1 == MemData.Count)
                        {
                            // Icon 7 has no icon 8 to copy from, so it takes the state of record
                            // 8, which belongs to the ninth buff. Example: with nine buffs and the
                            // first ended, icons 0 to 6 copy from the next icon, icon 7 shows the
                            // ninth buff from record 8, and record 8 is reset if no record exists
                            // at 9.
                            MemData[countslot].FormerSetting(MemSlotData_texture[countslot + 1].MemTexNum, MemSlotData_texture[countslot + 1].MemIsFlash, MemSlotData_texture[countslot + 1].MemColor, MemSlotData_texture[countslot + 1].MemTimeState);
                            MemSlotData_texture[countslot].FormerSetting(MemSlotData_texture[countslot + 1].MemTexNum, MemSlotData_texture[countslot + 1].MemIsFlash, MemSlotData_texture[countslot + 1].MemColor, MemSlotData_texture[countslot + 1].MemTimeState);
                        }
                        else
                        {
                            // Usual case: this icon and this record take the live state of the
                            // next ones, including a fade that is in progress.
                            MemData[countslot].FormerSetting(MemData[countslot + 1].GetTexture(), MemData[countslot + 1].GetIsFlash(), MemData[countslot + 1].GetColor(), MemData[countslot + 1].GetState());
                            MemSlotData_texture[countslot].FormerSetting(MemSlotData_texture[countslot + 1].MemTexNum, MemSlotData_texture[countslot + 1].MemIsFlash, MemSlotData_texture[countslot + 1].MemColor, MemSlotData_texture[countslot + 1].MemTimeState);
                        }
                    }
                    else
                    {
                        // Past the icons only records move. The next record is copied when one
                        // exists at that position; otherwise this record is reset.
                        if (MemSlotData_texture.ContainsKey(countslot + 1))
                        {
                            MemSlotData_texture[countslot].FormerSetting(MemSlotData_texture[countslot + 1].MemTexNum, MemSlotData_texture[countslot + 1].MemIsFlash, MemSlotData_texture[countslot + 1].MemColor, MemSlotData_texture[countslot + 1].MemTimeState);
                        }
                        else {
                            MemSlotData_texture[countslot].DefaultSetting();
                        }
                    }
                    countslot++;
                }
                else
                {
                    // countslot still advances, so it keeps matching pair.Value.
                    value.Add(pair.Key, pair.Value);
                    countslot++;
                }
            }
            // Replaces the map; every position after the gap is now one lower.
            MemSlotData = value;
        }
    };

    /// <summary>
    /// Enemy side, with the same layout as the allied team but keyed by the monster slot names in
    /// te.
    /// </summary>
    public class CUIBattleBuffEnemyTeam
    {
		private static Dictionary<string, int> te = new Dictionary<string, int>(4){{"MonSlot0Buff",0},{"MonSlot1Buff",1},{"MonSlot2Buff",2},{"MonSlot3Buff",3}};

        List<CUIBattleBuffEnemyTeamSlot> MemData = new List<CUIBattleBuffEnemyTeamSlot>();
        public CUIBattleBuffEnemyTeam()
        {}
		/// <summary>
		/// Same key-order rule as the allied Init: the names must arrive in key order 0 to 3.
		/// </summary>
		public bool Init(Transform child_)
        {
			int key;
			if (te.TryGetValue(child_.name, out key)) {
				switch (key) {
					case(0): MemData.Add(new CUIBattleBuffEnemyTeamSlot()); MemData[0].Init(child_); return true;
					case(1): MemData.Add(new CUIBattleBuffEnemyTeamSlot()); MemData[1].Init(child_); return true;
					case(2): MemData.Add(new CUIBattleBuffEnemyTeamSlot()); MemData[2].Init(child_); return true;
					case(3): MemData.Add(new CUIBattleBuffEnemyTeamSlot()); MemData[3].Init(child_); return true;
				}
			}
			return false;
        }

        public void SetAllEnable(bool isenable_)
        {
            for (int i = 0; i < MemData.Count; i++)
            {
                MemData[i].SetEnable(isenable_);
            }
        }

        /// <summary>
        /// buffcode_ is passed on as the slot's texture number.
        /// </summary>
        public void SetTexture(int id_, int buffid_, int buffcode_)
        {
            MemData[id_].SetTexture(buffid_, buffcode_);
        }
        public void FlashTexture(int id_, int buffid_)
        {
            MemData[id_].FlashTexture(buffid_);
        }
        public void EndTexture(int id_, int buffid_)
        {
            MemData[id_].EndTexture(buffid_);
        }
        public void ClearTexture(int id_)
        {
            MemData[id_].ClearData();
        }
        public void AllClearTexture()
        {
            MemData[0].ClearData();
            MemData[1].ClearData();
            MemData[2].ClearData();
            MemData[3].ClearData();
        }
        /// <summary>
        /// All four slots must be set up before this runs.
        /// </summary>
        public void Update()
        {
            MemData[0].Update();
            MemData[1].Update();
            MemData[2].Update();
            MemData[3].Update();
        }
        public void Destroy()
        {
            if (null != MemData)
            {
                foreach (CUIBattleBuffEnemyTeamSlot i in MemData)
                {
                    if (null == i)
                        continue;
                    i.Destroy();
                }
                MemData.Clear();
                MemData = null;
            }
        }
    };

    /// <summary>
    /// Enemy counterpart of the allied slot, with the same position, record and shifting rules.
    /// </summary>
    public class CUIBattleBuffEnemyTeamSlot
    {
        int MemInputCount = 0;
        List<CUIBattleBuffData> MemData = new List<CUIBattleBuffData>();
        GameObject MemRoot;
        Dictionary<int, int> MemSlotData = new Dictionary<int, int>();
        Dictionary<int, CUIBattleBuffData_Mini> MemSlotData_texture = new Dictionary<int, CUIBattleBuffData_Mini>();

        public CUIBattleBuffEnemyTeamSlot()
        {
        }

        public bool Init(Transform child_)
        {
            for (int i = 0; i < 8; i++)
            {
                MemData.Add(new CUIBattleBuffData());
            }
            MemData[0].Init(child_.FindChild("buff0"));
            MemData[1].Init(child_.FindChild("buff1"));
            MemData[2].Init(child_.FindChild("buff2"));
            MemData[3].Init(child_.FindChild("buff3"));
            MemData[4].Init(child_.FindChild("buff4"));
            MemData[5].Init(child_.FindChild("buff5"));
            MemData[6].Init(child_.FindChild("buff6"));
            MemData[7].Init(child_.FindChild("buff7"));
            MemRoot = (child_ as Transform).gameObject;
            return true;
        }
        public void SetEnable(bool isenable_)
        {
            MemRoot.SetActive(isenable_);
        }

        public void SetTexture(int buffid_, int texnum_)
        {
            if (MemInputCount < 8)
            {
                MemData[MemInputCount].SetTexture(texnum_);
            }

            CUIBattleBuffData_Mini value = new CUIBattleBuffData_Mini();
            value.SetData(texnum_);
            // A buffid_ already active here makes Dictionary.Add throw ArgumentException.
            MemSlotData.Add(buffid_, MemInputCount);
            if (MemSlotData_texture.ContainsKey(MemInputCount))
            {
                MemSlotData_texture[MemInputCount] = value;
            }
            else
            {
                MemSlotData_texture.Add(MemInputCount, value);
            }

            MemInputCount++;
        }

        public void FlashTexture(int buffid_)
        {
            if (MemSlotData.ContainsKey(buffid_))
            {
                int slotid = MemSlotData[buffid_];
                if (slotid < MemData.Count)
                {
                    MemData[slotid].FlashTexture();
                }
                else
                {
                    MemSlotData_texture[slotid].FlashTexture();
                }
            }
        }
        /// <summary>
        /// As on the allied side, Sort runs before the id is removed, so the count Sort reads still
        /// includes the ended buff.
        /// </summary>
        public void EndTexture(int buffid_)
        {
            if (MemSlotData.ContainsKey(buffid_))
            {
                int slotid = MemSlotData[buffid_];
                if (slotid < MemData.Count)
                {
                    MemData[slotid].EndTexture();
                }
                else
                {
                    MemSlotData_texture[slotid].FlashTexture();
                }
                Sort(slotid);   // 一つ消えるので順番を前に詰める
                MemSlotData.Remove(buffid_);
                MemInputCount--;
            }
        }

        /// <summary>
        /// Resets all eight icons and clears positions and records, so numbering starts again at 0.
        /// </summary>
        public void ClearData()
        {
            for (int i = 0; i < MemData.Count; i++)
            {
                MemData[i].DefaultSetting();
            }
            MemSlotData_texture.Clear();
            MemSlotData.Clear();
            MemInputCount = 0;
        }
        public void Update()
        {
            if (MemData.Count == 0)
                return;
            MemData[0].Update();
            MemData[1].Update();
            MemData[2].Update();
            MemData[3].Update();
            MemData[4].Update();
            MemData[5].Update();
            MemData[6].Update();
            MemData[7].Update();
        }

        public void Destroy()
        {
            if (null != MemData)
            {
                foreach (CUIBattleBuffData i in MemData)
                {
                    if (null == i)
                        continue;
                    i.Destroy();
                }
                MemData.Clear();
                MemData = null;
            }
            if (null != MemSlotData)
            {
                MemSlotData.Clear();
                MemSlotData = null;
            }
            if (null != MemSlotData_texture)
            {
                MemSlotData_texture.Clear();
                MemSlotData_texture = null;
            }
            MemRoot = null;
        }
        /// <summary>
        /// Same shifting as the allied Sort. It visits the MemSlotData entries sorted by
        /// position.
        /// </summary>
        void Sort(int slotcount_)
        {
            Dictionary<int, int> value = new Dictionary<int, int>();
            int countslot = 0;

            List<KeyValuePair<int, int>> ordered = new List<KeyValuePair<int, int>>(MemSlotData);
            ordered.Sort((a, b) => a.Value.CompareTo(b.Value));
            foreach (KeyValuePair<int, int> pair in ordered)
            {
                if (slotcount_ <= pair.Value)
                {
                    value.Add(pair.Key, pair.Value - 1);
                    if (countslot < MemData.Count)
                    {
                        // Last entry: its position empties, so its icon and record are reset.
                        if (countslot + 1 == MemSlotData.Count)
                        {
                            MemData[countslot].DefaultSetting();
                            MemSlotData_texture[countslot].DefaultSetting();
                        }
                        else if (countslot + 1 == MemData.Count)
                        {
                            // Icon 7 copies from record 8 because there is no icon 8.
                            MemData[countslot].FormerSetting(MemSlotData_texture[countslot + 1].MemTexNum, MemSlotData_texture[countslot + 1].MemIsFlash, MemSlotData_texture[countslot + 1].MemColor, MemSlotData_texture[countslot + 1].MemTimeState);
                            MemSlotData_texture[countslot].FormerSetting(MemSlotData_texture[countslot + 1].MemTexNum, MemSlotData_texture[countslot + 1].MemIsFlash, MemSlotData_texture[countslot + 1].MemColor, MemSlotData_texture[countslot + 1].MemTimeState);
                        }
                        else
                        {
                            MemData[countslot].FormerSetting(MemData[countslot + 1].GetTexture(), MemData[countslot + 1].GetIsFlash(), MemData[countslot + 1].GetColor(), MemData[countslot + 1].GetState());
                            MemSlotData_texture[countslot].FormerSetting(MemSlotData_texture[countslot + 1].MemTexNum, MemSlotData_texture[countslot + 1].MemIsFlash, MemSlotData_texture[countslot + 1].MemColor, MemSlotData_texture[countslot + 1].MemTimeState);
                        }
                    }
                    else
                    {
                        if (MemSlotData_texture.ContainsKey(countslot + 1))
                        {
                            MemSlotData_texture[countslot].FormerSetting(MemSlotData_texture[countslot + 1].MemTexNum, MemSlotData_texture[countslot + 1].MemIsFlash, MemSlotData_texture[countslot + 1].MemColor, MemSlotData_texture[countslot + 1].MemTimeState);
                        }
                        else
                        {
                            MemSlotData_texture[countslot].DefaultSetting();
                        }
                    }
                    countslot++;
                }
                else
                {
                    // Unshifted entries still advance countslot.
                    value.Add(pair.Key, pair.Value);
                    countslot++;
                }
            }
            MemSlotData = value;
        }
    }

    /// <summary>
    /// Floating buff and debuff labels. Each Creative method instantiates a prefab and hides the
    /// copy, and the matching Start method shows it and moves it up.
    /// </summary>
    public class CUIBuffEffectText
    {
        GameObject MemBuffInfoText;
        GameObject MemDeBuffInfoText;
        /// <summary>
        /// Duration in seconds of the upward move.
        /// </summary>
        float MemShowTime = 1.0f;
        public CUIBuffEffectText()
        {}
        /// <summary>
        /// Loads the BuffInfoText prefab through CNGUIMngr, copies it and writes value_ into the
        /// first UILabel on the copy or its children. Returns false when the prefab or the copy is
        /// missing; a missing label does not cause false. It must succeed before BuffEffectStart,
        /// which uses the object without a null check.
        /// </summary>
        public bool BuffInfoTextCreative(string value_)
        {
            UnityEngine.Object obj = CNGUIMngr.GetInstance.LoadPrefab("BuffInfoText");
            if (null == obj)
                return false;
            MemBuffInfoText = MonoBehaviour.Instantiate(obj) as GameObject;
            if (null == MemBuffInfoText)
                return false;

            UILabel value = MemBuffInfoText.GetComponentInChildren<UILabel>();

            if (null != value)
            {
                value.text = value_;
            }
            // The copy sits at the origin of its own transform and stays hidden until
            // BuffEffectStart.
            MemBuffInfoText.transform.localPosition = Vector3.zero;
            MemBuffInfoText.SetActive(false);
            return true;
        }

        /// <summary>
        /// Same steps as BuffInfoTextCreative, for the DeBuffInfoText prefab.
        /// </summary>
        public bool DeBuffInfoTextCreative(string value_)
        {
            UnityEngine.Object obj = CNGUIMngr.GetInstance.LoadPrefab("DeBuffInfoText");
            if (null == obj)
                return false;
            MemDeBuffInfoText = MonoBehaviour.Instantiate(obj) as GameObject;
            if (null == MemDeBuffInfoText)
                return false;

            UILabel value = MemDeBuffInfoText.GetComponentInChildren<UILabel>();

            if (null != value)
            {
                value.text = value_;
            }

            MemDeBuffInfoText.transform.localPosition = Vector3.zero;
            MemDeBuffInfoText.SetActive(false);
            return true;
        }
        /// <summary>
        /// Shows the label and tweens only its local y to position_.y + 10 over MemShowTime.
        /// Example: a position_.y of 40 moves the label to local y 50 over 1 second.
        /// </summary>
        public void BuffEffectStart(Vector3 position_)
        {
            MemBuffInfoText.SetActive(true);
            iTween.MoveTo(MemBuffInfoText, iTween.Hash("y", position_.y + 10.0f, "time", MemShowTime, "islocal", true));
        }

        public void DeBuffEffectStart(Vector3 position_)
        {
            MemDeBuffInfoText.SetActive(true);
            iTween.MoveTo(MemDeBuffInfoText, iTween.Hash("y", position_.y + 10.0f, "time", MemShowTime, "islocal", true));
        }
        /// <summary>
        /// Destroys both spawned label objects and clears the references.
        /// </summary>
        public void Destroy()
        {
            MonoBehaviour.Destroy(MemBuffInfoText);
            MemBuffInfoText = null;
            MonoBehaviour.Destroy(MemDeBuffInfoText);
            MemDeBuffInfoText = null;
        }
    }
}
