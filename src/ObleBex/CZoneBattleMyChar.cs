/*
 * The player's own battle character. CreateObject chooses armor and weapon model names, from a
 * fixed per-class item list before the tutorial or from equipped items after it. It then loads the
 * user character model, scales it by the character table, and calls SetSoundListener.
 * SetMainCamera swaps in a fresh CCameraZoom on the current camera. SetAbilityData derives
 * level-scaled stats.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ObleBex {
    public class CZoneBattleMyChar : CZoneBattle {
        public CZoneBattleMyChar() { }

        public override bool CreateObject()
        {
            CBaseObject pData_ = MemObjectData;
            if (pData_ == null)
                return false;

            if (MemCreateObjectState != CZoneObject.eCreatObjectState.Ready)
                return false;

            string armor_ = string.Empty;
            string weapon_ = string.Empty;
            CMyCharacter pChar_ = MemObjectData as CMyCharacter;
            if (pChar_ != null) {
                // When the tutorial value is 0, each class gets a fixed pair of item codes. The
                // list is indexed by MemObjectCode - 1, so only object codes 1 through 4 have an
                // entry.
                if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == 0) {
			        List<ushort[]> ls_ = new List<ushort[]> {
				        new ushort[] { 1105, 1160 },
				        new ushort[] { 2110, 2160 },
				        new ushort[] { 3110, 3160 },
				        new ushort[] { 4112, 4159 }
			        };

                    for (int i = 0; i < ls_[pChar_.MemObjectCode -1].Length; ++i ) {
				        CBaseItem pItem_ = COtherXMLParser.GetInstance.GetItemData((int)ls_[pChar_.MemObjectCode -1][i]);

				        if(pItem_ != null) {
					        // Items are cast to CEquipItem to read the equip part. Each item fills
					        // whichever of armor or weapon it matches, and later matches overwrite
					        // earlier ones.
					        if((pItem_ as CEquipItem).MemEquipPart == CBaseItem.eEquipType.ARMOR) {
						        armor_ = pItem_.MemItem3DName;
					        }
					        else if((pItem_ as CEquipItem).MemEquipPart == CBaseItem.eEquipType.WEAPON) {
						        weapon_ = pItem_.MemItem3DName;
					        }
                        }
				    }
			    }
			    else {
                    foreach (var rdata_ in pChar_.equipData ) {
					    // Entries with a nonzero pk_ are skipped. Only entries with pk_ 0 supply
					    // model names.
					    if (rdata_.pk_ != 0) {
						    continue;
					    }
					    CBaseItem pItem_ = COtherXMLParser.GetInstance.GetItemData((int)rdata_.itemcode_);
					    if (pItem_ != null) {
						    if((pItem_ as CEquipItem).MemEquipPart == CBaseItem.eEquipType.ARMOR) {
							    armor_ = pItem_.MemItem3DName;
						    }
						    else if((pItem_ as CEquipItem).MemEquipPart == CBaseItem.eEquipType.WEAPON) {
							    weapon_ = pItem_.MemItem3DName;
						    }
                        }
				    }
                }
            }

            // Empty armor or weapon names are passed through as they stand when no matching item
            // was found.
            GameObject ob_ = CLoadCharacterManager.GetInstace.GetUserCharacter(pChar_.MemObjectCode, armor_, weapon_, eWorldType.DUNGEON);
            if (ob_ == null)
                return false;
            if (!CreateSettingObj(ref ob_))
                return false;

            CCharacterData pBase_ = COtherXMLParser.GetInstance.GetCharacterData(MemObjectData.MemObjectCode);
            // The model is scaled by the character table's dungeon scale after CreateSettingObj
            // has attached it.
            ob_.transform.localScale *= pBase_.MemDungeonScale;

            SetSoundListener();
            return true;
        }
        private void SetSoundListener()
        {
        }
        /// <summary>
        /// Any existing CCameraZoom is removed and a new one added, so the component always starts
        /// fresh. Unity defers Destroy to the end of the frame, so the old and new components both
        /// exist until then.
        /// </summary>
        protected override void SetMainCamera()
        {
            CCameraZoom pCameraZoom_ 
                = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponent<CCameraZoom>();
            if (null == pCameraZoom_)
            {
                pCameraZoom_ 
                    = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.AddComponent<CCameraZoom>();
            }
            else
            {
                UnityEngine.Object.Destroy(pCameraZoom_);
                pCameraZoom_ 
                    = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.AddComponent<CCameraZoom>();
            }
        }
        /// <summary>
        /// Level growth applies level - 1 times: level 1 uses table values as they are, and level
        /// 10 adds nine steps of HP, attack and defense. Current and max HP are set equal.
        /// </summary>
        public void SetAbilityData(CCharacterData data_, byte level_)
        {
            float hp_ = data_.MemHP;
            int nextlevel_ = level_ - 1;
            hp_ += (data_.MemLevelHp * nextlevel_);
            SetTotalHP(hp_);
            SetTotalMaxHP(hp_);
            MemAttack.Base = data_.MemAttack;
            MemAttack.Base += (data_.MemLevelAttack * nextlevel_);
            MemDefence.Base = data_.MemDefense;
            MemDefence.Base += (data_.MemLevelDefense * nextlevel_);
            MemMissProb.Base = data_.MemMissProb;
            MemAction.Base = data_.MemPuIncreaseAct;
            // Aggro is started with the object code, not a job code from the data.
            StartAggro(MemObjectData.MemObjectCode);
        }
    }
}
