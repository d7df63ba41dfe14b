/*
 * Drives the center panel of a friend inventory window. It shows either the viewed friend's own
 * character or, when the owning CUI_FriendInventory returns one from GetMyFriendMercenary, that
 * mercenary, with its name line, attribute mark, job icon, rank bar, two equipment slots and a 3D
 * model you can rotate by dragging. Init must run first to bind the child widgets and input
 * handlers, and Open then fetches the owning window and sets the load state to ON. Each call to
 * CharacterUpDate polls the character loader until it reports 1.0, then spawns and attaches the
 * model and moves the state to LOAD. Close tears the model down. The equipped items live in
 * MemItem: slot 0 holds the weapon and slot 1 the armor.
 */
using UnityEngine;

namespace ObleBex
{
    public class CUI_FriendInven_Center
    {
        /// <summary>
        /// Scales the per-event pointer movement into degrees. For example, a 30 px drag with
        /// Time.deltaTime 0.02 turns the model 30 × 10 × 0.02 = 6 degrees.
        /// </summary>
        private const float ModelRotSpeed = 10f;

        private GameObject MemWin = null;
        private UISprite MemExpBar = null;
        private UILabel MemExpText = null;
        private UILabel MemcharName = null;
        private UITexture MemItemOne = null;
        private UILabel MemItemOneEnchant = null;
        private UIImagesIcon MemItemOneGrade = null;
        private UILabel MemItemOneGradeText = null;
        private UITexture MemItemTwo = null;
        private UILabel MemItemTwoEnchant = null;
        private UIImagesIcon MemItemTwoGrade = null;
        private UILabel MemItemTwoGradeText = null;
        private GameObject MemModelPosition = null;
        private UISprite MemModelRotation = null;
        private UISprite MemRank = null;
        private UIImagesIcon MemJob = null;
        private UIImagesIcon MemMark = null;

        /// <summary>
        /// Set in Open. Almost every other method dereferences it, so they must run after Open.
        /// </summary>
        private CUI_FriendInventory MemFriendInventory = null;

        /// <summary>
        /// Holds the 3D asset names of the equipped weapon and armor, which are passed to the
        /// character loader. Each is empty when its slot has no item.
        /// </summary>
        private string MemWeapon = string.Empty;
        private string MemArmor = string.Empty;

        public GameObject MemFriendModel = null;
        /// <summary>
        /// Index 0 holds the weapon and index 1 the armor. ItemEquipUpdate fills them, and they
        /// stay null when nothing of that type is equipped.
        /// </summary>
        private COwnItem[] MemItem = new COwnItem[2];

        /// <summary>
        /// Set to true once CharacterLoadOn attaches a model. CharacterUpDate only starts a load
        /// while this is false.
        /// </summary>
        public bool MemInvenModelState = false;
        private eModelRot MemModelRotState = eModelRot.NONE;
        /// <summary>
        /// Pointer x from the previous rotate event. It is recorded on press and replaced after
        /// every drag step, so each step turns the model only by the new movement.
        /// </summary>
        private float startposition_1, startposition_2;

        /// <summary>
        /// Stages passed to CharModelRotState: press, drag and click.
        /// </summary>
        public enum eModelRotStart
        {
            OnePonit = 0,
            TwoPonit,
            EndPonit
        }

        public enum eModelRot
        {
            NONE = 0,
            LEFT,
            RIGHT,
        }

        public enum eCharacterLoadState
        {
            NONE = 0,
            ON,
            LOAD,
        }
        /// <summary>
        /// Open sets this to ON, and CharacterUpDate sets it to LOAD after spawning. Close does not
        /// reset it, so only another Open re-arms loading.
        /// </summary>
        public eCharacterLoadState MemInvenCharLoadState { get; set; }

        /// <summary>
        /// Every path looked up here must exist under obj_, because each lookup result is
        /// dereferenced at once.
        /// </summary>
        public void Init(GameObject obj_)
        {
            MemWin = obj_;
            MemExpBar = MemWin.transform.FindChild("Info/exp").GetComponent<UISprite>();
            MemExpText = MemWin.transform.FindChild("Info/exp/exp_text").GetComponent<UILabel>();
            MemcharName = MemWin.transform.FindChild("Info/name").GetComponent<UILabel>();

            MemItemOne = MemWin.transform.FindChild("Info/Item0").GetComponent<UITexture>();
            MemItemOneEnchant = MemItemOne.transform.FindChild("enchant").GetComponent<UILabel>();
            MemItemOneGrade = MemItemOne.transform.FindChild("Grade").GetComponent<UIImagesIcon>();
            MemItemOneGradeText = MemItemOneGrade.transform.FindChild("Label").GetComponent<UILabel>();

            MemItemTwo = MemWin.transform.FindChild("Info/Item1").GetComponent<UITexture>();
            MemItemTwoEnchant = MemItemTwo.transform.FindChild("enchant").GetComponent<UILabel>();
            MemItemTwoGrade = MemItemTwo.transform.FindChild("Grade").GetComponent<UIImagesIcon>();
            MemItemTwoGradeText = MemItemTwoGrade.transform.FindChild("Label").GetComponent<UILabel>();

            MemMark = MemWin.transform.FindChild("Info/Mark").GetComponent<UIImagesIcon>();
            MemRank = MemWin.transform.FindChild("Info/rank").GetComponent<UISprite>();
            MemJob = MemWin.transform.FindChild("Info/Job").GetComponent<UIImagesIcon>();

            MemModelPosition = MemWin.transform.FindChild("ModelPosition").gameObject;
            MemModelRotation = MemWin.transform.FindChild("ModelRotation").GetComponent<UISprite>();

            // Press, drag and click on the rotation sprite map to the start, drag and end stages
            // of CharModelRotState.
            UIEventListener.Get(MemModelRotation.gameObject).onPress = this.ModelRotDelegateOne;
            UIEventListener.Get(MemModelRotation.gameObject).onDrag = this.ModelRotDelegateTwo;
            UIEventListener.Get(MemModelRotation.gameObject).onClick = this.ModelRotDelegateThree;

            // Both slots share ItemBtn. The item shown in a slot reaches the handler through the
            // listener parameter that ItemEquipUpdate sets.
            UIEventListener.Get(MemItemOne.gameObject).onClick = this.ItemBtn;
            UIEventListener.Get(MemItemTwo.gameObject).onClick = this.ItemBtn;
        }

        public void Open()
        {
            // Resolves the owning window by its registry key, so it must already be registered
            // with CNGUIMngr.
            MemFriendInventory = CNGUIMngr.GetInstance.MemGUIList["FriendInventoryWin"] as CUI_FriendInventory;
            ModelInfo();
            
            // Arms CharacterUpDate. The model itself is built by later CharacterUpDate calls.
            MemInvenCharLoadState = eCharacterLoadState.ON;
        }

        public void Close()
        {
            // Only tears down the model and loader data. The load state stays as it is.
            ModelDestroy();
        }
        
        public void FriendData()
        {
            // Replaces the formatted name line with the bare friend name, with no level or colour
            // tags.
            MemcharName.text = CMessengerManager.GetInstance.MemViewFriendInfoName;
        }

        /// <summary>
        /// Fills the name line and icons from one of two sources: the friend's own data when no
        /// mercenary is selected, otherwise the mercenary's data.
        /// </summary>
        public void ModelInfo() //캐릭터 정보
        {
            CMyFriendMercenary data = null;

            if (MemFriendInventory.GetMyFriendMercenary() != null)
            {
                data = MemFriendInventory.GetMyFriendMercenary();
            }

            if (data == null)
            {
                // Looks the friend up by the name being viewed. A name missing from the dictionary
                // makes the indexer throw KeyNotFoundException.
                CFriendData mydata = CMyFriendDataBase.GetInstance.GetMyFriendsData()[CMessengerManager.GetInstance.MemViewFriendInfoName];
                // The bracketed hex codes are NGUI colour tags, so the level and the name are
                // drawn in different colours.
                MemcharName.text = "[FFE4BC]Lv." + mydata.level_ + " [FFFFFF]" + mydata.nickname_.ToString();

                CExpData expD = COtherXMLParser.GetInstance.GetExpData(mydata.level_);
                CExpData expNext = COtherXMLParser.GetInstance.GetExpData(mydata.level_ + 1);

                CCharacterData character = COtherXMLParser.GetInstance.GetCharacterData(mydata.job_);

                // Attribute and job codes start at 1 while icon indices start at 0. For example,
                // job 3 selects icon 2.
                MemMark.sellectIconNum = (int)(character.MemAttribute) - 1;
                // The rank bar is only shown for mercenaries.
                MemRank.gameObject.SetActive(false);
                MemJob.sellectIconNum = mydata.job_ - 1;
            }
            else
            {
                // The enchant suffix is added only when it is non-zero, for example "Lv.20 Name
                // +3" against "Lv.20 Name".
                if (data.enchant_ != 0)
                {
                    MemcharName.text = "[FFE4BC]Lv." + data.level_ + " [FFFFFF]" + data.mercenaryBase_.MemName + " +" + data.enchant_;
                }
                else
                {
                    MemcharName.text = "[FFE4BC]Lv." + data.level_ + " [FFFFFF]" + data.mercenaryBase_.MemName;
                }
                

                MemMark.sellectIconNum = (int)(data.mercenaryBase_.MemAttribute) - 1;
                MemRank.gameObject.SetActive(true);
                SetUIRankData((int)data.mercenaryBase_.MemRank);
                MemJob.sellectIconNum = (int)data.mercenaryBase_.MemJobCode - 1;
            }
        }

        /// <summary>
        /// Shows rank/6 of the rank sprite and shifts it by width/12 per rank, using integer
        /// arithmetic. For width 120 and rank 4: fill is 4/6 ≈ 0.67 and x = 60 − 10 × 4 = 20. For
        /// rank 6: fill is 1 and x = 0.
        /// </summary>
        public void SetUIRankData(int rank)
        {
            int rankXMove = (MemRank.width / 2) - (MemRank.width / 12) * rank;

            MemRank.fillAmount = rank / 6f;
            MemRank.transform.localPosition = new Vector3(rankXMove, MemRank.transform.localPosition.y, MemRank.transform.localPosition.z);
        }

        /// <summary>
        /// Builds the friend's own character at once instead of polling. It refreshes the info and
        /// slots first, because the loader needs the equipped asset names.
        /// </summary>
        public void LoadModel()
        {
            
            if (null != MemFriendModel)
            {
                UnityEngine.GameObject.Destroy(MemFriendModel);
                MemFriendModel = null;
            }

            ModelInfo();
            ItemEquipUpdate();
            // Slot 0 is the weapon. The loader receives an empty name when no weapon is equipped.
            if (GetEquipItemRender(0) != null)
                MemWeapon = GetEquipItemRender(0).MemBaseItem.MemItem3DName;
            else
                MemWeapon = string.Empty;

            if (GetEquipItemRender(1) != null)
                MemArmor = GetEquipItemRender(1).MemBaseItem.MemItem3DName;
            else
                MemArmor = string.Empty;

            // Despite its name, mylevel holds the friend's job_ code, which the loader uses as the
            // character code.
            byte mylevel = CMyFriendDataBase.GetInstance.GetMyFriendsData()[CMessengerManager.GetInstance.MemViewFriendInfoName].job_;
            GameObject obj = CLoadCharacterManager.GetInstace.GetUserCharacter(mylevel, MemArmor, MemWeapon, eWorldType.LIST);
            CharacterLoadOn(obj);
        }

        /// <summary>
        /// Attaches a freshly built model under the ModelPosition anchor and sets its scale,
        /// facing, idle animation and layer.
        /// </summary>
        public void CharacterLoadOn(GameObject Data_)
        {
            MemInvenModelState = true;

            MemFriendModel = Data_;
            MemFriendModel.transform.parent = MemModelPosition.transform;
            MemFriendModel.transform.position = MemModelPosition.transform.position;

            Vector3 _l = Vector3.zero;
            if (MemFriendInventory.GetMyFriendMercenary() == null)
            {
                // The friend's own character uses a fixed 0.9 scale. A mercenary instead uses its
                // MemTownScale and is raised by MemInvenHeight.
                _l.Set(0.9f, 0.9f, 0.9f);
                MemFriendModel.transform.localScale = _l;
                MemFriendModel.transform.localRotation = new Quaternion(0, 180, 0, 0);
                MemFriendModel.GetComponent<AnimationSupport>().SetWaitTwoPlay();
            }
            else
            {
                _l.Set(MemFriendInventory.GetMyFriendMercenary().mercenaryBase_.MemTownScale * 1f, 
                    MemFriendInventory.GetMyFriendMercenary().mercenaryBase_.MemTownScale * 1f, 
                    MemFriendInventory.GetMyFriendMercenary().mercenaryBase_.MemTownScale * 1f);
                MemFriendModel.transform.localScale = _l;
                MemFriendModel.transform.localRotation = new Quaternion(0, 180, 0, 0);
                MemFriendModel.GetComponent<AnimationSupport>().SetWaitOnePlay();
                // Overrides the anchor position set above, lifting the mercenary by its inventory
                // height.
                MemFriendModel.transform.position = new Vector3(MemModelPosition.transform.position.x,
                    MemModelPosition.transform.position.y + MemFriendInventory.GetMyFriendMercenary().mercenaryBase_.MemInvenHeight,
                    MemModelPosition.transform.position.z);
            }

            // Passing true includes inactive children, so every part of the model ends up on the
            // default layer, including parts enabled later.
            foreach (Transform child in Data_.GetComponentsInChildren<Transform>(true))
            {
                child.transform.gameObject.layer = (int)LAYER.DEFUALT;
            }

            // Clears the inventory equip error flag and closes the small loading indicator once
            // the model is in place.
            CGUIInventoryMngr.GetInstance.MemItemEquipError = false;
            CNGUIMngr.GetInstance.CloseSmallLoad();
        }

        //애니/캐릭터수정용
        public void CharacterUpDate()
        {
            // Does work only after Open has set ON and while no model is attached. A successful
            // spawn sets LOAD and the model flag, so later calls do nothing.
            if (MemInvenCharLoadState == eCharacterLoadState.ON && MemInvenModelState == false)
            {
                if (MemFriendInventory.GetMyFriendMercenary() == null)
                {
                    // In this branch the slots are refreshed on every poll, because the weapon and
                    // armor names are part of the load request.
                    ModelInfo();
                    ItemEquipUpdate();
                    if (GetEquipItemRender(0) != null)
                        MemWeapon = GetEquipItemRender(0).MemBaseItem.MemItem3DName;
                    else
                        MemWeapon = string.Empty;

                    if (GetEquipItemRender(1) != null)
                        MemArmor = GetEquipItemRender(1).MemBaseItem.MemItem3DName;
                    else
                        MemArmor = string.Empty;

                    byte mycode = CMyFriendDataBase.GetInstance.GetMyFriendsData()[CMessengerManager.GetInstance.MemViewFriendInfoName].job_;

                    // The loader reports progress. Only exactly 1.0 proceeds, and any other value
                    // returns so that the next call checks again.
                    if (CLoadCharacterManager.GetInstace.UserCharacterLoad(mycode, MemArmor, MemWeapon, eWorldType.LIST) == 1.0f)
                    {
                        // Removes any previous model before the new one replaces it.
                        if (null != MemFriendModel)
                        {
                            UnityEngine.GameObject.Destroy(MemFriendModel);
                            MemFriendModel = null;
                        }

                        MemFriendModel = CLoadCharacterManager.GetInstace.GetUserCharacter(mycode, MemArmor, MemWeapon, eWorldType.LIST);
                        // Applies the armor and weapon names to the spawned model before it is
                        // attached.
                        CLoadCharacterManager.GetInstace.ChangeCharacter(mycode, MemFriendModel, MemArmor, MemWeapon);
                        CharacterLoadOn(MemFriendModel);
                        MemInvenCharLoadState = eCharacterLoadState.LOAD;
                        MemInvenModelState = true;

                        // After a spawn for the friend's own character, the item popup is hidden,
                        // the soldier popup closed and the character popup refreshed. The
                        // mercenary branch below swaps the roles of those two popups.
                        MemFriendInventory.MemItemPopUp.ObjHide();
                        MemFriendInventory.MemSoldierPopUp.Close();
                        MemFriendInventory.MemCharPopup.SetData();

                        MemFriendModel.layer = (int)LAYER.DEFUALT;

                    }
                }
                else
                {
                    
                    // Mercenaries load by mercode_ alone. The info and slot refresh therefore runs
                    // only once loading reaches 1.0.
                    if (CLoadCharacterManager.GetInstace.AnotherCharacterLoad(MemFriendInventory.GetMyFriendMercenary().mercode_, eWorldType.LIST) == 1.0f)
                    {
                        ModelInfo();
                        ItemEquipUpdate();

                        if (null != MemFriendModel)
                        {
                            UnityEngine.GameObject.Destroy(MemFriendModel);
                            MemFriendModel = null;
                        }

                        MemFriendModel = CLoadCharacterManager.GetInstace.GetAnotherCharacter(MemFriendInventory.GetMyFriendMercenary().mercode_, eWorldType.LIST);
                        CharacterLoadOn(MemFriendModel);
                        MemInvenCharLoadState = eCharacterLoadState.LOAD;
                        MemInvenModelState = true;

                        MemFriendInventory.MemItemPopUp.ObjHide();
                        MemFriendInventory.MemCharPopup.Close();
                        MemFriendInventory.MemSoldierPopUp.SetData(MemFriendInventory.GetMyFriendMercenary());
                    }
                }
            }
        }

        /// <summary>
        /// Clears the loader's cloned and other character data and its cameras, then destroys the
        /// model and empties the cached names and slots. MemInvenCharLoadState is left untouched.
        /// </summary>
        public void ModelDestroy()
        {
            CLoaderCharacterManager.GetInstance.CloneCharacterClear();
            CLoaderCameraManager.GetInstance.CameraAllDelete();
            CLoaderCharacterManager.GetInstance.AnotherCharacterMemoryClear();

            GameObject.Destroy(MemFriendModel);

            MemInvenModelState = false;
            MemFriendModel = null;
            
            MemWeapon = string.Empty;
            MemArmor = string.Empty;

            MemItem[0] = null;
            MemItem[1] = null;
        }

        private void CharModelRotState(eModelRotStart state_, eModelRotStart modelstate_, GameObject obj_)
        {
            // Rotation needs a model, so every stage does nothing before one is attached.
            if (null == obj_)
                return;

            switch (state_)
            {
                case eModelRotStart.OnePonit:
                    modelstate_ = eModelRotStart.TwoPonit;

                    // With two or more touches, the first touch is read; otherwise the mouse
                    // position is read while the left button is held. If neither applies, the
                    // previous start x stays.
                    if (Input.touchCount > 1)
                    {
                        startposition_1 = Input.touches[0].position.x;
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        startposition_1 = Input.mousePosition.x;
                    }

                    // Starting a rotation closes any open tooltip.
                    if (CToolTipManager.GetInstance.MemTooltipOn)
                    {
                        CToolTipManager.GetInstance.Close();
                    }

                    break;
                case eModelRotStart.TwoPonit:
                    if (Input.touchCount > 1)
                    {
                        startposition_2 = Input.touches[0].position.x;
                        // The sign comes from start minus current. Moving the pointer from x 200
                        // to 170 gives +30, which is about 6 degrees at deltaTime 0.02, around the
                        // up axis.
                        obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
                        // Moving the start forward keeps later drag events from applying the same
                        // movement again.
                        startposition_1 = startposition_2;
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        startposition_2 = Input.mousePosition.x;
                        obj_.transform.Rotate(Vector3.up, (startposition_1 - startposition_2) * ModelRotSpeed * Time.deltaTime);
                        startposition_1 = startposition_2;
                    }
                    
                    break;
                case eModelRotStart.EndPonit:
                    modelstate_ = eModelRotStart.OnePonit;
                    break;
            }

           
        }

        /// <summary>
        /// The pressed flag and the drag delta are ignored, and positions are read from Input
        /// directly.
        /// </summary>
        void ModelRotDelegateOne(GameObject ptr_, bool obj_)
        {
            CharModelRotState(eModelRotStart.OnePonit, eModelRotStart.OnePonit, MemFriendModel);
        }

        void ModelRotDelegateTwo(GameObject ptr_, Vector2 delta)
        {
            CharModelRotState(eModelRotStart.TwoPonit, eModelRotStart.OnePonit, MemFriendModel);
        }

        void ModelRotDelegateThree(GameObject ptr_, object obj_)
        {
            CharModelRotState(eModelRotStart.EndPonit, eModelRotStart.OnePonit, MemFriendModel);
        }

        /// <summary>
        /// Returns null for an empty slot. Indices other than 0 and 1 throw
        /// IndexOutOfRangeException.
        /// </summary>
        public COwnItem GetEquipItemRender(int count_)
        {
            return MemItem[count_];
        }

        /// <summary>
        /// First resets both slots to texture numbers 1 and 2, with no enchant, no grade and no
        /// click parameter, then fills them from the friend's or the mercenary's equipment.
        /// </summary>
        public void ItemEquipUpdate()
        {
            MemItemOne.sellectTextureNum = 1;
            MemItemTwo.sellectTextureNum = 2;

            MemItemOneEnchant.text = string.Empty;
            MemItemTwoEnchant.text = string.Empty;
            MemItemOneGrade.gameObject.SetActive(false);
            MemItemTwoGrade.gameObject.SetActive(false);
            MemItemOneGradeText.gameObject.SetActive(false);
            MemItemTwoGradeText.gameObject.SetActive(false);
            UIEventListener.Get(MemItemOne.gameObject).parameter = null;
            UIEventListener.Get(MemItemTwo.gameObject).parameter = null;

            // Cleared here so that a slot with no matching item stays null for GetEquipItemRender
            // and LoadModel.
            MemItem[0] = null;
            MemItem[1] = null;

            if (MemFriendInventory.GetMyFriendMercenary() == null)
            {
                CFriendData my = CMyFriendDataBase.GetInstance.GetMyFriendsData()[CMessengerManager.GetInstance.MemViewFriendInfoName];

                foreach (_stEquipData n in my.equip)
                {
                    // Each item code must resolve to a CEquipItem, because the switch below reads
                    // MemEquipType from the cast result.
                    CBaseItem itemdata = COtherXMLParser.GetInstance.GetItemData((int)n.itemcode_);
                    CEquipItem _m = itemdata as CEquipItem;
                    // Only the enchant, option, value, durability and grade fields come from the
                    // equip data. The other constructor arguments are fixed at 0 or false.
                    COwnItem ownItem = new COwnItem(
                        itemdata, 0, 0, 0, (uint)n.enchant_,
                        (byte)n.itemopcode1_, (byte)n.itemopcode2_, (byte)n.itemopcode3_, (byte)n.itemopcode4_, (byte)n.itemopcode5_,
                        (uint)n.valueprob1_, (uint)n.valueprob2_, (uint)n.valueprob3_, (uint)n.valueprob4_, (uint)n.valueprob5_,
                        n.durability_, n.grade_, 0, false);
                    // Weapons go to slot 0 and armor to slot 1, and other equip types are ignored.
                    // A later entry of the same type overwrites an earlier one.
                    switch (_m.MemEquipType)
                    {
                        case CBaseItem.eEquipType.WEAPON:
                            MemItem[0] = ownItem;
                            UIEventListener.Get(MemItemOne.gameObject).parameter = ownItem;
                            MemItemOne.sellectTextureNum = itemdata.MemUINumber;

                            if (n.enchant_ != 0)
                            {
                                MemItemOneEnchant.text = "+" + n.enchant_;
                            }

                            // Grade 0 leaves the badge hidden. Grades from 1 up show text from
                            // ItemGrade and icon index grade − 1, so grade 2 shows icon 1.
                            if (n.grade_ != 0)
                            {
                                MemItemOneGrade.gameObject.SetActive(true);
                                MemItemOneGradeText.gameObject.SetActive(true);
                                MemItemOneGradeText.text = ItemGrade(n.grade_);
                                MemItemOneGrade.sellectIconNum = n.grade_ - 1;
                            }
                            break;
                        case CBaseItem.eEquipType.ARMOR:
                            MemItem[1] = ownItem;
                            UIEventListener.Get(MemItemTwo.gameObject).parameter = ownItem;
                            MemItemTwo.sellectTextureNum = itemdata.MemUINumber;

                            if (n.enchant_ != 0)
                            {
                                MemItemTwoEnchant.text = "+" + n.enchant_;
                            }

                            if (n.grade_ != 0)
                            {
                                MemItemTwoGrade.gameObject.SetActive(true);
                                MemItemTwoGradeText.gameObject.SetActive(true);
                                MemItemTwoGradeText.text = ItemGrade(n.grade_);
                                MemItemTwoGrade.sellectIconNum = n.grade_ - 1;
                            }
                            break;
                    }
                }
            }
            else
            {
                // Handles the mercenary's equip_ list with the same slot rules as the friend's own
                // list above.
                foreach (_stEquipData n in MemFriendInventory.GetMyFriendMercenary().equip_)
                {
                    CBaseItem itemdata = COtherXMLParser.GetInstance.GetItemData((int)n.itemcode_);
                    CEquipItem _m = itemdata as CEquipItem;
                    COwnItem ownItem = new COwnItem(
                        itemdata, 0, 0, 0, (uint)n.enchant_,
                        (byte)n.itemopcode1_, (byte)n.itemopcode2_, (byte)n.itemopcode3_, (byte)n.itemopcode4_, (byte)n.itemopcode5_,
                        (uint)n.valueprob1_, (uint)n.valueprob2_, (uint)n.valueprob3_, (uint)n.valueprob4_, (uint)n.valueprob5_,
                        n.durability_, n.grade_, 0, false);
                    switch (_m.MemEquipType)
                    {
                        case CBaseItem.eEquipType.WEAPON:
                            MemItem[0] = ownItem;
                            UIEventListener.Get(MemItemOne.gameObject).parameter = ownItem;
                            MemItemOne.sellectTextureNum = itemdata.MemUINumber;

                            if (n.enchant_ != 0)
                            {
                                MemItemOneEnchant.text = "+" + n.enchant_;
                            }

                            if (n.grade_ != 0)
                            {
                                MemItemOneGrade.gameObject.SetActive(true);
                                MemItemOneGradeText.gameObject.SetActive(true);
                                MemItemOneGradeText.text = ItemGrade(n.grade_);
                                MemItemOneGrade.sellectIconNum = n.grade_ - 1;
                            }
                            break;
                        case CBaseItem.eEquipType.ARMOR:
                            MemItem[1] = ownItem;
                            UIEventListener.Get(MemItemTwo.gameObject).parameter = ownItem;
                            MemItemTwo.sellectTextureNum = itemdata.MemUINumber;

                            if (n.enchant_ != 0)
                            {
                                MemItemTwoEnchant.text = "+" + n.enchant_;
                            }

                            if (n.grade_ != 0)
                            {
                                MemItemTwoGrade.gameObject.SetActive(true);
                                MemItemTwoGradeText.gameObject.SetActive(true);
                                MemItemTwoGradeText.text = ItemGrade(n.grade_);
                                MemItemTwoGrade.sellectIconNum = n.grade_ - 1;
                            }
                            break;
                    }
                }
            }
        }

        private void ItemBtn(GameObject ptr_, object obj_) //내 캐릭 아이템 누를시
        {
            // Empty slots carry a null parameter, so clicking them does nothing.
            if (obj_ == null)
                return;

            COwnItem _l = (COwnItem)obj_;
            // Opens the item popup for the clicked item and closes the character and soldier
            // popups so that only one is shown.
            MemFriendInventory.MemItemPopUp.SetData(_l);
            MemFriendInventory.MemCharPopup.Close();
            MemFriendInventory.MemSoldierPopUp.Close();
        }

        /// <summary>
        /// Maps grades 1 to 3 to fixed game text entries. Any other value, including 0, gives an
        /// empty string.
        /// </summary>
        private string ItemGrade(byte data_)
        {
            string _l = string.Empty;

            switch (data_)
            {
                case 1:
                    return _l = COtherGameTextXml.GetInstance.GetGameTextData(1709); //고급
                case 2:
                    return _l = COtherGameTextXml.GetInstance.GetGameTextData(1731); //희귀
                case 3:
                    return _l = COtherGameTextXml.GetInstance.GetGameTextData(1723); //명품
                default:
                    return string.Empty;
            }
        }
    }
}
