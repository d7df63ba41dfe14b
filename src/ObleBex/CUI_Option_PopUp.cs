/*
 * Drives an NGUI popup that shows one owned equipment item's grade, enchant level and three option
 * rows, and lets the player add the next option or reset an existing one in exchange for gold and
 * material items. Init binds the child widgets and button handlers once. Open or ItemDataUpDate
 * then fills them from a COwnItem and stores that item as the click parameter of every button. A
 * click opens a confirm popup, and its OK handler checks gold and materials before it raises a
 * front box and sends an add or reset request. EftStart, per-frame UpDate calls and EftEnd play
 * the lock and cost animations, after which the popup is refreshed from the inventory manager's
 * option-popup data, with MemBtnLock shared as the flag that keeps a second request from starting
 * while one is pending.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// Plain class with no base type, so nothing here runs on its own: the owner must call Init
    /// once before anything else, then Open, and must forward a per-frame UpDate call for the
    /// animations to advance.
    /// </summary>
    public class CUI_Option_PopUp
    {
        /// <summary>
        /// 옵션 추가비용 정의
        /// </summary>
        private const int MemGradeOneCost = 1;
        private const int MemGradeTwoCost = 1;
        private const int MemGradeThreeCost = 1;
        /// <summary>
        /// Root object of the popup. Open and Clase switch it on and off, and its name is the key
        /// under which the close delegate is registered and later removed.
        /// </summary>
        private UnityEngine.GameObject MemObj;

        #region - UI변수 -

        /// <summary>
        /// The widget fields below are all assigned in Init by child path under MemObj; any other
        /// method used before Init throws on a null field.
        /// </summary>
        private UITexture MemItemtex;  // 아이템 이미지 
        private UIImagesIcon MemGrade; // 아이템 등급
        private UILabel MemGradeText;  // 등급지정새
        private UILabel MemEnchant;  // 강화치

        private UILabel MemName;  // 아이템 이름

        private UILabel Memlegend;  // 레전드 옵션

        private UILabel MemMagic;  // 매직 옵션

        private UILabel MemRare;   // 레어 옵션

        /// <summary>
        /// Row backgrounds. MaterialCountColor gives a row alpha 255 when the item's grade has
        /// reached it and alpha 150 otherwise, so rows that are still out of reach appear dimmed.
        /// </summary>
        private UISprite MemlegendObj;   // 레전드 배경
        private UISprite MemMagicObj;    // 매직 배경
        private UISprite MemRareObj;     // 레어 배경
        
        
        /// <summary>
        /// The three reset buttons share the ResetBtn handler, which tells them apart only by
        /// GameObject name ("MResetBtn", "RResetBtn", "LResetBtn"), so renaming them in the prefab
        /// changes which branch runs.
        /// </summary>
        private UIButton MemMagicResetBtn;    // 매직 리셋버튼

        private UIButton MemRareResetBtn;    // 레어 리셋버튼

        private UIButton MemlegendcResetBtn;    // 레전드리셋버튼

        /// <summary>
        /// Lock sprites cover rows the item has not unlocked. PopUpContent shows or hides them,
        /// AniEft fades and enlarges one during an add, and ResetEft shows and shrinks one during a
        /// reset.
        /// </summary>
        private UISprite MemMagicLock;  // 매직 리셋 실패시 자물쇠

        private UISprite MemRareLock;  // 레어 리셋 실패시 자물쇠

        private UISprite MemlegendLock;  // 레전드 리셋 실패시 자물쇠

        private UISprite MemMagicMatBox;    // 재료아이템 슬롯 매직

        private UISprite MemRareMatBox;     // 재료아이템 슬롯 레어

        private UISprite MemlegendMatBox;   // 재료아이템 슬롯 레전드


        /// <summary>
        /// Check marks flag the row the next add will fill. PopUpContent turns on at most one of
        /// them, and none for the highest grade.
        /// </summary>
        private UISprite MemMagicCheck;    // 매직견본 유무 

        private UISprite MemRareCheck;     // 레어견본 유무

        private UISprite MemlegendCheck;   // 레전드견본 유무

        /// <summary>
        /// Show "X n" with the required material count, or game text 1408 for rows more than one
        /// step above the current grade. MaterialCountColor colours them red or green against the
        /// owned count.
        /// </summary>
        private UILabel MemMagicMatCount;     // 재료아이템 수량 매직
       
        private UILabel MemRareMatCount;      // 재료아이템 수량 레어

        private UILabel MemlegendMatCount;    // 재료아이템 수량 레전드

        private UIButton MemAdditionBtn;     // 추가버튼

        private UILabel MemAdditionMoney;    // 비용표시

        private UITexture MemMagicMatTex;    // 매직 재료이미지


        private UITexture MemRareMatTex;     // 레어 재료이미지

        private UITexture MemlegendMatTex;    // 레전드 재료이미지

        private UIButton MemClaseBtn;        // 창 닫기 버튼

        /// <summary>
        /// The effect objects are looked up under the global UI root in Init, not under MemObj, so
        /// they live outside the popup's hierarchy and must be switched off explicitly in EftEnd.
        /// </summary>
        private UnityEngine.GameObject MemEft;  // 옵션추가 이펙트
        private UILabel MemAddGoldOutEft;       // 옵션추가시 소모 골드
        private UILabel MemResetGoldOutEft;     // 옵션리셋시 소모 골드

        private UnityEngine.GameObject MemEft_2; // 옵션추가 이펙트 2

        /// <summary>
        /// Gold-out effect. EftStart places it at a fixed local position and shows it;
        /// CostEffectStepOne or EftEnd hides it.
        /// </summary>
        private UnityEngine.GameObject MemGoldOutEffect; // 골드 사용 이펙트


        private UILabel MemCostText;            // 소모 비용 텍스트
        /// <summary>
        /// Position tween on the cost text. When it finishes, CostEffectEnd resets both tweens and
        /// hides the text.
        /// </summary>
        private TweenPosition MemCostTextPos; // 비용 텍스트 연출

        /// <summary>
        /// Alpha tween on the cost text. Its first finish calls CostEffectStepOne, which turns it
        /// into a one-second fade-out.
        /// </summary>
        private TweenAlpha MemCostTextAlpha;    // 비용 텍스트 점멸
        #endregion

        /// <summary>
        /// Set by AdditionBtn to the material count the add needs, (grade + 1) × rank, and compared
        /// in AddOkBtn with the count owned, so AdditionBtn must run before AddOkBtn.
        /// </summary>
        private int MemMItemCount; // 현재 가지고있는 재료아이템 수량
        /// <summary>
        /// NGUI colour tags put in front of label text. Each label uses the tag that matches the
        /// grade or the option row it shows.
        /// </summary>
        private string MemNomarlColor = "[FFFFFF]"; // 기본글씨 색상변경

        private string MemMagicColor = "[5E9EFF]"; // 매직 글씨 색상 변경

        private string MemRareColor = "[FFA247]"; // 레어 글씨 색상 변경

        private string MemLegendColor = "[A63CFF]"; // 레전드 글씨 색상 변경

        /// <summary>
        /// Item chosen by the last ResetBtn or AdditionBtn click. The OK handlers act on it instead
        /// of on their own parameter, which is always null.
        /// </summary>
        private COwnItem MemPopUpItemData;
        /// <summary>
        /// Seconds since EftStart. UpDate adds Time.deltaTime to it, and every animation step
        /// compares against it.
        /// </summary>
        private float MemShowTime = 0f;        // 연출 진행시간

        /// <summary>
        /// Step counter for UpDate's effect sequence. EftStart sets it to 1, the first UpDate moves
        /// it to 2, and timed branches advance it from there.
        /// </summary>
        private byte MemEftOrder = 0;        // 이펙트 진행순서

        /// <summary>
        /// True while an effect sequence runs. UpDate does nothing while it is false, and GetAction
        /// exposes it to callers.
        /// </summary>
        private bool MemAction = false;      // 연출 진행중일때

        /// <summary>
        /// Chooses the path UpDate takes: true plays the add sequence through AddAni, false plays
        /// the reset sequence through ResetAni. EftStart copies its argument here.
        /// </summary>
        private bool MemUpGrade = false;     // 추가버튼 눌렀을때 
        /// <summary>
        /// Request gate. While it is true a new reset or add may start; ResetBtn and AddOkBtn set
        /// it false when they begin, and cancel, failure paths, ResetOkBtn, ClaseBtn and
        /// ItemDataUpDate set it back to true.
        /// </summary>
        private bool MemBtnLock = true;


        /// <summary>
        /// Grade of the item shown, copied in Open and ItemDataUpDate. AddAni and ResetAni use it
        /// to pick which row's lock to animate.
        /// </summary>
        private byte MemLockKeyState = 0;    // 잠김 해제할 키가 무엇인지 체크
        /// <summary>
        /// Sub-step of the lock animation: 1 after EftStart, 2 once the timed trigger fires, and 3
        /// in ResetEft after the scale tween starts. It keeps each iTween call from starting more
        /// than once.
        /// </summary>
        private byte MemLockKeyAniState = 0; // 잠김 해제 연출 상태
        /// <summary>
        /// Lock alpha during an add. EftStart resets it to 1, and AniEft lowers it by 0.018 per
        /// call once 1.25 s have passed, so it reaches 0 after about 56 frames (1 / 0.018 ≈ 55.6).
        /// </summary>
        private float MemLockKeyAlpha = 1f; 

        /// <summary>
        /// Binds every widget by a fixed child path and wires the click handlers. A missing child
        /// makes GetComponent fail on null, so the prefab layout must match these paths exactly.
        /// </summary>
        public void Init(Transform obj_) {
            MemObj = obj_.gameObject;
            obj_.FindChild("Titlie/text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1916);
            MemItemtex = MemObj.transform.FindChild("Item_SlotPrefab/tex_Item").GetComponent<UITexture>();
            MemGrade = MemObj.transform.FindChild("Item_SlotPrefab/Grade").GetComponent<UIImagesIcon>();
            MemGradeText = MemObj.transform.FindChild("Item_SlotPrefab/Grade/Label").GetComponent<UILabel>();
            MemEnchant = MemObj.transform.FindChild("Item_SlotPrefab/enchant").GetComponent<UILabel>();
            MemlegendObj = MemObj.transform.FindChild("legend").GetComponent<UISprite>();
            Memlegend = MemObj.transform.FindChild("legend/Text").GetComponent<UILabel>();
            MemlegendLock = MemObj.transform.FindChild("legend/lock").GetComponent<UISprite>();
            MemlegendCheck = MemObj.transform.FindChild("legend/check").GetComponent<UISprite>();
            MemRareObj = MemObj.transform.FindChild("Rare").GetComponent<UISprite>();
            MemRare = MemObj.transform.FindChild("Rare/Text").GetComponent<UILabel>();
            MemRareLock = MemObj.transform.FindChild("Rare/lock").GetComponent<UISprite>();
            MemRareCheck = MemObj.transform.FindChild("Rare/check").GetComponent<UISprite>();
            MemMagicObj = MemObj.transform.FindChild("Magic").GetComponent<UISprite>();
            MemMagic = MemObj.transform.FindChild("Magic/Text").GetComponent<UILabel>();
            MemMagicLock = MemObj.transform.FindChild("Magic/lock").GetComponent<UISprite>();
            MemMagicCheck = MemObj.transform.FindChild("Magic/check").GetComponent<UISprite>();
            MemMagicMatBox = MemObj.transform.FindChild("MagicMat").GetComponent<UISprite>();
            MemMagicMatCount = MemObj.transform.FindChild("MagicMat/Text").GetComponent<UILabel>();
            MemMagicMatTex = MemObj.transform.FindChild("MagicMat/tex_Item").GetComponent<UITexture>();
            MemRareMatBox = MemObj.transform.FindChild("RareMat").GetComponent<UISprite>();
            MemRareMatCount = MemObj.transform.FindChild("RareMat/Text").GetComponent<UILabel>();
            MemRareMatTex = MemObj.transform.FindChild("RareMat/tex_Item").GetComponent<UITexture>();
            MemlegendMatBox = MemObj.transform.FindChild("legendMat").GetComponent<UISprite>();
            MemlegendMatCount = MemObj.transform.FindChild("legendMat/Text").GetComponent<UILabel>();
            MemlegendMatTex = MemObj.transform.FindChild("legendMat/tex_Item").GetComponent<UITexture>();

            MemMagicResetBtn = MemObj.transform.FindChild("MResetBtn").GetComponent<UIButton>();
            // The three reset buttons get the same caption from game text 1917.
            MemMagicResetBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1917); //초기화
            // Only the handler is bound here; the item each click acts on is attached later as the
            // listener parameter by Open or ItemDataUpDate.
            UIEventListener.Get(MemMagicResetBtn.gameObject).onClick = ResetBtn;

            MemRareResetBtn = MemObj.transform.FindChild("RResetBtn").GetComponent<UIButton>();
            MemRareResetBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1917); //초기화
            UIEventListener.Get(MemRareResetBtn.gameObject).onClick = ResetBtn;

            MemlegendcResetBtn = MemObj.transform.FindChild("LResetBtn").GetComponent<UIButton>();
            MemlegendcResetBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1917); //초기화
            UIEventListener.Get(MemlegendcResetBtn.gameObject).onClick = ResetBtn;

            MemAdditionBtn = MemObj.transform.FindChild("additionBtn").GetComponent<UIButton>();
            MemAdditionBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1918);
            MemAdditionMoney = MemObj.transform.FindChild("additionBtn/moneytext").GetComponent<UILabel>();
            // The cost text and both of its tweens live on the same child, so StartCostEffect can
            // animate position and alpha together.
            MemCostText = MemObj.transform.FindChild("additionBtn/cost_text").GetComponent<UILabel>();
            MemCostTextPos = MemObj.transform.FindChild("additionBtn/cost_text").GetComponent<TweenPosition>();
            MemCostTextAlpha = MemObj.transform.FindChild("additionBtn/cost_text").GetComponent<TweenAlpha>();
            UIEventListener.Get(MemAdditionBtn.gameObject).onClick = AdditionBtn;

            MemName = MemObj.transform.FindChild("name").GetComponent<UILabel>();
            MemClaseBtn = MemObj.transform.FindChild("ClaseBtn").GetComponent<UIButton>();
            UIEventListener.Get(MemClaseBtn.gameObject).onClick = ClaseBtn;

            // Each effect lookup walks from the scene root by path with GameObject.Find, so this
            // needs that hierarchy to be active when Init runs.
            MemEft = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-equip-option01").gameObject;
            MemEft_2 = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-equip-option02").gameObject;
            MemGoldOutEffect = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-coinout01").gameObject;
        }
        /// <summary>
        /// Fills every widget from data_ and shows the popup. The steps run in this order so that
        /// each button carries data_ as its click parameter before the player can press it.
        /// </summary>
        public void Open(COwnItem data_)
        {
            // Stops any iTween still running on the locks and restores them to opaque and scale 1,
            // so a popup reopened in the middle of an animation starts from a clean state.
            AniStop(MemMagicLock);
            AniStop(MemRareLock);
            AniStop(MemlegendLock);
            // The close delegate is registered before the null check, so it is added even when
            // data_ is null and the popup then stays hidden.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemObj.name,new INGUICloseType.SubWindowInit(Clase));
            
            if (data_ == null)
                return;
            CGUIInventoryMngr.GetInstance.SetItemPopUpOpenState(eInvenItemPopUpsOpen.eItem_Option_PopUp);
            CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(true);
            // The item icon is chosen by the base item's UI number, not loaded from a path.
            MemItemtex.sellectTextureNum = data_.MemBaseItem.MemUINumber;

            // 아이템 이미지 만 보입니다
            MemLockKeyState = data_.MemGrade;

            // Builds the title as colour tag + "[ " + grade name + " ] " + item name. A grade that
            // matches none of the four cases leaves the previous title on the label.
            if (data_.MemGrade == (int)eItem_Grade_Type.Normal)
            {

                MemName.text = MemNomarlColor + "[ " + GetGradeName(data_.MemGrade) + " ] " + data_.MemBaseItem.MemItemName;
            }
            else if (data_.MemGrade == (int)eItem_Grade_Type.Magic)
            {

                MemName.text = MemMagicColor + "[ " + GetGradeName(data_.MemGrade) + " ] " + data_.MemBaseItem.MemItemName;
            }
            else if (data_.MemGrade == (int)eItem_Grade_Type.Rare)
            {

                MemName.text = MemRareColor + "[ " + GetGradeName(data_.MemGrade) + " ] " + data_.MemBaseItem.MemItemName;
            }
            else if (data_.MemGrade == (int)eItem_Grade_Type.Epic)
            {
                MemName.text = MemLegendColor + "[ " + GetGradeName(data_.MemGrade) + " ] " + data_.MemBaseItem.MemItemName;
            }

            // Looks the item up again by code in the item table. Its MemEquipStats.MemGrade is the
            // "rank" used in every cost and material formula here, so a code that is not a
            // CEquipItem gives null and the rank reads below throw.
            CEquipItem ItemRank = COtherXMLParser.GetInstance.GetItemData(data_.MemBaseItem.MemItemCode) as CEquipItem;

            string _gradeString = string.Empty;

            // The grade label text is set only for the three grades above Normal; any other grade
            // gets an empty string.
            switch (data_.MemGrade)
            {
                case (int)eItem_Grade_Type.Magic:
                    _gradeString = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                    break;
                case (int)eItem_Grade_Type.Rare:
                    _gradeString = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                    break;
                case (int)eItem_Grade_Type.Epic:
                    _gradeString = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                    break;
            }


            MemGradeText.text = _gradeString;


            // A grade below 1 hides the grade badge. Otherwise the badge icon index is grade - 1,
            // so grade 1 selects icon 0, and the label takes the text and outline colours for that
            // grade.
            if (data_.MemGrade < 1)
            {
                MemGrade.gameObject.SetActive(false);
            }
            else
            {
                MemGrade.gameObject.SetActive(true);
                MemGrade.sellectIconNum = data_.MemGrade - 1;

                ItemGradeFontColor _color = new ItemGradeFontColor();

                MemGradeText.color = _color.GetItemGradeColor(data_.MemGrade);
                MemGradeText.effectColor = _color.GetItemGradeOutLineColor(data_.MemGrade);
            }

            MagicPrinter(data_);
            RarePrinter(data_);
            LegendPrinter(data_);
            // Passes the owned material total and the rank so the count label matching the item's
            // grade turns red or green.
            MaterialCountColor(data_.MemGrade, GetMaterialItemCount(), ItemRank.MemEquipStats.MemGrade);
            ResetBtnState(data_.MemGrade);
            // An enchant level of 0 shows nothing; otherwise the label shows "+" and the level,
            // for example "+7".
            if (data_.MemEnchantSlot == (uint)0)
                MemEnchant.text = string.Empty;
            else
                MemEnchant.text = "+" + data_.MemEnchantSlot.ToString();

            // The add price is rank² × (grade + 1) × 1500, passed through ComputeMoney for
            // display; for rank 3 and grade 1 that is 9 × 2 × 1500 = 27000 before formatting.
            MemAdditionMoney.text = ComputeMoney.GetInstance.Getmoney(OptionAddCost(data_.MemGrade, ItemRank.MemEquipStats.MemGrade)).ToString();

            MemObj.SetActive(true);

            // Sets which buttons, locks, checks and material slots are visible, and the "X n"
            // counts, for this grade.
            PopUpContent(data_.MemGrade, ItemRank.MemEquipStats.MemGrade);

            // Attaches data_ to each button's listener; ResetBtn and AdditionBtn receive it as
            // obj_ and cast it back to COwnItem.
            UIEventListener.Get(MemMagicResetBtn.gameObject).parameter = data_;

UIEventListener.Get(MemRareResetBtn.gameObject).parameter = data_;

UIEventListener.Get(MemlegendcResetBtn.gameObject).parameter = data_;

UIEventListener.Get(MemAdditionBtn.gameObject).parameter = data_;
         
        }
     
        /// <summary>
        /// 등급명을 가져 옵니다
        /// </summary>
        /// <param name="gradecode_">아이템등급코드</param>
        /// <returns>아이템 등급명</returns>
        private string GetGradeName(int gradecode_)
        {
            string _gradestring = string.Empty;

            switch (gradecode_)
            {
                case (int)(eItem_Grade_Type.Normal):
                    _gradestring = COtherGameTextXml.GetInstance.GetGameTextData(1905);
                    break;

                case (int)(eItem_Grade_Type.Magic):
                    _gradestring = COtherGameTextXml.GetInstance.GetGameTextData(1906);
                    break;

                case (int)(eItem_Grade_Type.Rare):
                    _gradestring = COtherGameTextXml.GetInstance.GetGameTextData(1907);
                    break;

                case (int)(eItem_Grade_Type.Epic):
                    _gradestring = COtherGameTextXml.GetInstance.GetGameTextData(1908);
                    break;

                default:
                    _gradestring = COtherGameTextXml.GetInstance.GetGameTextData(1582);
                    break;
            }

            return _gradestring;
        }



        /// <summary>
        /// GUI 닫기
        /// </summary>
        public void Clase()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemObj.name);
            MemObj.SetActive(false);
            CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
        }

        /// <summary>
        /// 닫기 버튼
        /// </summary>
        public void ClaseBtn(UnityEngine.GameObject ptr_, object obj_)
        {
            if (MemBtnLock == false)
            {
                MemBtnLock = true;
            }

            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0008");
            Clase();
        }



        /// <summary>
        /// 리셋버튼
        /// </summary>
        public void ResetBtn(UnityEngine.GameObject ptr_, object obj_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
            // With no item attached (Init done but Open never filled the parameter) the click only
            // plays the sound.
            if (obj_ == null)
                return;

            MemPopUpItemData = (COwnItem)obj_;

            // The magic row can be reset only while the item's grade is at most 1 and the rare row
            // only while it is at most 2. Refusing sets MemBtnLock to true and returns without a
            // popup; the legend button has no grade check.
            switch (ptr_.name)
            {
                case "MResetBtn":  // 매직
                    if (MemPopUpItemData.MemGrade > 1)
                    {
                        MemBtnLock = true;
                        return;

                    }

                    break;

                case "RResetBtn":  // 레어

                    if (MemPopUpItemData.MemGrade > 2)
                    {
                        MemBtnLock = true;
                        return;

                    }

                    break;

                case "LResetBtn":  // 레전드

                    break;


            }



            CEquipItem ItemRank = MemPopUpItemData.MemBaseItem as CEquipItem;

            // When a request is already in progress the click is ignored, and this branch leaves
            // MemBtnLock false until the confirm popup is answered or the popup closes.
            if (!MemBtnLock)
                return;


            MemBtnLock = false;

            string _gradeString = string.Empty;
            string _costString = string.Empty;

            // Prefixes the colour tag and name of the item's own grade to the popup text; a grade
            // outside these three cases adds only text 906.
            switch (MemPopUpItemData.MemGrade)
            {
                case (int)eItem_Grade_Type.Magic:

                    _gradeString = MemMagicColor + COtherGameTextXml.GetInstance.GetGameTextData(1709);

                    break;
                case (int)eItem_Grade_Type.Rare:

                    _gradeString = MemRareColor + COtherGameTextXml.GetInstance.GetGameTextData(1731);

                    break;
                case (int)eItem_Grade_Type.Epic:

                    _gradeString = MemLegendColor + COtherGameTextXml.GetInstance.GetGameTextData(1723);

                    break;

            }

            // The price comes from OptionResetCost with the item's grade and rank, so a grade
            // outside Magic, Rare and Epic shows a cost of 0.
            _costString = ComputeMoney.GetInstance.Getmoney(OptionResetCost(MemPopUpItemData.MemGrade, ItemRank.MemEquipStats.MemGrade)).ToString();

            // Builds the confirm message by formatting text 1147 with the coloured cost and text
            // 1759, then adds a new line with the grade text and text 906. OK calls ResetOkBtn and
            // cancel calls CloseBtn.
            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1147), "[FFD18D]" + _costString + COtherGameTextXml.GetInstance.GetGameTextData(1759)) + "\n" + _gradeString + COtherGameTextXml.GetInstance.GetGameTextData(906), COtherGameTextXml.GetInstance.GetGameTextData(1533), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, (object)null, ResetOkBtn, CloseBtn);


        }



        /// <summary>
        /// 추가버튼
        /// </summary>
        public void AdditionBtn(UnityEngine.GameObject ptr_, object obj_)
        {
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
            if (obj_ == null)
                return;

            MemPopUpItemData = (COwnItem)obj_;
            // Here the rank comes from casting the owned item's base item, whereas Open and the OK
            // handlers look it up by item code in the item table.
            CEquipItem ItemRank = MemPopUpItemData.MemBaseItem as CEquipItem;

            int _costItem = 0;

            // For Normal, Magic and Rare the need is (grade + 1) × rank; for example grade 2 and
            // rank 4 need 12. Any other grade, Epic included, leaves it at 0.
            switch (MemPopUpItemData.MemGrade)
            {
                case (int)eItem_Grade_Type.Normal:
                    _costItem = (MemPopUpItemData.MemGrade + 1) * ItemRank.MemEquipStats.MemGrade;
               

                    break;

                case (int)eItem_Grade_Type.Magic :
                    _costItem = (MemPopUpItemData.MemGrade + 1) * ItemRank.MemEquipStats.MemGrade;

                  
                    break;

                case (int)eItem_Grade_Type.Rare:
                    _costItem = (MemPopUpItemData.MemGrade + 1) * ItemRank.MemEquipStats.MemGrade;

                    break;


            }


            MemMItemCount = _costItem;
            // Formats game text 2171 with the material count; OK calls AddOkBtn and cancel calls
            // CloseBtn.
            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2171), _costItem), COtherGameTextXml.GetInstance.GetGameTextData(1533), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, (object)null, AddOkBtn, CloseBtn);



        }


        /// <summary>
        /// 초기화비용
        /// </summary>
        private int OptionResetCost(byte grade_, int rank_)
        {
            int _cost = 0;
            if (grade_ == (int)eItem_Grade_Type.Magic)
            {
                _cost = rank_ * rank_ * grade_ * 750;
            }
            else if (grade_ == (int)eItem_Grade_Type.Rare)
            {
                _cost = rank_ * rank_ * grade_ * 750;
            }
            else if (grade_ == (int)eItem_Grade_Type.Epic)
            {
                _cost = rank_ * rank_ * grade_ * 750;
            }


            return _cost;
        }

        /// <summary>
        /// 추가비용
        /// </summary>
        private int OptionAddCost(byte grade_, int rank_)
        {
            return rank_ * rank_ * (grade_ + 1) * 1500;
        }

        /// <summary>
        /// 교환비용
        /// </summary>
        private string LegendResetCost(int grade_)
        {
            string Temp = string.Empty;

            switch (grade_)
            {
                case 1:
                    Temp = "750";
                    break;

                case 2:
                    Temp = "6,000";
                    break;

                case 3:
                    Temp = "13,500";
                    break;

                case 4:
                    Temp = "48,000";
                    break;

                case 5:
                    Temp = "93,750";
                    break;

                case 6:
                    Temp = "162,000";
                    break;


            }


            return Temp;
        }

        /// <summary>
        /// 교환비용
        /// </summary>
        private string RareResetCost(int grade_)
        {
            string Temp = string.Empty;

            switch (grade_)
            {
                case 1:
                    Temp = "500";
                    break;

                case 2:
                    Temp = "4,000";
                    break;

                case 3:
                    Temp = "13,500";
                    break;

                case 4:
                    Temp = "32,000";
                    break;

                case 5:
                    Temp = "62,500";
                    break;

                case 6:
                    Temp = "108,000";
                    break;


            }


            return Temp;
        }

        /// <summary>
        /// 교환비용
        /// </summary>
        private string MagicResetCost(int grade_)
        {
            string Temp = string.Empty;

            switch (grade_)
            {
                case 1:
                    Temp = "250";
                    break;

                case 2:
                    Temp = "2,000";
                    break;

                case 3:
                    Temp = "6,750";
                    break;

                case 4:
                    Temp = "16,000";
                    break;

                case 5:
                    Temp = "31,250";
                    break;

                case 6:
                    Temp = "54,000";
                    break;


            }


            return Temp;
        }



        /// <summary>
        /// 매직
        /// </summary>
        public void MagicPrinter(COwnItem data_)
        {
            string _testitemslot = string.Empty;

            // A null item or an empty slot shows game text 1350 instead, in the magic colour.
            if (data_ == null || data_.MemItemslot1 == (int)eItemSlotKey.SLOT_NONE)
            {
                MemMagic.text = "[5E9EFF]" + COtherGameTextXml.GetInstance.GetGameTextData(1350);
                return;
            }



            // A slot key outside these cases leaves the label as it was, still showing the
            // previous item's text.
            switch (data_.MemItemslot1)
            {
                case (int)eItemSlotKey.SLOT_STR:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1207); //파워
                    MemMagic.text = "[5E9EFF]" + _testitemslot + (float)data_.MemItemslotvlue1;
                    break;

                case (int)eItemSlotKey.SLOT_CON:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1153); //건강
                    MemMagic.text = "[5E9EFF]" + _testitemslot + (float)data_.MemItemslotvlue1;
                    break;

                case (int)eItemSlotKey.SLOT_INT:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1151);//지식
                    MemMagic.text = "[5E9EFF]" + _testitemslot + (float)data_.MemItemslotvlue1;
                    break;

                case (int)eItemSlotKey.SLOT_HP:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1115); //체력
                    MemMagic.text = "[5E9EFF]" + _testitemslot + (float)data_.MemItemslotvlue1 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_MP:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1152);//마나
                    MemMagic.text = "[5E9EFF]" + _testitemslot + (float)data_.MemItemslotvlue1 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_ST:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1150);//스테미너
                    MemMagic.text = "[5E9EFF]" + _testitemslot + (float)data_.MemItemslotvlue1 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_ATK:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1033);//공격력
                    MemMagic.text = "[5E9EFF]" + _testitemslot + (float)data_.MemItemslotvlue1 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_DEF:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1059);//방어력
                    MemMagic.text = "[5E9EFF]" + _testitemslot + (float)data_.MemItemslotvlue1 + "%";
                    break;
            }
        }

        /// <summary>
        /// 레어
        /// </summary>
        public void RarePrinter(COwnItem data_)
        {
            string _testitemslot = string.Empty;

            if (data_ == null || data_.MemItemslot2 == 0)
            {
                if (data_ != null && data_.MemGrade == 1)
                {
                    MemRare.text = "[FFA247]" + COtherGameTextXml.GetInstance.GetGameTextData(1352);

                }
                else
                {
                    MemRare.text = "[FFA247]" + COtherGameTextXml.GetInstance.GetGameTextData(1352);

                }

                return;
            }

            switch (data_.MemItemslot2)
            {
                case (int)eItemSlotKey.SLOT_STR:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1209); //힘
                    MemRare.text = "[FFA247]" + _testitemslot + (float)data_.MemItemslotvlue2;

                    break;

                case (int)eItemSlotKey.SLOT_CON:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1161); //건강
                    MemRare.text = "[FFA247]" + _testitemslot + (float)data_.MemItemslotvlue2;
                    break;

                case (int)eItemSlotKey.SLOT_INT:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1159);//지식
                    MemRare.text = "[FFA247]" + _testitemslot + (float)data_.MemItemslotvlue2;
                    break;

                case (int)eItemSlotKey.SLOT_HP:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1117); //체력
                    MemRare.text = "[FFA247]" + _testitemslot + (float)data_.MemItemslotvlue2 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_MP:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1160);//마나
                    MemRare.text = "[FFA247]" + _testitemslot + (float)data_.MemItemslotvlue2 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_ST:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1158);//스테미너
                    MemRare.text = "[FFA247]" + _testitemslot + (float)data_.MemItemslotvlue2 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_ATK:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1035);//공격력
                    MemRare.text = "[FFA247]" + _testitemslot + (float)data_.MemItemslotvlue2 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_DEF:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1061);//방어력
                    MemRare.text = "[FFA247]" + _testitemslot + (float)data_.MemItemslotvlue2 + "%";
                    break;
            }
        }

        /// <summary>
        /// 레전드
        /// </summary>
        public void LegendPrinter(COwnItem data_)
        {
            string _testitemslot = string.Empty;


            if (data_ == null || data_.MemItemslot3 == 0)
            {

                if (data_ != null && data_.MemGrade == 2)
                {
                    Memlegend.text = "[A63CFF]" + COtherGameTextXml.GetInstance.GetGameTextData(1351);

                }
                else
                {
                    Memlegend.text = "[A63CFF]" + COtherGameTextXml.GetInstance.GetGameTextData(1351);

                }

                return;
            }

            switch (data_.MemItemslot3)
            {
                case (int)eItemSlotKey.SLOT_STR:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1208); //힘
                    Memlegend.text = "[A63CFF]" + _testitemslot + (float)data_.MemItemslotvlue3;

                    break;

                case (int)eItemSlotKey.SLOT_CON:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1157); //건강
                    Memlegend.text = "[A63CFF]" + _testitemslot + (float)data_.MemItemslotvlue3;
                    break;

                case (int)eItemSlotKey.SLOT_INT:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1155);//지식
                    Memlegend.text = "[A63CFF]" + _testitemslot + (float)data_.MemItemslotvlue3;
                    break;

                case (int)eItemSlotKey.SLOT_HP:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1116); //HP
                    Memlegend.text = "[A63CFF]" + _testitemslot + (float)data_.MemItemslotvlue3 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_MP:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1156);//마나
                    Memlegend.text = "[A63CFF]" + _testitemslot + (float)data_.MemItemslotvlue3 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_ST:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1154);//스테미너
                    Memlegend.text = "[A63CFF]" + _testitemslot + (float)data_.MemItemslotvlue3 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_ATK:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1034);
                    Memlegend.text = "[A63CFF]" + _testitemslot + (float)data_.MemItemslotvlue3 + "%";
                    break;

                case (int)eItemSlotKey.SLOT_DEF:

                    _testitemslot = COtherGameTextXml.GetInstance.GetGameTextData(1060);
                    Memlegend.text = "[A63CFF]" + _testitemslot + (float)data_.MemItemslotvlue3 + "%";
                    break;
            }
        }

        /// <summary>
        /// 재료아이템 글씨 색 변환
        /// </summary>
        public void MaterialCountColor(byte grade_, int itemcount_, int rank_)
        {
            switch (grade_)
            {
                case (int)eItem_Grade_Type.Normal:
                    if (itemcount_ < (grade_ + 1) * rank_)
                    {
                        MemMagicMatCount.color = new Color32(255, 0, 0, 255);
                    }
                    else if (itemcount_ > (grade_ + 1) * rank_)
                    {
                        MemMagicMatCount.color = new Color32(29, 219, 22, 255);
                    }

                    // Rows up to the one being unlocked get full alpha and the rest alpha 150.
                    // Count labels of rows further up get a neutral brown so that a red or green
                    // left over from another item does not show there.
                    MemMagicObj.color = new Color32(255, 255, 255, 255);
                    MemRareObj.color = new Color32(255, 255, 255, 150);
                    MemlegendObj.color = new Color32(255, 255, 255, 150);

                    MemMagicMatBox.color = new Color32(255, 255, 255, 255);
                    MemRareMatBox.color = new Color32(255, 255, 255, 150);
                    MemlegendMatBox.color = new Color32(255, 255, 255, 150);
                    MemRareMatCount.color = new Color32(127, 103, 97, 255);
                    MemlegendMatCount.color = new Color32(127, 103, 97, 255);
                    break;

                case (int)eItem_Grade_Type.Magic:
                    if (itemcount_ < (grade_ + 1) * rank_)
                    {
                        MemRareMatCount.color = new Color32(255, 0, 0, 255);
                    }
                    else if (itemcount_ > (grade_ + 1) * rank_)
                    {
                        MemRareMatCount.color = new Color32(29, 219, 22, 255);
                    }

                    MemMagicObj.color = new Color32(255, 255, 255, 255);
                    MemRareObj.color = new Color32(255, 255, 255, 255);
                    MemlegendObj.color = new Color32(255, 255, 255, 150);

                    MemMagicMatBox.color = new Color32(255, 255, 255, 255);
                    MemRareMatBox.color = new Color32(255, 255, 255, 255);
                    MemlegendMatBox.color = new Color32(255, 255, 255, 150);

                    MemlegendMatCount.color = new Color32(127, 103, 97, 255);
                    break;

                case (int)eItem_Grade_Type.Rare:
                    if (itemcount_ < (grade_ + 1) * rank_)
                    {
                        MemlegendMatCount.color = new Color32(255, 0, 0, 255);
                    }
                    else if (itemcount_ > (grade_ + 1) * rank_)
                    {
                        MemlegendMatCount.color = new Color32(29, 219, 22, 255);
                    }

                    MemMagicObj.color = new Color32(255, 255, 255, 255);
                    MemRareObj.color = new Color32(255, 255, 255, 255);
                    MemlegendObj.color = new Color32(255, 255, 255, 255);

                    MemMagicMatBox.color = new Color32(255, 255, 255, 255);
                    MemRareMatBox.color = new Color32(255, 255, 255, 255);
                    MemlegendMatBox.color = new Color32(255, 255, 255, 255);
                    break;

                // For Epic nothing changes, so colours from the previously shown item remain.
                case (int)eItem_Grade_Type.Epic:

                    break;
            }


        }
        /// <summary>
        /// 리셋버튼 색상변경
        /// </summary>
        public void ResetBtnState(byte grade_)
        {
            if (grade_ > 1)
            {
                MemMagicResetBtn.defaultColor = new UnityEngine.Color(0.58f, 0.58f, 0.58f);
            }
            else if (grade_ == 1)
            {
                MemMagicResetBtn.defaultColor = new UnityEngine.Color(1f, 1f, 1f);
            }


            if (grade_ > 2)
            {
                MemRareResetBtn.defaultColor = new UnityEngine.Color(0.58f, 0.58f, 0.58f);
            }
            else if (grade_ == 2)
            {
                MemRareResetBtn.defaultColor = new UnityEngine.Color(1f, 1f, 1f);
            }

        }


        /// <summary>
        /// 팝업의 아이템 데이터가 변경된 경우 팝업 다시 뿌려줌
        /// </summary>
        public void ItemDataUpDate(COwnItem data_)
        {
            if (data_ == null)
                return;

            // Re-opens the request gate, because this runs once a request has finished and its
            // animation is over.
            MemBtnLock = true;

            MemItemtex.sellectTextureNum = data_.MemBaseItem.MemUINumber;

            // 아이템 이미지 만 보입니다
            MemLockKeyState = data_.MemGrade;

            if (data_.MemGrade == (int)eItem_Grade_Type.Normal)
            {

                MemName.text = MemNomarlColor + "[ " + GetGradeName(data_.MemGrade) + " ] " + data_.MemBaseItem.MemItemName;
            }
            else if (data_.MemGrade == (int)eItem_Grade_Type.Magic)
            {

                MemName.text = MemMagicColor + "[ " + GetGradeName(data_.MemGrade) + " ] " + data_.MemBaseItem.MemItemName;
            }
            else if (data_.MemGrade == (int)eItem_Grade_Type.Rare)
            {

                MemName.text = MemRareColor + "[ " + GetGradeName(data_.MemGrade) + " ] " + data_.MemBaseItem.MemItemName;
            }
            else if (data_.MemGrade == (int)eItem_Grade_Type.Epic)
            {
                MemName.text = MemLegendColor + "[ " + GetGradeName(data_.MemGrade) + " ] " + data_.MemBaseItem.MemItemName;
            }

            CEquipItem ItemRank = COtherXMLParser.GetInstance.GetItemData(data_.MemBaseItem.MemItemCode) as CEquipItem;
            string _gradeString = string.Empty;

            switch (data_.MemGrade)
            {
                case (int)eItem_Grade_Type.Magic:
                    _gradeString = COtherGameTextXml.GetInstance.GetGameTextData(1709);
                    break;
                case (int)eItem_Grade_Type.Rare:
                    _gradeString = COtherGameTextXml.GetInstance.GetGameTextData(1731);
                    break;
                case (int)eItem_Grade_Type.Epic:
                    _gradeString = COtherGameTextXml.GetInstance.GetGameTextData(1723);
                    break;
            }


            MemGradeText.text = _gradeString;

            if (data_.MemGrade < 1)
            {
                MemGrade.gameObject.SetActive(false);
            }
            else
            {
                MemGrade.gameObject.SetActive(true);
                MemGrade.sellectIconNum = data_.MemGrade - 1;

                ItemGradeFontColor _color = new ItemGradeFontColor();

                MemGradeText.color = _color.GetItemGradeColor(data_.MemGrade);
                MemGradeText.effectColor = _color.GetItemGradeOutLineColor(data_.MemGrade);

            }


            // The add price is recomputed here because the grade has usually gone up, which raises
            // the (grade + 1) factor.
            MemAdditionMoney.text = ComputeMoney.GetInstance.Getmoney(OptionAddCost(data_.MemGrade, ItemRank.MemEquipStats.MemGrade)).ToString();

            MagicPrinter(data_);
            RarePrinter(data_);
            LegendPrinter(data_);
            PopUpContent(data_.MemGrade, ItemRank.MemEquipStats.MemGrade);

            if (data_.MemEnchantSlot == (uint)0)
                MemEnchant.text = string.Empty;
            else
                MemEnchant.text = "+" + data_.MemEnchantSlot.ToString();

            // The count stays 0 when no material item exists; otherwise it is the total over all
            // matching stacks.
            int _Materialcount = 0;
            if (MaterialItem() != null)
            {
                _Materialcount = GetMaterialItemCount();
            }


            ResetBtnState(data_.MemGrade);

            MaterialCountColor(data_.MemGrade, _Materialcount, ItemRank.MemEquipStats.MemGrade);
            if (data_.MemEnchantSlot == (uint)0)
                MemEnchant.text = string.Empty;
            else
                MemEnchant.text = "+" + data_.MemEnchantSlot.ToString();

            UIEventListener.Get(MemMagicResetBtn.gameObject).parameter = data_;

            UIEventListener.Get(MemRareResetBtn.gameObject).parameter = data_;

            UIEventListener.Get(MemlegendcResetBtn.gameObject).parameter = data_;

            UIEventListener.Get(MemAdditionBtn.gameObject).parameter = data_;

            // An item counts as the same when MemItemIndex matches. Each side is checked for null
            // first, since the inventory may have no item popup open on that side.
            if (CGUIInventoryMngr.GetInstance.GetLeftPopUpItem() != null)
            {
                if (CGUIInventoryMngr.GetInstance.GetLeftPopUpItem().MemItemIndex == data_.MemItemIndex)
                {
                    CGUIInventoryMngr.GetInstance.LeftItemPopUpUpDate(data_);

                }
            }


            if (CGUIInventoryMngr.GetInstance.GetRightPopUpItem() != null)
            {
                if (CGUIInventoryMngr.GetInstance.GetRightPopUpItem().MemItemIndex == data_.MemItemIndex)
                {
                    CGUIInventoryMngr.GetInstance.RightItemPopUpUpDate(data_);
                }

            }
        }
        #region -옵션 아이템 변경-. 


       /// <summary>
       /// 아이템 옵션 초기화 패킷 보내기
       /// </summary>
        public void ItemOptionReset(byte grade_, uint itemidex_)
        {
            CNGUIMngr.GetInstance.FrontBoxCreate();
              AsyncSocketSampleApp.FrmClient.GetInstance.ItemOptionReset(grade_, itemidex_);

        }

        /// <summary>
        /// 초기화 버튼
        /// </summary>
        private void ResetOkBtn(UnityEngine.GameObject ptr_, object obj_)
        {
            if (MemPopUpItemData == null)
                return;

            MemBtnLock = true;
            CEquipItem ItemRank = COtherXMLParser.GetInstance.GetItemData(MemPopUpItemData.MemBaseItem.MemItemCode) as CEquipItem;

            CPopupManager.GetInstance.PopupClose();

            // Uses the rank from the item table, so the check can differ from the price ResetBtn
            // displayed if the two lookups disagree.
            if (CPlayerManager.GetInstance.MyPlayerData.GetMoney() < OptionResetCost(MemPopUpItemData.MemGrade, ItemRank.MemEquipStats.MemGrade))
            {
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(690), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, (object)null, CGUIInventoryMngr.GetInstance.MoveShop, (UIEventListener.VoidDelegate)null);
                return;
            }

            // The reset request carries the item's current grade, unlike the add request, which
            // carries the target grade.
            ItemOptionReset(MemPopUpItemData.MemGrade, MemPopUpItemData.MemItemIndex);
        }




        /// <summary>
        /// 아이템 옵션 추가 패킷 보내기
        /// </summary>
        public void ItemOptionAdd(byte grade_, uint itemidex_, uint materialindex_)
        {
            CNGUIMngr.GetInstance.FrontBoxCreate();

                AsyncSocketSampleApp.FrmClient.GetInstance.ItemOptionAdd(grade_, itemidex_, materialindex_);
        }

        /// <summary>
        /// 추가버튼
        /// </summary>
        private void AddOkBtn(GameObject ptr_, object obj_)
        {
            if (MemBtnLock == false)
                return;


            MemBtnLock = false;
            byte _grade = 0;

            // Converts the current grade into the target grade: Normal becomes Magic, Magic
            // becomes Rare, Rare becomes Epic, and Epic becomes one step past Epic. Any other
            // value leaves 0.
            switch (MemPopUpItemData.MemGrade)
            {
                case (int)eItem_Grade_Type.Normal:
                    _grade = (byte)eItem_Grade_Type.Magic;
                    break;
                case (int)eItem_Grade_Type.Magic:
                    _grade = (byte)eItem_Grade_Type.Rare;
                    break;
                case (int)eItem_Grade_Type.Rare:
                    _grade = (byte)eItem_Grade_Type.Epic;
                    break;
                case (int)eItem_Grade_Type.Epic:
                    _grade = (byte)(eItem_Grade_Type.Epic + 1);
                    break;
            }

            CEquipItem ItemRank = COtherXMLParser.GetInstance.GetItemData(MemPopUpItemData.MemBaseItem.MemItemCode) as CEquipItem;

            // The money check uses the current grade, the same value Open passed to show the add
            // price.
            if (CPlayerManager.GetInstance.MyPlayerData.GetMoney() < OptionAddCost(MemPopUpItemData.MemGrade, ItemRank.MemEquipStats.MemGrade))
            {
                CPopupManager.GetInstance.PopupClose();
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(690), COtherGameTextXml.GetInstance.GetGameTextData(1571), COtherGameTextXml.GetInstance.GetGameTextData(1549), ePopUpWhere.NONE, (object)null, CGUIInventoryMngr.GetInstance.MoveShop, (UIEventListener.VoidDelegate)null);
                MemBtnLock = true;
                return;
            }
            // When no stack exists, or the total across all stacks is short, the player gets the
            // same message, text 815.
            if (MaterialItem() == null)
            {
                CPopupManager.GetInstance.PopupClose();
                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(815), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (object)null);
                MemBtnLock = true;
                return;
            }


            if (GetMaterialItemCount() < MemMItemCount)
            {
                CPopupManager.GetInstance.PopupClose();
                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(815), COtherGameTextXml.GetInstance.GetGameTextData(1533), string.Empty, ePopUpWhere.NONE, (object)null);
                MemBtnLock = true;
                return;

            }

            // Only the index of one stack, the one MaterialItem returns, is sent even when the
            // count check passed by adding several stacks together.
            ItemOptionAdd(_grade, MemPopUpItemData.MemItemIndex, MaterialItem().MemItemIndex);

            CPopupManager.GetInstance.PopupClose();
        }

        /// <summary>
        /// 팝업 취소 버튼
        /// </summary>
        private void CloseBtn(UnityEngine.GameObject ptr_, object obj_)
        {
            MemBtnLock = true;
            CPopupManager.GetInstance.PopupClose();
        }

        /// <summary>
        /// 재료로 사용할 아이템 찾기
        /// </summary>
        public COwnItem MaterialItem()
        {

            COwnItem _item = null;

            foreach (KeyValuePair<uint, COwnItem> temp in CInventoryManager.GetInstance.MemInven.MemInven)
            {
                if (temp.Value.MemBaseItem.MemItemCode == 10703)
                {

                    _item = temp.Value;
                }
            }

            return _item;
        }

        /// <summary>
        /// 재료에 해당하는 아이템 총 갯수 확인
        /// </summary>
        public int GetMaterialItemCount()
        {
            int _Count = 0;

            List<int> _CountList = new List<int>();

            foreach (KeyValuePair<uint, COwnItem> temp in CInventoryManager.GetInstance.MemInven.MemInven)
            {
                if (temp.Value.MemBaseItem.MemItemCode == 10703)
                {

                    _CountList.Add((int)temp.Value.MemCount);
                }
            }

            for (int i = 0; i < _CountList.Count; i++)
            {
                _Count += _CountList[i];

            }

            return _Count;
        }
        #endregion

        /// <summary>
        /// Lets the owner know whether an effect sequence is still running.
        /// </summary>
        public bool GetAction()
        {
            return MemAction;
        }

        #region - 연출 -
        /// <summary>
        /// Starts an effect sequence: true runs the add path, false runs the reset path. It resets
        /// the timer and both step counters, marks the UI as not force-closable, and for an add
        /// shows the gold effect and starts the floating cost text.
        /// </summary>
        public void EftStart(bool state_)
        {
            CNGUIMngr.GetInstance.NotCoercively = true;
            MemAction = true;
            MemShowTime = 0f;
            MemEftOrder = 1;
            MemLockKeyAniState = 1;
            MemLockKeyAlpha = 1f;
            MemEft.SetActive(state_);
            MemUpGrade = state_;
            MemGoldOutEffect.SetActive(state_);
            // The gold-out effect is always placed at this fixed local position, whichever row is
            // involved.
            MemGoldOutEffect.transform.localPosition = new UnityEngine.Vector3(-19f, -204f, 0f);

            if (state_)
            {
                StartCostEffect();
            }
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1106");

        }


        /// <summary>
        /// 연출 종료
        /// </summary>
        public void EftEnd()
        {
            CNGUIMngr.GetInstance.NotCoercively = false;
            CNGUIMngr.GetInstance.FrontBoxDelete();
            MemEft.SetActive(false);
            MemEft_2.SetActive(false);
            MemGoldOutEffect.SetActive(false);
            MemMagicLock.transform.localScale = new Vector3(1, 1, 1);
            MemRareLock.transform.localScale = new Vector3(1, 1, 1);
            MemlegendLock.transform.localScale = new Vector3(1, 1, 1);
            MemMagicLock.color = new Color(1,1,1,1);
            MemRareLock.color = new Color(1, 1, 1, 1);
            MemlegendLock.color = new Color(1, 1, 1, 1);
    
        }


        /// <summary>
        /// Shows the add price with a leading minus, for example "-27000", and plays both tweens
        /// forward. Each finish callback is added to the tween's onFinished list.
        /// </summary>
        private void StartCostEffect()
        {
            MemCostText.text = "-"+MemAdditionMoney.text;
            MemCostText.gameObject.SetActive(true);
            MemCostTextAlpha.PlayForward();
            MemCostTextPos.PlayForward();
            EventDelegate.Add(MemCostTextAlpha.onFinished, CostEffectStepOne);
            EventDelegate.Add(MemCostTextPos.onFinished, CostEffectEnd);
        }
        /// <summary>
        /// Runs when the first alpha tween ends and reconfigures it as a one-second fade from 1 to
        /// 0, hiding the gold effect at that moment.
        /// </summary>
        private void CostEffectStepOne()
        {
            MemCostTextAlpha.ResetToBeginning();
            MemCostTextAlpha.duration = 1f;
            MemCostTextAlpha.from = 1f;
            MemCostTextAlpha.to = 0f;
            MemCostTextAlpha.PlayForward();
            MemGoldOutEffect.SetActive(false);
        }
        /// <summary>
        /// Runs when the position tween ends. It rewinds both tweens and sets the alpha tween back
        /// to a fade from 0 to 1 over one second, so the next StartCostEffect fades the text in
        /// again, then hides it.
        /// </summary>
        private void CostEffectEnd()
        {
            MemCostTextAlpha.ResetToBeginning();
            MemCostTextPos.ResetToBeginning();
            MemCostTextAlpha.duration = 1f;
            MemCostTextAlpha.from = 0f;
            MemCostTextAlpha.to = 1f;
            MemCostText.gameObject.SetActive(false);
        }


        /// <summary>
        /// Steps the effect sequence; it has to be called every frame. Add path: the lock animation
        /// runs each frame, EftMem_2 appears after 1.35 s, and after 2.7 s the sequence ends and
        /// the popup redraws. Reset path: after 1.3 s the sequence ends and the popup redraws.
        /// </summary>
        public void UpDate()
        {
            if (MemAction)
            {
                MemShowTime += Time.deltaTime;

                if (MemUpGrade)
                {
                    AddAni();
                    if (MemEftOrder == 1)
                    {
                        MemEftOrder = 2;
                    }

                    // The second effect appears once, at 1.35 s, after AddAni has placed it on the
                    // target row's height.
                    if (MemShowTime > 1.35f && MemEftOrder == 2)
                    {
                        MemEft_2.SetActive(true);
                        MemEftOrder = 3;

                    }
                    else if (MemShowTime > 2.7f && MemEftOrder == 3)
                    {
                        // MemAction is cleared before redrawing, so from the next frame UpDate
                        // skips the whole block and the later timed branches of this path do not
                        // run.
                        MemAction = false;
                        MemEftOrder = 4;
                        EftEnd();
                        // Redraws from the inventory manager's option-popup data, which is
                        // expected to hold the item after the server's change.
                        ItemDataUpDate(CGUIInventoryMngr.GetInstance.GetOptionPopUpData());
                    }
                    else if (MemShowTime > 4f && MemEftOrder == 4)
                    {
                        MemEftOrder = 5;
                        CNGUIMngr.GetInstance.FrontBoxDelete();
                    }
                }
                else
                {

                    // On the reset path the row text is rewritten each frame until the 1.3 s mark
                    // ends the sequence.
                    ResetAni();
                    if (MemEftOrder == 1)
                    {
                        MemEftOrder = 2;

                    }

                    if (MemShowTime > 1.3f && MemEftOrder == 2)
                    {
                        MemAction = false;
                        MemEftOrder = 3;
                        // Redraws before EftEnd here, the opposite order to the add path; both
                        // orders run within the same frame.
                        ItemDataUpDate(CGUIInventoryMngr.GetInstance.GetOptionPopUpData());
                        EftEnd();

                    }
                    else if (MemShowTime > 1.6f && MemEftOrder == 3)
                    {
                        MemEftOrder = 4;
                        CNGUIMngr.GetInstance.FrontBoxDelete();
                    
                    }
                    else if (MemShowTime > 3f && MemEftOrder == 4)
                    {
                        MemEftOrder = 5;
                        CNGUIMngr.GetInstance.FrontBoxDelete();

                    }
                }
            }



        }

        /// <summary>
        /// Chooses the row that the add unlocks from the grade before the add: Normal animates the
        /// magic row, Magic the rare row and Rare the legend row. It also moves EftMem_2 to that
        /// row's height (-45, -103 or -162). Epic does nothing.
        /// </summary>
        public void AddAni()
        {



            switch (MemLockKeyState)
            {
                case (int)eItem_Grade_Type.Normal:
                    AniEft(MemMagicCheck, MemMagicLock);
                    MemEft_2.transform.localPosition = new Vector3(MemEft_2.transform.localPosition.x, -45f, MemEft_2.transform.localPosition.z);                    
                    break;

                case (int)eItem_Grade_Type.Magic:
                    AniEft(MemRareCheck, MemRareLock);
                    MemEft_2.transform.localPosition = new Vector3(MemEft_2.transform.localPosition.x, -103f, MemEft_2.transform.localPosition.z);
                    break;

                case (int)eItem_Grade_Type.Rare:
                    AniEft(MemlegendCheck, MemlegendLock);
                    MemEft_2.transform.localPosition = new Vector3(MemEft_2.transform.localPosition.x, -162f, MemEft_2.transform.localPosition.z);
                    break;


            }


        }


        /// <summary>
        /// After 1.35 s it hides the row's check mark and starts a single 1.5 s iTween scale of the
        /// lock to 3, guarded by MemLockKeyAniState. From 1.25 s on, each call lowers the lock
        /// alpha by 0.018, so the fade begins about 0.1 s before the scale.
        /// </summary>
        private void AniEft(UISprite check_, UISprite lock_)
        {

            if (MemShowTime > 1.35f && MemLockKeyAniState == 1)
            {
                check_.gameObject.SetActive(false);
                iTween.ScaleTo(lock_.gameObject, iTween.Hash("x", 3, "y", 3, "z", 0, "time", 1.5f));
                MemLockKeyAniState = 2;


            }

            if (MemShowTime > 1.25f)
            {
                lock_.color = new Color(1, 1, 1, MemLockKeyAlpha -= 0.018f);

            }

        }

        /// <summary>
        /// Chooses the row from the item's current grade, so a Magic item resets the magic row, and
        /// shows that row's "no option" text at once, before the server data returns.
        /// </summary>
        private void ResetAni()
        {
            switch (MemLockKeyState)
            {
                case (int)eItem_Grade_Type.Magic:
                    ResetEft(MemMagicLock);
                    
                    MemMagic.text = MemMagicColor + COtherGameTextXml.GetInstance.GetGameTextData(1350); // 매직옵션이없습니다.
                    break;

                case (int)eItem_Grade_Type.Rare:
                    ResetEft(MemRareLock);
                    MemRare.text = MemRareColor + COtherGameTextXml.GetInstance.GetGameTextData(1352);
                    break;

                case (int)eItem_Grade_Type.Epic:
                    ResetEft(MemlegendLock);
                    Memlegend.text = MemLegendColor + COtherGameTextXml.GetInstance.GetGameTextData(1351);
                    break;
            }

        }

        /// <summary>
        /// Each call shows the lock at full opacity and scale 3. After 0.2 s the state moves to 2,
        /// which in the same call starts a 1.5 s iTween scale toward 1, and state 3 keeps that
        /// tween from starting again.
        /// </summary>
        private void ResetEft(UISprite lock_)
        {
            lock_.gameObject.SetActive(true);

            lock_.color = new Color(1, 1, 1, 1);

            lock_.transform.localScale = new Vector3(3, 3, 3);




            if (MemShowTime > 0.2f && MemLockKeyAniState == 1)
            {


                MemLockKeyAniState = 2;


            }

            if (MemLockKeyAniState == 2)
            {
                iTween.ScaleTo(lock_.gameObject, iTween.Hash("x", 1, "y", 1, "z", 0, "time", 1.5f));

                MemLockKeyAniState = 3;

            }
        }

        /// <summary>
        /// Cancels any iTween on the lock and restores it to full opacity and scale 1; Open calls
        /// it for all three locks.
        /// </summary>
        private void AniStop(UISprite lock_)
        {
            iTween.Stop(lock_.gameObject);
            lock_.color = new Color(1, 1, 1, 1);
            lock_.transform.localScale = new Vector3(1, 1, 1);
        }
        /// <summary>
        /// Lays out the popup for a grade. The add button shows for every grade except Epic, a
        /// row's reset button shows once the grade has reached that row, locks show on rows above
        /// the grade, and material slots and counts show for the rows still to be unlocked.
        /// </summary>
        private void PopUpContent(byte grade_, int rank_)
        {
            switch (grade_)
            {
                case (int)eItem_Grade_Type.Normal:
                    MemAdditionBtn.gameObject.SetActive(true);
                    MemMagicResetBtn.gameObject.SetActive(false);
                    MemRareResetBtn.gameObject.SetActive(false);
                    MemlegendcResetBtn.gameObject.SetActive(false);
                    MemMagicLock.gameObject.SetActive(true);
                    MemRareLock.gameObject.SetActive(true);
                    MemlegendLock.gameObject.SetActive(true);
                    MemMagicMatBox.gameObject.SetActive(true);
                    MemRareMatBox.gameObject.SetActive(true);
                    MemlegendMatBox.gameObject.SetActive(true);
                    MemMagicCheck.gameObject.SetActive(true);
                    MemRareCheck.gameObject.SetActive(false);
                    MemlegendCheck.gameObject.SetActive(false);
                    MemMagicMatTex.gameObject.SetActive(true);
                    MemRareMatTex.gameObject.SetActive(false);
                    MemlegendMatTex.gameObject.SetActive(false);
                    // The count is (grade + 1) × rank for the next row; for example Normal with
                    // rank 5 uses grade byte 0 and shows "X 5". Rows more than one step up show
                    // text 1408.
                    MemMagicMatCount.text = "X " + (grade_ + 1) * rank_;
                    MemRareMatCount.text = COtherGameTextXml.GetInstance.GetGameTextData(1408);
                    MemlegendMatCount.text = COtherGameTextXml.GetInstance.GetGameTextData(1408);
                    break;

                case (int)eItem_Grade_Type.Magic:
                    MemAdditionBtn.gameObject.SetActive(true);
                    MemMagicResetBtn.gameObject.SetActive(true);
                    MemRareResetBtn.gameObject.SetActive(false);
                    MemlegendcResetBtn.gameObject.SetActive(false);
                    MemMagicLock.gameObject.SetActive(false);
                    MemRareLock.gameObject.SetActive(true);
                    MemlegendLock.gameObject.SetActive(true);
                    MemMagicMatBox.gameObject.SetActive(false);
                    MemRareMatBox.gameObject.SetActive(true);
                    MemlegendMatBox.gameObject.SetActive(true);
                    MemMagicCheck.gameObject.SetActive(false);
                    MemRareCheck.gameObject.SetActive(true);
                    MemlegendCheck.gameObject.SetActive(false);
                    MemMagicMatTex.gameObject.SetActive(true);
                    MemRareMatTex.gameObject.SetActive(true);
                    MemlegendMatTex.gameObject.SetActive(false);
                    MemMagicMatCount.text = "X " + (grade_ + 1) * rank_;
                    MemRareMatCount.text = "X " + (grade_ + 1) * rank_;
                    MemlegendMatCount.text = COtherGameTextXml.GetInstance.GetGameTextData(1408);
                    break;

                case (int)eItem_Grade_Type.Rare:
                    MemMagicResetBtn.gameObject.SetActive(true);
                    MemRareResetBtn.gameObject.SetActive(true);
                    MemlegendcResetBtn.gameObject.SetActive(false);
                    MemAdditionBtn.gameObject.SetActive(true);
                    MemMagicLock.gameObject.SetActive(false);
                    MemRareLock.gameObject.SetActive(false);
                    MemlegendLock.gameObject.SetActive(true);
                    MemMagicMatBox.gameObject.SetActive(false);
                    MemRareMatBox.gameObject.SetActive(false);
                    MemlegendMatBox.gameObject.SetActive(true);
                    MemMagicCheck.gameObject.SetActive(false);
                    MemRareCheck.gameObject.SetActive(false);
                    MemlegendCheck.gameObject.SetActive(true);
                    MemMagicMatTex.gameObject.SetActive(true);
                    MemRareMatTex.gameObject.SetActive(true);
                    MemlegendMatTex.gameObject.SetActive(true);
                    MemMagicMatCount.text = "X " + (grade_ + 1) * rank_;
                    MemRareMatCount.text = "X " + (grade_ + 1) * rank_;
                    MemlegendMatCount.text = "X " + (grade_ + 1) * rank_;
                    break;

                // At Epic every reset button, option row and material texture is shown, and the
                // add button, all locks, material slots and check marks are hidden.
                case (int)eItem_Grade_Type.Epic:
                    MemMagicResetBtn.gameObject.SetActive(true);
                    MemRareResetBtn.gameObject.SetActive(true);
                    MemlegendcResetBtn.gameObject.SetActive(true);
                    MemAdditionBtn.gameObject.SetActive(false);

                    MemMagicLock.gameObject.SetActive(false);
                    MemRareLock.gameObject.SetActive(false);
                    MemlegendLock.gameObject.SetActive(false);
                    MemMagicMatBox.gameObject.SetActive(false);
                    MemRareMatBox.gameObject.SetActive(false);
                    MemlegendMatBox.gameObject.SetActive(false);
                    MemMagicCheck.gameObject.SetActive(false);
                    MemRareCheck.gameObject.SetActive(false);
                    MemlegendCheck.gameObject.SetActive(false);
                    MemMagicMatTex.gameObject.SetActive(true);
                    MemRareMatTex.gameObject.SetActive(true);
                    MemlegendMatTex.gameObject.SetActive(true);
                    MemMagicMatCount.text = "X " + (grade_ + 1) * rank_;
                    MemRareMatCount.text = "X " + (grade_ + 1) * rank_;
                    MemlegendMatCount.text = "X " + (grade_ + 1) * rank_;
                    break;

            }
        }
        #endregion
    }
}
