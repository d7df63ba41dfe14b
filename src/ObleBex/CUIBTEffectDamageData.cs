/*
 * Shows a floating battle text over a character, such as a damage number, status name, resistance
 * notice or reward, using a cloned NGUI label prefab. Create loads and clones the prefab, binds
 * the label and its animation, then calls Initalize. Initalize picks the text, colours, outline
 * and animation clip for the damage state, places the text at the target's camera-mapped position
 * and starts playback. The caller then runs Update each frame until it returns true, Clear hides
 * and resets the clone so Initalize can show it again, and Destroy removes it. Every method shares
 * the fields set by Create, so Create must succeed before any of the others do real work.
 */
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// Implements IBattleUIEffect. One instance owns exactly one cloned label object, from a
    /// successful Create until Destroy.
    /// </summary>
    class CUIBTEffectDamageData : IBattleUIEffect
    {
        /// <summary>
        /// Seconds accumulated by Update while the clone exists. Clear resets it to zero.
        /// </summary>
        float MemDelayTime = 0f;    // delay관련
        /// <summary>
        /// Root of the clone of the "BuffInfoText" prefab. It is null until Create succeeds and
        /// again after Destroy. Update, IsPlaying, Initalize and Destroy treat null as nothing to
        /// do.
        /// </summary>
        GameObject MemEffectBattleUI = null;    // 데미지명
        /// <summary>
        /// Label on the clone's first child. Every Set helper writes to it without a null check, so
        /// they all need Create to have bound it first.
        /// </summary>
        UILabel MemEffectBattleUILabel = null;  // 데미지명
        /// <summary>
        /// First child of the clone, carrying both the label and the Animation component whose clip
        /// Initalize selects and plays.
        /// </summary>
        GameObject MemEffectBattleAni = null;   // 데미지명
        /// <summary>
        /// Clip choice made by Initalize. Its enum member name is used as the clip name. As an enum
        /// field it starts at PassiveAni (0) until some state assigns it.
        /// </summary>
        NameList MemAniNameList;     // 데미지명
        /// <summary>
        /// Character the text follows. Update skips re-placing when it is null, and Clear sets it
        /// to null.
        /// </summary>
        Transform MemTargetObj = null;          // 캐릭터 위치
        Vector3 MemTargetPos = Vector3.zero;    // 캐릭터 위치
        /// <summary>
        /// Offset passed to ConvertPosToCameraNick together with the target position. Only the
        /// Damage state randomizes it, and Clear resets it to zero. Any other state uses whatever
        /// value is held, which is zero on a new or cleared instance.
        /// </summary>
        Vector3 MemRandomPos = Vector3.zero;    // 캐릭터 위치

        public CUIBTEffectDamageData() { }
        public bool Create(Vector3 position_, string text_, eDamageState effctState_)
        {
            return true;
        }
        /// <summary>
        /// Loads the prefab through CNGUIMngr, clones it, binds the label and animation from child
        /// 0, then hands off to Initalize. It returns false only when the load or the clone yields
        /// null. In that case no GameObject is bound, and Initalize, Update and IsPlaying all
        /// return early.
        /// </summary>
        public bool Create(Transform targetobj_, string text_, eDamageState effctState_)
        {
            // 올바르지 않은 이펙트 파일
            Object objOriginData = CNGUIMngr.GetInstance.LoadPrefab("BuffInfoText");
            // A null prefab means nothing is cloned and MemEffectBattleUI keeps its previous
            // value.
            if (objOriginData == null)
            {
                return false;
            }

            // 이펙트 복사
            MemEffectBattleUI = Object.Instantiate(objOriginData) as GameObject;
            if (MemEffectBattleUI == null)
            {
                return false;
            }

            // uilabel
            MemEffectBattleAni = MemEffectBattleUI.transform.GetChild(0).gameObject;
            MemEffectBattleUILabel = MemEffectBattleAni.GetComponent<UILabel>();

            // GetComponentInChildren also checks the child itself, so this normally finds the same
            // label as MemEffectBattleUILabel. Every state handled by Initalize overwrites this
            // text. Only an unlisted state leaves text_ as shown.
            UILabel effectLabel = MemEffectBattleAni.GetComponentInChildren<UILabel>();
            if (null != effectLabel)
            {
                effectLabel.text = text_.ToString();
            }

            // Initalize is public too and can run again on the same clone after Clear, without
            // reloading the prefab.
            Initalize(targetobj_, text_, effctState_);
            return true;
        }
        /// <summary>
        /// Styles the label for the given state, then positions, activates and plays it, returning
        /// at once if no clone exists. value_ appears only for Combo, Critical, Damage, HealHP,
        /// HealMP, Exp and Money. The other states show fixed English words or text looked up by id
        /// from COtherGameTextXml.
        /// </summary>
        public void Initalize(Transform targetobj_, string value_, eDamageState effctState_)
        {
            if (MemEffectBattleUI == null)
            {
                return;
            }

            // 텍스트 설정
            float Size = 0.1f;
            float normalSize = 0.15f;

            // A state with no case changes nothing here. The label keeps its current text and
            // colours, and MemAniNameList keeps its previous clip choice.
            switch (effctState_)
            {
                case eDamageState.Combo:
                    {
                        // Appends " Combo" to the value, so "3" shows as "3 Combo". No gradient or
                        // outline is set here, so those keep the values already on the label from
                        // the prefab or an earlier Initalize.
                        SetEffectBattleUI(value_ + " Combo", new Color32(255, 200, 60, 255));
                        MemAniNameList = NameList.DamageAni;
                    } break;
                case eDamageState.Block:
                    {
                        SetEffectBattleUI("Block", new Color32(255, 237, 83, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.DebuffImmunityAni;                       
                    } break;
                case eDamageState.Miss:
                    {
                        // Miss
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1712), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.DamageAni;
                    } break;
                case eDamageState.Hit:
                    {
                        SetEffectBattleUI("Hit", new Color32(255, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.DamageAni;
                    } break;
                case eDamageState.Critical:
                    {
                        // Critical differs from Damage in colour, a darker outline colour, the
                        // larger outline distance and the CriticalAni clip. It gets no random
                        // offset.
                        SetEffectBattleUI(value_.ToString(), new Color32(255, 94, 0, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(normalSize, new Color32(23, 0, 0, 255));
                        MemAniNameList = NameList.CriticalAni;                       
                    } break;
                case eDamageState.Damage:
                    {
                        SetEffectBattleUI(value_.ToString(), new Color32(219, 242, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 0, 0, 255));
                        MemAniNameList = NameList.DamageAni;                        
                        // Random.Range with int arguments excludes the upper bound, so x is one of
                        // -40, -30, ..., 30 and y one of -20, -15, ..., 15. For example, picks -2
                        // and 3 give the offset (-20, 15, -100).
                        MemRandomPos.x = Random.Range(-4, 4) * 10f;
                        MemRandomPos.y = Random.Range(-4, 4) * 5f;
                        MemRandomPos.z = -100f;
                    } break;
                case eDamageState.Heal:
                    {
                        // Heal ignores value_ and shows only the looked-up text. HealHP and HealMP
                        // show the number instead.
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1716).ToString(), new Color32(51, 204, 0, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 5, 56, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.HealHP:
                    {
                        SetEffectBattleUI(value_.ToString(), new Color32(51, 204, 0, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 5, 56, 255));
                        MemAniNameList = NameList.DamageAni;
                    } break;
                case eDamageState.HealMP:
                    {
                        SetEffectBattleUI(value_.ToString(), new Color32(59, 156, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 5, 56, 255));
                        MemAniNameList = NameList.BuffAni;                        
                    } break;
                // 기존 버프들 ++ +
                #region -------------- 기존버프들
                case eDamageState.BUFF_POISON:
                    {
                        // The status entries in this region share one white base colour, one warm
                        // two-colour gradient, one dark outline and BuffAni. They differ only in
                        // the text id.
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1721), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(249, 209, 123, 255), new Color32(255, 26, 0, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF_BLEEDING:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1718), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(249, 209, 123, 255), new Color32(255, 26, 0, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.BuffAni;                        
                    } break;
                case eDamageState.BUFF_STURN:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1737), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(249, 209, 123, 255), new Color32(255, 26, 0, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF_SILENCE:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1715), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(249, 209, 123, 255), new Color32(255, 26, 0, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF_FREEZING:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1745), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(249, 209, 123, 255), new Color32(255, 26, 0, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF_PROVOCATION://도발
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1755), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(249, 209, 123, 255), new Color32(255, 26, 0, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF_BLOODSUCKING://흡혈
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1710), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(249, 209, 123, 255), new Color32(255, 26, 0, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF07:
                    {
                        // BUFF07 to BUFF09 share the yellow base colour used by Block and play
                        // DebuffApllyAni.
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1739), new Color32(255, 237, 83, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.DebuffApllyAni;
                    } break;
                case eDamageState.BUFF08:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1742), new Color32(255, 237, 83, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.DebuffApllyAni;
                    } break;
                case eDamageState.BUFF09:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1732), new Color32(255, 237, 83, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(36, 25, 0, 255));
                        MemAniNameList = NameList.DebuffApllyAni;
                    } break;
                case eDamageState.BUFF11:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1419), new Color32(51, 0, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 9, 19, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF12:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1418), new Color32(204, 0, 0, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(27, 4, 0, 255));
                    } break;
                case eDamageState.BUFF13:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1433), new Color32(51, 0, 255, 255));
                        SetEffectBattleUIGradien(new Color32(38, 104, 255, 255), new Color32(148, 236, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 9, 19, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;                    
                case eDamageState.BUFF14:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1432), new Color32(204, 0, 0, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(27, 4, 0, 255));
                        MemAniNameList = NameList.DebuffApllyAni;
                    } break;
                case eDamageState.BUFF15:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1424), new Color32(51, 0, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 9, 19, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF16:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1422), new Color32(51, 0, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 9, 19, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF17:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1381), new Color32(51, 0, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 9, 19, 255));
                    } break;
                case eDamageState.Exp:
                    {
                        // Exp passes a float Color, which converts implicitly to Color32, and sets
                        // no gradient or outline. A value of "120" shows "EXP: 120".
                        SetEffectBattleUI("EXP: " + value_, new Color(0.78f, 0.21f, 0.72f));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.Money:
                    {
                        // The value sits between two looked-up strings with no separator added, so
                        // any spacing must come from those strings.
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1697) + value_.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1702), new Color32(255, 200, 60, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 0, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                #endregion
                // The states from here on share the white-gradient or light-blue-gradient styling
                // with BuffAni. The resistance states use a pale cyan base colour and a black
                // outline.
                case eDamageState.BUFF_CLEAN:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1722), new Color32(70, 150, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 9, 19, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF_BARRIER:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1673), new Color32(70, 150, 255, 255));
                        SetEffectBattleUIGradien(new Color32(148, 236, 255, 255), new Color32(148, 236, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 9, 19, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BUFF_BARRIER_DEFANCE:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1749), new Color32(70, 150, 255, 255));
                        SetEffectBattleUIGradien(new Color32(148, 236, 255, 255), new Color32(148, 236, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 9, 19, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.POISON_RESISTANCE:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1606), new Color32(204, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 0, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.STURN_RESISTANCE:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1502), new Color32(204, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 0, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.SILENCE_RESISTANCE:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1459), new Color32(204, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 0, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.FREEZING_RESISTANCE:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1504), new Color32(204, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 0, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
                case eDamageState.BLEED_RESISTANCE:
                    {
                        SetEffectBattleUI(COtherGameTextXml.GetInstance.GetGameTextData(1466), new Color32(204, 255, 255, 255));
                        SetEffectBattleUIGradien(new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255));
                        SetEffectBattleUIOutlineSize(Size, new Color32(0, 0, 0, 255));
                        MemAniNameList = NameList.BuffAni;
                    } break;
            }

            // The target is stored only after styling. ConvertPosToCameraNick places the root from
            // the target's world position plus MemRandomPos, and Update repeats this call each
            // frame while the clip plays.
            MemTargetObj = targetobj_;
            CNickNameManager.GetInstance.ConvertPosToCameraNick(MemEffectBattleUI.gameObject, MemTargetObj.position, MemRandomPos);
            // The lookup uses the enum name, so DamageAni looks up a clip named "DamageAni". The
            // Animation component must hold a clip with exactly that name, and renaming an enum
            // member changes which clip is found.
            MemEffectBattleAni.animation.clip = MemEffectBattleAni.animation.GetClip(MemAniNameList.ToString());
            // The object is activated before Play so the clip starts on an active object. Both
            // scales are reset to one so each showing starts at the same size, whatever an earlier
            // playback left behind.
            MemEffectBattleUI.gameObject.SetActive(true);
            MemEffectBattleUI.transform.localScale = Vector3.one;
            MemEffectBattleAni.transform.localScale = Vector3.one;
            MemEffectBattleAni.animation.Play();
        }
        // Set DamageText ---        
        void SetEffectBattleUI(string test, Color32 color)
        {
            MemEffectBattleUILabel.text = test;
            MemEffectBattleUILabel.color = color;
        }
        /// <summary>
        /// Writes the top and bottom gradient colours only. Whether the gradient is drawn depends
        /// on the label's own settings.
        /// </summary>
        void SetEffectBattleUIGradien(Color32 top_, Color32 bottom_)
        {
            MemEffectBattleUILabel.gradientTop = top_;
            MemEffectBattleUILabel.gradientBottom = bottom_;
        }
        /// <summary>
        /// Switches the label to an outline effect and sets its distance and colour. Every switched
        /// state except Combo and Exp calls this.
        /// </summary>
        void SetEffectBattleUIOutlineSize(float size_, Color32 color_)
        {
            MemEffectBattleUILabel.effectStyle = UILabel.Effect.Outline;
            MemEffectBattleUILabel.effectDistance.Set(size_, size_);
            MemEffectBattleUILabel.effectColor = color_;
        }
        // SET ---

        public bool Update()
        {
            if (MemEffectBattleUI == null) { return true; }

            // Time accumulates even on the frame where the clip is found stopped.
            MemDelayTime += Time.deltaTime;

            // Checks the Animation component's isPlaying flag, so ending depends only on the clip
            // length and not on MemDelayTime.
            if (!MemEffectBattleAni.animation.isPlaying)
            {
                return true;
            }

            if (null != MemTargetObj)
            {
                CNickNameManager.GetInstance.ConvertPosToCameraNick(MemEffectBattleUI.gameObject, MemTargetObj.position,MemRandomPos);
            }

            return false;
        }
        /// <summary>
        /// Hides the root and resets the target, offset, timer, font style (bold) and root scale.
        /// The clone is kept so Initalize can show it again. It needs a successful Create, because
        /// the label and root are used without null checks.
        /// </summary>
        public void Clear()
        {
            MemTargetObj = null;
            MemDelayTime = 0f;
            MemEffectBattleUILabel.fontStyle = FontStyle.Bold;
            MemEffectBattleUI.transform.localScale = Vector3.one;
            MemEffectBattleUI.gameObject.SetActive(false);
            MemRandomPos = Vector3.zero;
        }
        /// <summary>
        /// Destroys the clone and nulls the field. A second call does nothing, and afterwards
        /// Update returns true and IsPlaying returns false.
        /// </summary>
        public void Destroy()
        {
            if (MemEffectBattleUI != null)
            {
                Object.Destroy(MemEffectBattleUI.gameObject);
                MemEffectBattleUI = null;
            }
        }
        /// <summary>
        /// Reports the root's active flag rather than the animation. The flag turns true in
        /// Initalize and false only in Clear. After the clip ends, Update already returns true
        /// while this still returns true until Clear runs.
        /// </summary>
        public bool IsPlaying()
        {
            if (MemEffectBattleUI == null) { return false; }
            return MemEffectBattleUI.gameObject.activeSelf;
        }

        /// <summary>
        /// Member names double as animation clip names through ToString in Initalize. The explicit
        /// numbers fix each member's integer value, and PassiveAni (0) is the default of the field
        /// holding the clip choice.
        /// </summary>
        enum NameList
        {
            PassiveAni = 0,
            DamageAni = 1,
            CriticalAni = 2,
            MissAni = 3,
            BuffAni = 4,
            DebuffApllyAni = 5,
            DebuffImmunityAni = 6,
        }
    }
}
