/*
 * Works out which battle effects a fight needs and loads them. It also spawns the effects, tracks
 * them and retires them. The Efx*DataLoad methods collect skill-effect names for the player, the
 * mercenaries, the monsters or bosses, and opponents. EffectLoad maps those names onto bundle
 * names in MemLoadEfxName. EfxAssetLoad is then polled until the bundles report progress 1.0, at
 * which point LoadEffectListAdd fills MemListEffect with one prefab template per "hfx-" name. The
 * Play methods clone a template, give it the next ManagementID and add it to MemCurrentEffect.
 * EffectUpdate polls these instances each frame, raises OnEffectEnd and drops the ones that have
 * finished.
 */
namespace ObleBex
{   
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    
    public class EffectManager : CBaseSingleTon<EffectManager>
    {        
        /// <summary>
        /// This instance's empty EndEventHandler is what LoadEffectListAdd assigns to OnEffectEnd.
        /// </summary>
        CEndeventTest abc = new CEndeventTest();

        public bool isLoad = false;

        // Effect요청시마다 ID를 부여함
        // 이펙트 ID를 저장/
        public int ManagementID; // Magic Key임 (건들금지)
        /// <summary>
        /// Running effect instances. Each entry stays here until its own Update returns true inside
        /// EffectUpdate, which is what GetCheckEffectDestroy looks up by ID.
        /// </summary>
        public List<EffectData> MemCurrentEffect = new List<EffectData>(); // 스테이지Over체크용(추가된 리스트)
        /// <summary>
        /// Prefab templates looked up by MemEffectName. LoadEffectListAdd keeps only the first
        /// asset of each name, so every name appears once.
        /// </summary>
        public List<EffectData> MemListEffect = new List<EffectData>(); // 읽어들인 이펙트 리스트!
        
        /// <summary>
        /// LoadEffectListAdd scans the assets in its MemAssetDB, and EfxAssetLoad reads its
        /// LoadAssetBundle progress.
        /// </summary>
        public CLoadEffectAssetbundle MemAssetbundle = new CLoadEffectAssetbundle(); //이펙트 어셋번들 (추가된 리스트)
        /// <summary>
        /// Bundle names to load. The Efx*DataLoad methods empty this list and then refill it
        /// through EffectLoad, and EfxAssetLoad hands it to the bundle loader.
        /// </summary>
        private List<string> MemLoadEfxName = new List<string>();

        /// <summary>
        /// Raised from EffectUpdate with the MemID of each finished effect. LoadEffectListAdd
        /// replaces it with a plain assignment, which drops any handlers added before that call.
        /// </summary>
        public event Effect.Event.EffectEndEventHandler OnEffectEnd;

        /// <summary>
        /// Empties both effect lists and the bundle cache. It leaves ManagementID and
        /// MemLoadEfxName as they are.
        /// </summary>
        public void Clear()
        {
            this.isLoad = false;

            if (MemListEffect != null) MemListEffect.Clear();
            if (MemCurrentEffect != null) MemCurrentEffect.Clear();
            if (MemAssetbundle != null) MemAssetbundle.AssetClean();
        }

        /// <summary>
        /// Returns true when no running effect carries Id_, which covers an effect that has
        /// finished and been removed and also an ID that was never issued, such as -1. It returns
        /// false only while the effect is still in MemCurrentEffect.
        /// </summary>
        public bool GetCheckEffectDestroy(int Id_)
        {
            if (MemCurrentEffect == null) return true;
            if (MemCurrentEffect.Count <= 0) return true;
            EffectData MemSearch = MemCurrentEffect.FirstOrDefault(p => p.MemID == Id_);
            if (MemSearch == null) return true;
            return false;
        }

        /// <summary>
        /// PlayAddTarget and NoCardAddTargetNotParent only test for Hit. Every other value takes
        /// the caster-scale branch.
        /// </summary>
        public enum EffectType
        {
            None     = 0,    //이펙트 XML ExpRunTime값 읽어들임    
            Hit      = 1,    //Target 이펙트
            MySkill  = 2,    //Target or Data 이펙트
            Buff     = 3,    //Buff
            DeBuff   = 4,    //DeBuff
        }

        /// <summary>
        /// Clones the template at the world origin. When data_ is given, it picks a scale type from
        /// data_'s concrete class and multiplies each child particle system's start size by
        /// resolution ratio × MemScaleValue, and its start speed by that product ÷ 1.5. For
        /// example, a ratio of 1 and a scale of 1.5 enlarge sizes by 1.5 and leave speeds
        /// unchanged. type_ is ref so callers can reuse the chosen type for the transform scale.
        /// </summary>
        public GameObject CreateEffectObject(CZoneObject data_, EffectData effect_, ref byte type_)
        {
            GameObject EffectObject = (GameObject)GameObject.Instantiate(effect_.MemEffctObject, Vector3.zero, Quaternion.identity);

            if (data_ != null)
            {
                // The provoke debuff gets a SelfDestructer, added if missing, that is set to a
                // fixed 1-second lifetime instead of its animation clip length.
                if (effect_.MemEffctObject.name == "hfx-common-debuff-provoke01")
                {
                    SelfDestructer _destroy = EffectObject.GetComponent<SelfDestructer>();
                    if (_destroy == null)
                    {
                        _destroy = EffectObject.AddComponent<SelfDestructer>();
                    }
                    _destroy.useDefaultAnimClipTime = false;
                    _destroy.selfDestructTime = 1f;                    
                }
                
                if (data_ is CZoneBattleMonster)
                {
                    type_ = (data_ as CZoneBattleMonster).MemScaleType;
                }
                if (data_ is CZoneBattleMercenary)
                {
                    CMercenaryBase data = COtherXMLParser.GetInstance.GetMercenaryData(data_.MemObjectData.MemObjectCode);
                    if (data != null)
                    {
                        type_ = data.MemScaleType;
                    }
                }
                if (data_ is CZoneBattleMyChar)
                {
                    CCharacterData data = COtherXMLParser.GetInstance.GetCharacterData(data_.MemObjectData.MemObjectCode);
                    type_ = data.MemScaleType;
                }
                // If data_ is none of the three classes above, type_ keeps whatever value the
                // caller passed in.
                CEffectSizeData effData = COtherXMLParser.GetInstance.GetEffectSizeData(type_);
                if (effData != null)
                {
                    ParticleSystem[] rSystem = EffectObject.GetComponentsInChildren<ParticleSystem>();
                    float size_ = cResolution.GetInstance.GetComputRadio() * effData.MemScaleValue;
                    foreach (ParticleSystem ps in rSystem)
                    {
                        ps.startSize *= size_;
                        ps.startSpeed *= (size_ / 1.5f);
                    }
                }
            }

            return EffectObject;
        }

        /// <summary>
        /// Spawns a travelling effect at StartObject_'s position and rotation. MemMoveForce holds
        /// the full vector to EndObject_, and MemMoveStartVec holds the start point. The method
        /// returns the new ID, or -1 when EffectName_ has no template, in which case no ID is used.
        /// </summary>
        public int PlayEffectMove(string EffectName_, GameObject StartObject_, GameObject EndObject_)
        {
            EffectData MemSearch = MemListEffect.FirstOrDefault(p => p.MemEffectName == EffectName_);
            if (MemSearch == null) return -1;

            // Incremented before use, so the first ID after LoadEffectListAdd resets the counter
            // is 1.
            ManagementID++;
            EffectData effData = new EffectData();
            effData.MemMoveEffectObj = (GameObject)GameObject.Instantiate(MemSearch.MemEffctObject);
            effData.MemMoveEffectObj.transform.position = StartObject_.transform.position;
            effData.MemMoveEffectObj.transform.rotation = StartObject_.transform.rotation;
            effData.MemMoveEffectStartTime = Time.time;

            AnimationEffectKey _c = effData.MemMoveEffectObj.GetComponentInChildren<AnimationEffectKey>();
            if(_c != null)
            {
                _c.MemData = new CEffectKeyData();
                _c.MemData.MemManagementID = ManagementID;
                // Moving effects have no owning object, so the ID is 0.
                _c.MemData.MemGameObjectID = 0;
                _c.MemEvnetMessageID = CEvtMsgManager.eEVENT_MEAAGE_ID.EFFECT_TEXT_KEY;
            }
                
            effData.MemMoveForce = EndObject_.transform.position - effData.MemMoveEffectObj.transform.position;
            effData.MemMoveStartVec = effData.MemMoveEffectObj.transform.position;
            effData.MemEffectName = MemSearch.MemEffectName;
            effData.MemID = ManagementID;

            // Reads the template's SelfDestructer, not the clone's, to set the removal time.
            SelfDestructer _destroy = MemSearch.MemEffctObject.GetComponent<SelfDestructer>();
            if (_destroy != null)
            {
                effData.MemDestroyTime = Time.time + _destroy.GetSelfTime();
            }
            MemCurrentEffect.Add(effData);
            return ManagementID; 
        }
        /// <summary>
        /// Attaches a clone at the target's local origin without tracking it. It gives no ID, never
        /// appears in MemCurrentEffect and never raises OnEffectEnd, so the caller owns its
        /// lifetime. It returns null when the target is null or the name is unknown.
        /// </summary>
        public UnityEngine.GameObject PlayNormal(string EffectName_, GameObject TargetObject_)
        {
            if (TargetObject_ == null)
                return null;
            EffectData MemSearch = MemListEffect.FirstOrDefault(p => p.MemEffectName == EffectName_);
            if (MemSearch == null)
                return null;

            GameObject EffectObject = (GameObject)GameObject.Instantiate(MemSearch.MemEffctObject);
            EffectObject.transform.parent = TargetObject_.transform;
            EffectObject.transform.localPosition = Vector3.zero;

            return EffectObject;
        }
        /// <summary>
        /// ePlayNormal copies the target's world position and rotation without parenting.
        /// ePlayParent parents to the target and zeroes the local pose. ePlayNormalWorld copies the
        /// position only and sets the rotation to zero.
        /// </summary>
        public enum eEffectPlayType
        {
            ePlayNormal,
            ePlayParent,
            ePlayNormalWorld,
        }
        /// <summary>
        /// Spawns a tracked effect on TargetObject_. Hit effects take their size from target_ (the
        /// object being hit), and other types take it from data_. The method returns the new ID, or
        /// -1 when the target is null or the name is unknown.
        /// </summary>
        public int PlayAddTarget(eEffectPlayType playtype_, CZoneObject target_, CZoneObject data_, string EffectName_,ref GameObject TargetObject_, ulong Id_, EffectType type_)
        {
            if (TargetObject_ == null)
                return -1;

            EffectData MemSearch = MemListEffect.FirstOrDefault(p => p.MemEffectName == EffectName_);
            if (MemSearch == null)
                return -1;

            EffectData effData = new EffectData();
            byte eftype = 0;
            if (type_ == EffectType.Hit)
            {
                effData.MemEffctObject = CreateEffectObject(target_, MemSearch, ref eftype);
            }
            else
            {
                effData.MemEffctObject = CreateEffectObject(data_, MemSearch, ref eftype);
            }
            CLoadAssetBundle.GetInstance.SetGameObject("Effect", effData.MemEffctObject);

            // Parenting is done before localScale is set, so for ePlayParent the scale below is
            // relative to the target's own scale.
            if (playtype_ == eEffectPlayType.ePlayParent)
            {
                effData.MemEffctObject.transform.parent = TargetObject_.transform;
            }
            
            // This transform scale applies on top of the particle size change made in
            // CreateEffectObject. For a Hit, the uniform scale is ratio × MemScaleValue for the
            // scale type found from target_; for example, 1.2 × 1.5 gives 1.8. Otherwise the scale
            // is a monster's MemScale, or else the mercenary table's MemScale for data_'s object
            // code, multiplied by the ratio.
            if (type_ == EffectType.Hit)
            {
                CEffectSizeData effData_ = COtherXMLParser.GetInstance.GetEffectSizeData(eftype);
                if (effData_ != null)
                {
                    float setData_ = cResolution.GetInstance.GetComputRadio() * effData_.MemScaleValue;
                    effData.MemEffctObject.transform.localScale = new Vector3(setData_, setData_, setData_);
                }
            }
            else
            {
                float _Radio = 0;
                CZoneBattleMonster monster = data_ as CZoneBattleMonster;
                if (monster != null)
                    _Radio = monster.MemScale;
                else
                    _Radio = COtherXMLParser.GetInstance.GetMercenaryData(data_.MemObjectData.MemObjectCode).MemScale;

                _Radio = _Radio * cResolution.GetInstance.GetComputRadio();
                effData.MemEffctObject.transform.localScale = new Vector3(_Radio, _Radio, _Radio);
            }

            switch (playtype_)
            {
                case eEffectPlayType.ePlayNormal:
                    {
                        effData.MemEffctObject.transform.position = TargetObject_.transform.position;
                        effData.MemEffctObject.transform.eulerAngles = TargetObject_.transform.eulerAngles;
                    }
                    break;
                case eEffectPlayType.ePlayParent:
                    {
                        effData.MemEffctObject.transform.localPosition = Vector3.zero;
                        effData.MemEffctObject.transform.localEulerAngles = Vector3.zero;
                    }
                    break;
                case eEffectPlayType.ePlayNormalWorld:
                    {
                        effData.MemEffctObject.transform.position = TargetObject_.transform.position;
                        effData.MemEffctObject.transform.eulerAngles = Vector3.zero;
                    }
                    break;
            }

            // The removal time comes from the clone's own SelfDestructer, so the provoke override
            // set in CreateEffectObject is what counts here.
            SelfDestructer _destroy = effData.MemEffctObject.GetComponent<SelfDestructer>();
            if (_destroy != null)
            {
                effData.MemDestroyTime = Time.time + _destroy.GetSelfTime();
            }
            // The ID is only used once the effect is fully set up, so the early -1 returns leave
            // the counter unchanged.
            this.ManagementID++;
            effData.MemID = this.ManagementID;

            // Unlike PlayEffectMove, only the root object is searched for AnimationEffectKey. The
            // key carries Id_ so text-key events can be linked back to the owner.
            AnimationEffectKey effkey = effData.MemEffctObject.GetComponent<AnimationEffectKey>();
            if(effkey != null)
            {
                effkey.MemData = new CEffectKeyData();
                effkey.MemData.MemGameObjectID = Id_;
                effkey.MemData.MemManagementID = ManagementID;
                effkey.MemEvnetMessageID = CEvtMsgManager.eEVENT_MEAAGE_ID.EFFECT_TEXT_KEY;                
            }
            
            MemCurrentEffect.Add(effData);
            return ManagementID;
        }
        
        /// <summary>
        /// Behaves like PlayAddTarget with parenting, but it parents to TargetObject_ only for a
        /// moment. It sets the scale and zeroes the local position and rotation, then detaches the
        /// effect. The effect is left at the target's world pose, and its localScale becomes its
        /// world scale, which includes the target's scale. The effect then stays in place even if
        /// the target moves.
        /// </summary>
        public int NoCardAddTargetNotParent(CZoneObject target_, CZoneObject data_, string EffectName_, ref GameObject TargetObject_, ulong Id_, EffectType type_)
        {
            if (TargetObject_ == null)
                return -1;

            EffectData effData = new EffectData();

            EffectData MemSearch = MemListEffect.FirstOrDefault(p => p.MemEffectName == EffectName_);
            if (MemSearch == null)
                return -1;

            // Logs every successful lookup at error level.
            Debug.LogError("NoCardAddTargetNotParent : " + MemSearch.MemEffectName);

            byte eftype = 0;
            if (type_ == EffectType.Hit)
            {
                effData.MemEffctObject = CreateEffectObject(target_, MemSearch, ref eftype);
            }
            else
            {
                effData.MemEffctObject = CreateEffectObject(data_, MemSearch, ref eftype);
            }
            CLoadAssetBundle.GetInstance.SetGameObject("Effect", effData.MemEffctObject);

            Vector3 setpos = Vector3.zero;
            Vector3 seteule = Vector3.zero;
            
            effData.MemEffctObject.transform.parent = TargetObject_.transform;
            if (type_ == EffectType.Hit)
            {
                CEffectSizeData effData_ = COtherXMLParser.GetInstance.GetEffectSizeData(eftype);
                if (effData_ != null)
                {
                    float setData_ = cResolution.GetInstance.GetComputRadio() * effData_.MemScaleValue;
                    effData.MemEffctObject.transform.localScale = new Vector3(setData_, setData_, setData_);
                }
            }
            else
            {
                float _Radio = 0;
                CZoneBattleMonster monster = data_ as CZoneBattleMonster;
                if (monster != null)
                    _Radio = monster.MemScale;
                else
                    _Radio = COtherXMLParser.GetInstance.GetMercenaryData(data_.MemObjectData.MemObjectCode).MemScale;

                _Radio = _Radio * cResolution.GetInstance.GetComputRadio();
                effData.MemEffctObject.transform.localScale = new Vector3(_Radio, _Radio, _Radio);
            }

            effData.MemEffctObject.transform.localPosition = setpos;
            effData.MemEffctObject.transform.localEulerAngles = seteule;
            // Detaching keeps the world transform Unity has computed, so the pose and size taken
            // from the target stay in effect.
            effData.MemEffctObject.transform.parent = null;

            SelfDestructer _destroy = effData.MemEffctObject.GetComponent<SelfDestructer>();
            if (_destroy != null)
            {
                effData.MemDestroyTime = Time.time + _destroy.GetSelfTime();
            }
            this.ManagementID++;
            effData.MemID = ManagementID;

            AnimationEffectKey effkey = effData.MemEffctObject.GetComponent<AnimationEffectKey>();
            if (effkey != null)
            {
                effkey.MemData = new CEffectKeyData();
                effkey.MemData.MemGameObjectID = Id_;
                effkey.MemData.MemManagementID = ManagementID;
                effkey.MemEvnetMessageID = CEvtMsgManager.eEVENT_MEAAGE_ID.EFFECT_TEXT_KEY;
            }

            MemCurrentEffect.Add(effData);
            return ManagementID;
        }
        
        public void Update()
        {
            EffectUpdate();           
        }

        /// <summary>
        /// Passes Time.time to each running effect. When an effect reports that it is done,
        /// OnEffectEnd fires first while the entry is still in the list, so GetCheckEffectDestroy
        /// still returns false inside the handler. The entry's own Remove is called next, and then
        /// it is dropped from the list.
        /// </summary>
        public void EffectUpdate()
        {
            if (MemCurrentEffect == null)
                return;
            if (MemCurrentEffect.Count <= 0)
                return;

            for (int i = 0; i < MemCurrentEffect.Count; i++)
            {
                if (MemCurrentEffect[i].Update(Time.time) == true)
                {
                    //이펙트 종료 이벤트 처리부분!!
                    if (OnEffectEnd != null)
                        OnEffectEnd(this, new Effect.Event.EffectEndEventArgs(MemCurrentEffect[i].MemID));

                    MemCurrentEffect[i].Remove();
                    MemCurrentEffect.RemoveAt(i);                    
                }
            }
        }

        /// <summary>
        /// Rebuilds the template list from scratch. It resets IDs to 0 and drops every running
        /// effect from tracking without calling its Remove. It then adds each "hfx-" asset already
        /// in the bundle cache, followed by every "hfx-" asset from each bundle named in
        /// MemLoadEfxName. The first asset with a given name wins, so a later duplicate is skipped.
        /// </summary>
        public void LoadEffectListAdd()
        {
            // Plain assignment, so the previous subscribers are replaced rather than added to.
            OnEffectEnd = abc.EndEventHandler;
            ManagementID = 0;

            MemListEffect.Clear();
            MemCurrentEffect.Clear();

            foreach (var EfxObj in MemAssetbundle.MemAssetDB.Values)
            {
                if (EfxObj == null)
                    continue;

                if (EfxObj.name.Contains("hfx-"))
                {
                    EffectData effdata = new EffectData();
                    EffectData MemSearch = MemListEffect.FirstOrDefault(p => p.MemEffectName == EfxObj.name);
                    if (MemSearch != null)
                        continue;

                    effdata.MemEffctObject = EfxObj as GameObject;
                    effdata.MemDestroyTime = 0.0f;
                    effdata.MemEffectName = EfxObj.name;
                    
                    MemListEffect.Add(effdata);
                }
            }

            for(int i = 0; i < MemLoadEfxName.Count; ++i)
            {
                var eft = CLoadAssetBundle.GetInstance.LoadAssetALL(MemLoadEfxName[i]);
                if(eft == null) continue;

                for (int j = 0; j < eft.Length; j++)
                {
                    if (!(eft[j].name.Contains("hfx-"))) continue;

                    EffectData effdata = new EffectData();
                    EffectData MemSearch = MemListEffect.FirstOrDefault(p => p.MemEffectName == eft[j].name);
                    if (MemSearch != null)
                        continue;

                    effdata.MemEffctObject = eft[j] as GameObject;
                    effdata.MemDestroyTime = 0.0f;
                    effdata.MemEffectName = eft[j].name;

                    MemListEffect.Add(effdata);
                }
            }            
        }

        /// <summary>
        /// Rank battles need the player's own and registered mercenary effects plus the opponent's.
        /// The opponent's character is looked up by job, and each of their battle mercenaries by
        /// code. Both contribute their general skill, their skill list and their special skill.
        /// </summary>
        public List<string> EffectRankBattleSetting()
        {
            List<string> addlist = new List<string>();

            this.SetUserEffectName(addlist);
            this.SetMercenaryEffectName(addlist);

            //1. 상대방 어빌리티 카드가지고 옴!
            //주인공 스킬
            CCharacterData chardb = COtherXMLParser.GetInstance.GetCharacterData (CRankBattleManager.GetInstance.MemBattleUser.job_);
            if (chardb != null)
            {
                this.SetEffectName(addlist, chardb.MemGeneralSkill, chardb.MemSkillList);
                this.SetEffectDataName(addlist, chardb.MemSpecialSkill);
            }

            for (int i = 0; i < CRankBattleManager.GetInstance.MemBattleUser.battlemer_.Count; i++)
            {

                CMercenaryBase memmer = COtherXMLParser.GetInstance.GetMercenaryData(CRankBattleManager.GetInstance.MemBattleUser.battlemer_[i].mercode_);
                if (memmer != null)
                {
                    this.SetEffectName(addlist, memmer.MemGeneralAttack, memmer.MemSkillList);
                    this.SetEffectDataName(addlist, memmer.MemSpecialSkill);
                }
            }

            return addlist;
        }
        
        /// <summary>
        /// World boss fights add the current boss monster's general skill and skill list, but no
        /// special skill, plus the mercenaries of every friend in the boss manager's list.
        /// </summary>
        public List<string> EffectWorldBossSetting()
        {
            List<string> addlist = new List<string>();

            this.SetUserEffectName(addlist);
            this.SetMercenaryEffectName(addlist);
            int _ = CWorldBossManager.GetInstance.GetCurrBossCode();
            
            CMonsterData data = COtherXMLParser.GetInstance.GetMonsterData(_);

            if(data != null)
            {
                this.SetEffectName(addlist, data.MemGeneralSkill, data.MemSkillList);
            }
                                     
            this.SetWorldBossFriendEffectName(addlist);
            return addlist;
        }

        /// <summary>
        /// Friend mercenary entries that are null, or that have no mercenary data, are skipped.
        /// </summary>
        private void SetWorldBossFriendEffectName(List<string> addlist_)
        {
            foreach (CMyFriendData item in CWorldBossManager.GetInstance.MemFriendList)
            {
                foreach (CFriendMercenary item2 in item.MercenaryList)
                {
                    if (item2 == null)
                        continue;

                    if (item2.MemMercenary == null)
                        continue;

                    this.SetEffectName(addlist_, item2.MemMercenary.MemGeneralAttack, item2.MemMercenary.MemSkillList);
                    this.SetEffectDataName(addlist_, item2.MemMercenary.MemSpecialSkill);
                }
            }
        }

        /// <summary>
        /// Normal stages add the player, the registered mercenaries, the monsters on the current
        /// map and the rented friend mercenary.
        /// </summary>
        public List<string> EffectSetting()
        {
            List<string> addlist = new List<string>();

            this.SetUserEffectName(addlist);
            this.SetMercenaryEffectName(addlist);
            this.SetMonsterEffectName(addlist);
            this.SetRentalMercenaryEffectName(addlist);

            return addlist;
        }
        /// <summary>
        /// A skill code can add up to two names: the effect table's MemEffectName and the text-key
        /// table's MemUseSkillName. Missing entries, empty names and names already in the list are
        /// skipped, so the list keeps the order in which names first appear.
        /// </summary>
        private void SetEffectDataName(List<string> addlist_, ushort skillcode_)
        {
            CEffectData effData = COtherXMLParser.GetInstance.GetEffectData(skillcode_);
            if (effData != null && string.Empty != effData.MemEffectName && !addlist_.Contains(effData.MemEffectName))
            {
                addlist_.Add(effData.MemEffectName);
            }

            CEffectTextKeyData textkey_ = COtherXMLParser.GetInstance.GetEffectTextKeyData((int)skillcode_);
            if (textkey_ != null && string.Empty != textkey_.MemUseSkillName && !addlist_.Contains(textkey_.MemUseSkillName))
            {
                addlist_.Add(textkey_.MemUseSkillName);
            }
        }

        /// <summary>
        /// Adds the general skill first, then each skill in skilllist_ in order. skilllist_ must
        /// not be null.
        /// </summary>
        private void SetEffectName(List<string> addlist_, ushort generalskillcode_, List<ushort> skilllist_)
        {
            this.SetEffectDataName(addlist_, generalskillcode_);

            for (int j = 0; j < skilllist_.Count; j++)
            {
                this.SetEffectDataName(addlist_, skilllist_[j]);
            }
        }

        /// <summary>
        /// Once the tutorial is DONE, this adds character codes 1 to 4. It uses return rather than
        /// continue, so a missing code also drops all the codes after it. Before that point, only
        /// the player's own character code is used.
        /// </summary>
        private void SetUserEffectName(List<string> addlist_)
        {
            if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.DONE)
            {
                //기본 다 노출
                for (int i = 1; i < 5; i++)
                {
                    CCharacterData chardb = COtherXMLParser.GetInstance.GetCharacterData(i);
                    if (chardb == null)
                        return;

                    this.SetEffectName(addlist_, chardb.MemGeneralSkill, chardb.MemSkillList);
                    this.SetEffectDataName(addlist_, chardb.MemSpecialSkill);
                }
            }
            else
            {
                //메인 플레이어
                CCharacterData chardb = COtherXMLParser.GetInstance.GetCharacterData(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
                if (chardb == null)
                    return;

                this.SetEffectName(addlist_, chardb.MemGeneralSkill, chardb.MemSkillList);
                this.SetEffectDataName(addlist_, chardb.MemSpecialSkill);
            }
        }

        /// <summary>
        /// Covers registered mercenary slots 1 to 3 and skips empty slots. At the
        /// SOLDIER_ENCHANT_END tutorial step, it also adds the tutorial mercenaries for the
        /// player's job.
        /// </summary>
        private void SetMercenaryEffectName(List<string> addlist_)
        {
            for (int i = 1; i < 4; i++)
            {
                //용병장비 카드에 있는 용병별 전부!
                if (cRegistSoldier.GetInstance.GetData(i) == null)
                    continue;
                                
                CMercenaryBase memmer = COtherXMLParser.GetInstance.GetMercenaryData(cRegistSoldier.GetInstance.GetData(i).code_);
                if (memmer == null)
                    continue;

                this.SetEffectName(addlist_, memmer.MemGeneralAttack, memmer.MemSkillList);
                this.SetEffectDataName(addlist_, memmer.MemSpecialSkill);
            }

            if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == eTutorialState.SOLDIER_ENCHANT_END)
            {
                //튜토리얼시 노출되는 시킬 및 용병 카드 
                int[] tutorialIDs = CTempDataGather.GET_TUTORIAL_MERCENARY_BY_JOB(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
                for (int i = 0; i < tutorialIDs.Length; i++)
                {
                    CMercenaryBase memmer = COtherXMLParser.GetInstance.GetMercenaryData(tutorialIDs[i]);
                    if (memmer == null)
                        continue;

                    this.SetEffectName(addlist_, memmer.MemGeneralAttack, memmer.MemSkillList);
                    this.SetEffectDataName(addlist_, memmer.MemSpecialSkill);
                }
            }            
        }

        /// <summary>
        /// Walks the map keys "BattleMapData0", "BattleMapData1" and so on, up to
        /// MemBattleMapSettingCount, and stops at the first missing key. For each BattleMapData,
        /// ArryMonster is read at every index of vPlayerPos, so it must be at least that long.
        /// Monsters contribute only their general skill and skill list.
        /// </summary>
        private void SetMonsterEffectName(List<string> addlist_)
        {
            for (int i = 0; i < CMapDataManager.GetInstance.MemBattleMapSettingCount; i++)
            {
                if(!CMapDataManager.GetInstance.MemObjDB.ContainsKey("BattleMapData" + i))
                    break;

                List<IMapObject> getList = CMapDataManager.GetInstance.MemObjDB["BattleMapData" + i];
                for (int j = 0; j < getList.Count; j++)
                {
                    BattleMapData battledata = getList[j] as BattleMapData;
                    if (battledata == null)
                        continue;

                    for (ushort k = 0; k < battledata.vPlayerPos.Length; k++)
                    {
                        CMonsterData memmon = COtherXMLParser.GetInstance.GetMonsterData(battledata.ArryMonster[k]);
                        if (memmon == null)
                            continue;
                        
                        this.SetEffectName(addlist_, memmon.MemGeneralSkill, memmon.MemSkillList);
                    }
                }
            }
        }

        /// <summary>
        /// Returns without adding anything when there is no rented friend mercenary.
        /// </summary>
        private void SetRentalMercenaryEffectName(List<string> addlist_)
        {
            if (SoldierBaseData.GetInstance.GetRentalFriendMercenary() == null)
                return;

            CFriendMercenary friendmer_ = SoldierBaseData.GetInstance.GetRentalFriendMercenary();
            this.SetEffectName(addlist_, friendmer_.MemMercenary.MemGeneralAttack, friendmer_.MemMercenary.MemSkillList);
            this.SetEffectDataName(addlist_, friendmer_.MemMercenary.MemSpecialSkill);
        }

        /// <summary>
        /// Each Efx*DataLoad empties the bundle-name list before refilling it, so names from an
        /// earlier battle type do not carry over. All of them always return true.
        /// </summary>
        public bool EfxWorldBossDataLoad()
        {
            bool retData = false;
            MemLoadEfxName.Clear();
            retData = EffectLoad(EffectWorldBossSetting());
            return retData;
        }

        public bool EfxRankBattleDataLoad()
        {
            bool retData = false;
            MemLoadEfxName.Clear();
            retData = EffectLoad(EffectRankBattleSetting());
            return retData;
        }

        public bool EfxDataLoad()
        {
            bool retData = false;
            MemLoadEfxName.Clear();
            retData = EffectLoad(EffectSetting());
            return retData;
        }

        /// <summary>
        /// Both the bundle-name list and the template list end up empty. The running effects in
        /// MemCurrentEffect are not touched.
        /// </summary>
        public void EfxAllRemoveAll()
        {
            int count_ = MemLoadEfxName.Count;

            for (int i = 0; i < count_; i++)
            {
                MemLoadEfxName.RemoveAt(0);
            }

            MemLoadEfxName.Clear();

            for(int i=0; i < count_ && MemListEffect.Count > 0; i++)
            {
                MemListEffect.RemoveAt(0);
            }

            MemListEffect.Clear();
        }

        /// <summary>
        /// Queues every bundle listed under "BattleEffect/devide", skipping duplicate names.
        /// </summary>
        private bool EfxAllDataLoad()
        {
            List<AssetFileVerInfo> _listEff = CFileVerManager.GetInstance.MemAssetList["BattleEffect/devide"];
            
            foreach (var eff in _listEff)
            {
                if(!MemLoadEfxName.Contains(eff.Name))
                {
                    MemLoadEfxName.Add(eff.Name);
                }                
            }

            return true;
        }
        
        /// <summary>
        /// For each wanted name, the part before the first '@' is matched as a substring against
        /// every bundle name under "BattleEffect/devide". When a match is found, that prefix, not
        /// the bundle's full name, is queued. For example, "hfx-sword@hit" matches a bundle named
        /// "hfx-sword-01" and queues "hfx-sword". Any bundle that does not match but contains
        /// "hfx-common" queues "hfx-common" once. An empty list_ queues nothing. The method always
        /// returns true.
        /// </summary>
        private bool EffectLoad(List<string> list_)
        {   
            List<AssetFileVerInfo> _listEff = CFileVerManager.GetInstance.MemAssetList["BattleEffect/devide"];

            for(int i = 0; i<list_.Count; i++)
            {
                foreach (var eff in _listEff)
                {
                    string[] FindEffect = list_[i].Split('@');
                    if (eff.Name.Contains(FindEffect[0]))
                    {
                        if (!MemLoadEfxName.Contains(FindEffect[0]))
                        {
                            MemLoadEfxName.Add(FindEffect[0]);
                        }
                            
                    }
                    else if(eff.Name.Contains("hfx-common"))
                    {
                        if(!MemLoadEfxName.Contains("hfx-common"))
                            MemLoadEfxName.Add("hfx-common");
                    }
                }
            }            
            return true;
        }
        
        /// <summary>
        /// Returns the bundle loading progress and is meant to be polled. Every call that reaches
        /// 1.0 or more rebuilds the templates through LoadEffectListAdd, which also resets the IDs
        /// and the running list.
        /// </summary>
        public float EfxAssetLoad()
        {
            float abc = 0.0f;
            float currentpercent = 0.0f;
            abc = MemAssetbundle.LoadAssetBundle("BattleEffect/devide", MemLoadEfxName);
            abc = abc * 1.0f;
            currentpercent = abc;
            if (currentpercent >= 1.0f)
            {
                this.LoadEffectListAdd();
            }
            return currentpercent;
        }

    }

    /// <summary>
    /// Its handler is empty, so finished effects raise OnEffectEnd with no further effect unless it
    /// is reassigned.
    /// </summary>
    public class CEndeventTest
    {
        public void EndEventHandler(object sender, Effect.Event.EffectEndEventArgs e)
        {
        }
    }
}
