/*
 * Holds one zone entity's data and the Unity GameObject built for it, and builds that object in
 * steps tracked by three state enums. Each creation method first checks that a state is Ready. It
 * picks a class prefix and default equipment codes from MemObjectCode and has CLoaderCharacter mix
 * a config and load the body. It then has CLoaderWeapon load the weapon, moving
 * MemCharacterLoadState from None to Character_Load_Success to Weapon_Load_Success before
 * attaching the weapon to dummy bones. SetData rearms an object for rebuilding; DestroyObject
 * tears the scene objects down and returns the create and change states to None.
 */
using UnityEngine;
using ObleBex;

namespace ObleBex
{
    /// <summary>
    /// Update, LateUpdate and SetMainCamera do nothing here, and CreateObject returns true for the
    /// GameObject overload and false for the parameterless one, so subclasses supply that
    /// behaviour.
    /// </summary>
    public class CZoneObject
    {
        /// <summary>
        /// CreateListCharacter and CreateZonePlayerCharacter do nothing unless this is Ready, which
        /// SetData sets. The list path leaves it at Loding, while the zone-player path and
        /// SetMyCharacter set End, and DestroyObject resets it to None.
        /// </summary>
        public enum eCreatObjectState
        {
            None,
            Ready,
            Loding,
            End
        }
        /// <summary>
        /// Gates CreateZonePlayerCharacterChange, which requires Ready and sets End; nothing in
        /// this class sets Ready, and DestroyObject resets it to None.
        /// </summary>
        public enum eChangeObjectState
        {
            None,
            Ready,
            Loding,
            End
        }
        /// <summary>
        /// Each load step is gated on the previous value, so a call that fails after the body step
        /// keeps Character_Load_Success. The next call then skips the body step and retries only
        /// the weapon.
        /// </summary>
        public enum eCharacterLoadState
        {
            None,
            Character_Load_Success,
            Weapon_Load_Success,
            End
        }

        public bool MemIsGhost;
        public bool MemIsChange;

        public eCreatObjectState MemCreateObjectState;
        public eChangeObjectState MemChangeObjectState;
        public eCharacterLoadState MemCharacterLoadState;

        /// <summary>
        /// The creation methods cast this to CMyCharacter or CPlayerCharacter, so the subtype must
        /// match the method used.
        /// </summary>
        public CBaseObject MemObjectData;
        public GameObject MemGameObject;
        public TextMesh MemTitleTextObj;
        public AnimationSupport MemAnimationSupport;
        protected static bool MemIsObjectLoad = false;

        public Vector3 MemCurrentPosition
        {
            get
            {
                return MemCurrentPosition_;
            } // get

            set
            {
                MemCurrentPosition_ = value;
            } // set
        } // MemCurrentPosition
        private Vector3 MemCurrentPosition_;
        /// <summary>
        /// Applied as transform.forward on the root; it starts as zero in the constructor.
        /// </summary>
        public Vector3 MemForward;

        public Transform MemDummyID;
        public Transform MemDummyDamage;
        public Transform MemDummyBody;
        public Transform MemDummyAttack;
        public Transform MemDummyC;

        public bool MemNickOpen;
        /// <summary>
        /// Made by CLoaderCharacter.AddShadow; DestroyObject destroys it separately and clears the
        /// field.
        /// </summary>
        public GameObject MemShadow;

        /// <summary>
        /// Every state starts at None, so no creation method does anything until something moves
        /// the matching state to Ready.
        /// </summary>
        public CZoneObject()
            : base()
        {
            MemTitleTextObj = null;
            MemObjectData = null;
            MemGameObject = null;
            MemCurrentPosition = Vector3.zero;
            MemForward = Vector3.zero;

            MemCreateObjectState = CZoneObject.eCreatObjectState.None;
            MemChangeObjectState = eChangeObjectState.None;
            MemCharacterLoadState = eCharacterLoadState.None;
            MemShadow = null;
        }


        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// GameObject Update Function...
        /// </summary>	
        public virtual void Update()
        {

        }
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// GameObject Late Update Function...
        /// </summary>	
        public virtual void LateUpdate()
        {

        }

        /// <summary>
        /// Copies another object's data onto this one and rearms creation: create state goes to
        /// Ready and load state to None, so the next creation call starts again from the body step.
        /// MemObjectData must be non-null on both objects. MemShadow, MemTitleTextObj and
        /// MemChangeObjectState are left as they are.
        /// </summary>
        public void SetData(CZoneObject chardata_)
        {		
            // Object here is UnityEngine.Object; Destroy takes effect after the current frame's
            // update, not immediately.
            Object.Destroy(MemGameObject);	
            MemObjectData.SetData(chardata_.MemObjectData);
             
            MemCurrentPosition = chardata_.MemCurrentPosition;
            MemForward = chardata_.MemForward;
            MemIsGhost = chardata_.MemIsGhost;
            MemCreateObjectState = eCreatObjectState.Ready;
            MemCharacterLoadState = eCharacterLoadState.None;   
        }		
        //-------------------------------------------------------------------------------------------------------
        public virtual bool CreateObject(GameObject createobject_)
        {
            return true;
        }		
        //-------------------------------------------------------------------------------------------------------
        public virtual bool CreateObject()
        {

            return false;
        } // CreateObject()
        
        protected virtual void SetMainCamera()
        {
        } // SetMainCamera
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// create LiveCharacter Ready State make Load
        /// </summary>	
        public virtual bool CreateListCharacter(string createName_)
        {
            CMyCharacter charData = MemObjectData as CMyCharacter;

            if (MemCreateObjectState != eCreatObjectState.Ready)
                return false;

            string strName1 = createName_;
            string strEquipItem1 = string.Empty;
            string strEquipItem2 = string.Empty;
            string strEquipItem3 = string.Empty;

            // Example: MemObjectCode 3 with createName_ "-dg" gives strName1 "ar-dg", class digit
            // "3", weapon "it3000" and armor "ar3200". Any code other than 2, 3 or 4 takes the
            // "wa" branch.
            switch (charData.MemObjectCode)
            {
                case 2:
                    strName1 = "ma" + strName1;
                    strEquipItem1 = "2";
                    strEquipItem2 = "it2000";
                    strEquipItem3 = "ma2200";
                    break;
                case 3:
                    strName1 = "ar" + strName1;
                    strEquipItem1 = "3";
                    strEquipItem2 = "it3000";
                    strEquipItem3 = "ar3200";
                    break;
                case 4:
                    strName1 = "th" + strName1;
                    strEquipItem1 = "4";
                    strEquipItem2 = "it4000";
                    strEquipItem3 = "th4200";
                    break;
                default:
                    strName1 = "wa" + strName1;
                    strEquipItem1 = "1";
                    strEquipItem2 = "it1200";
                    strEquipItem3 = "wa1200";
                    break;
            }

            // An equipped item overrides a default only when its item code's first decimal digit
            // equals the class digit. For example, on an "ar" character a weapon coded 3105
            // replaces "it3000" with its 3D name, while one coded 1105 is ignored. A failed lookup
            // or a non-equipment item ends the loop, so later items are not examined.
            foreach (_stItemData item in charData.equipData)
            {
                CBaseItem chk_item = COtherXMLParser.GetInstance.GetItemData((int)item.itemcode_);
                if (chk_item == null)
                    break;

                CEquipItem equip_item = chk_item as CEquipItem;

                if (equip_item == null)
                    break;

                switch (equip_item.MemEquipType)
                {
                    case CBaseItem.eEquipType.WEAPON:
                        if (chk_item.MemItemCode.ToString()[0] == strEquipItem1[0])
                            strEquipItem2 = equip_item.MemItem3DName;
                        break;
                    case CBaseItem.eEquipType.ARMOR:
                        if (chk_item.MemItemCode.ToString()[0] == strEquipItem1[0])
                            strEquipItem3 = equip_item.MemItem3DName;
                        break;
                }

            }

            string strConfigFile;

            // Only the armor code varies between classes here; the other slots are empty or the
            // fixed "character" string.
            strConfigFile = CLoaderCharacter.GetInstance.MixConfigCharacter(strName1
                                                                            , string.Empty
                                                                            , "character"
                                                                            , strEquipItem3
                                                                            , string.Empty); // 헤어코드, 몸 코드, 신발코드, 얼굴 코드
            GameObject character = null;
            WeaponElement weapon = null;

            // The body is loaded only on a first attempt, and the loaded object is kept directly
            // as MemGameObject.
            if (eCharacterLoadState.None == MemCharacterLoadState)
            {
                character = CLoaderCharacter.GetInstance.ProcGameObjConfig(strConfigFile);

                if (character != null) // load Character
                {
                    MemGameObject = character;
                    MemCharacterLoadState = CZoneObject.eCharacterLoadState.Character_Load_Success;
                }
            }

            if (MemCharacterLoadState == eCharacterLoadState.Character_Load_Success)
            {
                weapon = CLoaderWeapon.GetInstance.ProcGameObjWeapon(new CLoderData(strEquipItem2));
                if (weapon != null) // load Weapon;
                {
                    MemCharacterLoadState = CZoneObject.eCharacterLoadState.Weapon_Load_Success;
                }
            }

            // Failing here leaves the load state where it stopped, so a repeat call resumes from
            // that step.
            if (eCharacterLoadState.Weapon_Load_Success != MemCharacterLoadState)
                return false;

            // Adds an AnimationSupport when the loaded body lacks one, so SetWaitPlay always has a
            // component to act on.
            MemAnimationSupport = MemGameObject.GetComponent<AnimationSupport>();

            if (MemAnimationSupport == null)
            {
                MemAnimationSupport = MemGameObject.AddComponent<AnimationSupport>();
            }

            MemAnimationSupport.SetWaitPlay();

            if (MemGameObject == null)
                return false;

            if (weapon == null)
                return false;

            // The "th" class gets a mesh on both left and right dummies; the other classes use the
            // single Dummy_Weapon02.
            if (strName1.Contains("wa"))
            {
                weapon.AttachMesh(MemGameObject, "Dummy_Weapon02");
            }
            else if (strName1.Contains("ma"))
            {
                weapon.AttachMesh(MemGameObject, "Dummy_Weapon02");
            }
            else if (strName1.Contains("ar"))
            {
                weapon.AttachMesh(MemGameObject, "Dummy_Weapon02");
            }
            else if (strName1.Contains("th"))
            {
                weapon.AttachMesh(MemGameObject, "Dummy_LWeapon02");
                weapon.AttachMesh(MemGameObject, "Dummy_RWeapon02");
            }

            // The list path finishes at Loding rather than End, so a repeat call is refused by the
            // Ready check.
            MemCreateObjectState = eCreatObjectState.Loding;
            MemCharacterLoadState = eCharacterLoadState.End;


            return true;
        }

        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// create Character Ready State make Load
        /// </summary>	
        public virtual bool CreateZonePlayerCharacter(string createName_)
        {
            if (MemObjectData == null)
                return false;

            if (MemCreateObjectState != eCreatObjectState.Ready)
                return false;

            string strName1 = createName_;
            string strEquipItem1 = string.Empty;
            string strEquipItem2 = string.Empty;

            // Here the codes are the weapon and armor names directly, for example code 4 gives
            // "th" + createName_, "it4000" and "th4200".
            switch (MemObjectData.MemObjectCode)
            {
                case 2:
                    strName1 = "ma" + strName1;
                    strEquipItem1 = "it2000";
                    strEquipItem2 = "ma2200";
                    break;
                case 3:
                    strName1 = "ar" + strName1;
                    strEquipItem1 = "it3000";
                    strEquipItem2 = "ar3200";
                    break;
                case 4:
                    strName1 = "th" + strName1;
                    strEquipItem1 = "it4000";
                    strEquipItem2 = "th4200";
                    break;
                default:
                    strName1 = "wa" + strName1;
                    strEquipItem1 = "it1200";
                    strEquipItem2 = "wa1200";
                    break;
            }

            CPlayerCharacter charData = MemObjectData as CPlayerCharacter;
            string strEquipItem3Name = "armor";

            foreach (_stObjectItemData item in charData.equipitemdata_)
            {
                CBaseItem chk_item = COtherXMLParser.GetInstance.GetItemData((int)item.itemcode_);
                if (chk_item == null)
                    continue;

                CEquipItem equip_item = chk_item as CEquipItem;
                if (equip_item == null)
                    continue;

                switch (equip_item.MemEquipPart)
                {
                    case CBaseItem.eEquipType.WEAPON:
                        break;
                }
            }

            string strConfigFile;

            // The third slot gets the fixed "armor" string and the fourth the class armor code
            // from the switch.
            strConfigFile = CLoaderCharacter.GetInstance.MixConfigCharacter(
                                                            strName1
                                                            , string.Empty
                                                            , strEquipItem3Name
                                                            , strEquipItem2
                                                            , string.Empty); // 헤어코드, 몸 코드, 신발코드, 얼굴 코드
            GameObject character = null;
            WeaponElement weapon = null;

            // The probe body is destroyed at once; only the fact that it loaded is recorded in the
            // state.
            if (eCharacterLoadState.None == MemCharacterLoadState)
            {
                character = CLoaderCharacter.GetInstance.ProcGameObjConfig(strConfigFile);

                if (character != null) // load Character
                {
                    MemCharacterLoadState = CZoneObject.eCharacterLoadState.Character_Load_Success;

                    Object.Destroy(character);
                }
            }

            if (MemCharacterLoadState == eCharacterLoadState.Character_Load_Success)
            {
                weapon = CLoaderWeapon.GetInstance.ProcGameObjWeapon(new CLoderData(strEquipItem1));
                if (weapon != null) // load Weapon;
                {
                    MemCharacterLoadState = CZoneObject.eCharacterLoadState.Weapon_Load_Success;
                }
            }

            if (eCharacterLoadState.Weapon_Load_Success != MemCharacterLoadState)
                return false;

            // These are the instances actually kept; the probe results above are not reused.
            character = CLoaderCharacter.GetInstance.ProcGameObjConfig(strConfigFile);
            weapon = CLoaderWeapon.GetInstance.ProcGameObjWeapon(new CLoderData(strEquipItem1));

            if ((character == null)
                || (weapon == null))
                return false;

            // The root is a new empty object on the AnotherPlayer layer, and the loaded body
            // becomes its child further down.
            MemGameObject = new GameObject("AnotherPlayer");
            MemGameObject.layer = LayerMask.NameToLayer("AnotherPlayer");
            if (MemGameObject == null)
                return false;

            CharacterController charConroller = MemGameObject.AddComponent<CharacterController>();
            // Raises the capsule centre one unit so it sits above the root's origin rather than
            // centred on it.
            charConroller.center = new Vector3(0.0f, 1.0f, 0.0f);
            CPlayerComponent playerComponent = MemGameObject.AddComponent<CPlayerComponent>();

            MemShadow = CLoaderCharacter.GetInstance.AddShadow(MemGameObject);

            character.transform.parent = MemGameObject.transform;


            //************************************************************
            // 캐릭터 터레인 위에 올려놓기
            RaycastHit hit;
            // The ray starts at height 500 above the stored x and z and points straight down with
            // range 1000, so it covers heights from 500 down to -500 and only hits the TerrainB
            // layer. Example: stored (10, 3, 20) and terrain at 7.2 there give position (10, 7.2,
            // 20); with no hit the stored position, including y 3, is used.
            Ray ray = new Ray(new Vector3(MemCurrentPosition.x, 500f, MemCurrentPosition.z), new Vector3(0f, -1f, 0f));

            if (Physics.Raycast(ray, out hit, 1000f, 1 << LayerMask.NameToLayer("TerrainB")))
            {
                MemGameObject.transform.position = hit.point;
            }
            else
            {
                MemGameObject.transform.position = MemCurrentPosition;
            }

            MemGameObject.transform.forward = MemForward;
            // Taken from the child model, not the root; the model must carry AnimationSupport or
            // the action switch below fails.
            MemAnimationSupport = character.GetComponent<AnimationSupport>();

            // Only an exact "-dg" gets "01"; any other suffix gets "02". The suffix picks dummies
            // such as "Dummy_Weapon01" or "Dummy_LWeapon02".
            string colorCode = createName_.Equals("-dg") ? "01" : "02";

            if (strName1.Contains("wa"))
            {
                weapon.AttachMesh(character, "Dummy_Weapon" + colorCode);
            }
            else if (strName1.Contains("ma"))
            {
                weapon.AttachMesh(character, "Dummy_Weapon" + colorCode);
            }
            else if (strName1.Contains("ar"))
            {
                weapon.AttachMesh(character, "Dummy_Weapon" + colorCode);
            }
            else if (strName1.Contains("th"))
            {
                weapon.AttachMesh(character, "Dummy_LWeapon" + colorCode);
                weapon.AttachMesh(character, "Dummy_RWeapon" + colorCode);
            }

            // AnimationEventKey goes on the child model, alongside its AnimationSupport.
            character.AddComponent<AnimationEventKey>();

            // MemCharacterLoadState is left at Weapon_Load_Success here, which lets
            // CreateZonePlayerCharacterChange skip its probe steps.
            MemCreateObjectState = eCreatObjectState.End;

            // A DIED action pushes the "Died" clip; every other action gets SetWaitTwoPlay.
            switch (MemObjectData.MemAction)
            {
                case eACTION_STATE.DIED:
                    MemAnimationSupport.Push("Died");
                    break;
                default:
                    MemAnimationSupport.SetWaitTwoPlay();
                    break;
            }
            
            // SetLayer only reaches descendants, so the root's own layer, set when it was created,
            // is spread down to them.
            SetLayer(MemGameObject, MemGameObject.layer);
            CNpcSignManager.GetInstance.CreateNickName(MemObjectData.MemID);
            MemNickOpen = false;
            return true;
        }

        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// create LiveCharacter Change State make Load
        /// </summary>	
        public virtual bool CreateZonePlayerCharacterChange(string createName_)
        {
            if (MemObjectData == null)
                return false;

            if (MemChangeObjectState != eChangeObjectState.Ready)
                return false;

            string strName1 = createName_;
            string strEquipItem1 = string.Empty;
            string strEquipItem2 = string.Empty;  //무기

            switch (MemObjectData.MemObjectCode)
            {
                case 2:
                    strName1 = "ma" + strName1;
                    strEquipItem1 = "2";
                    strEquipItem2 = "it2000";
                    break;
                case 3:
                    strName1 = "ar" + strName1;
                    strEquipItem1 = "3";
                    strEquipItem2 = "it3000";
                    break;
                case 4:
                    strName1 = "th" + strName1;
                    strEquipItem1 = "4";
                    strEquipItem2 = "it4000";
                    break;
                default:
                    strName1 = "wa" + strName1;
                    strEquipItem1 = "1";
                    strEquipItem2 = "it1200";
                    break;
            }

            // strSplit[0] is the class-prefixed text before the first '-'. Example: code 2 with
            // "-dg" gives "ma", so the part codes become "mahair210", "mabody220", "maboots230"
            // and "maface290"; strBodyItemNumber holds the hair code and strHeaderItemNumber the
            // body code.
            string[] strSplit = strName1.Split(new char[] { '-' });

            CPlayerCharacter charData = MemObjectData as CPlayerCharacter;
            string strBodyItemNumber = strSplit[0] + "hair" + strEquipItem1 + "10";  //헤어
            string strHeaderItemNumber = strSplit[0] + "body" + strEquipItem1 + "20"; //몸
            string strEquipItem3Name = strSplit[0] + "boots" + strEquipItem1 + "30";  // 신발
            string strFaceItem3Name = strSplit[0] + "face" + strEquipItem1 + "90";   // 얼굴

            foreach (_stObjectItemData item in charData.equipitemdata_)
            {
                CBaseItem chk_item = COtherXMLParser.GetInstance.GetItemData((int)item.itemcode_);
                if (chk_item == null)
                    continue;

                CEquipItem equip_item = chk_item as CEquipItem;
                if (equip_item == null)
                    continue;

                switch (equip_item.MemEquipPart)
                {
                    case CBaseItem.eEquipType.WEAPON:
                        break;
                }
            }

            string strConfigFile;

            strConfigFile = CLoaderCharacter.GetInstance.MixConfigCharacter(
                                                        strName1
                                                        , strBodyItemNumber
                                                        , strHeaderItemNumber
                                                        , strEquipItem3Name
                                                        , strFaceItem3Name); // 헤어코드, 몸 코드, 신발코드, 얼굴 코드
            GameObject character = null;
            WeaponElement weapon = null;

            if (eCharacterLoadState.None == MemCharacterLoadState)
            {
                character = CLoaderCharacter.GetInstance.ProcGameObjConfig(strConfigFile);

                if (character != null) // load Character
                {
                    MemCharacterLoadState = CZoneObject.eCharacterLoadState.Character_Load_Success;

                    Object.Destroy(character);
                }
            }

            if (MemCharacterLoadState == eCharacterLoadState.Character_Load_Success)
            {
                weapon = CLoaderWeapon.GetInstance.ProcGameObjWeapon(new CLoderData(strEquipItem2));
                if (weapon != null) // load Weapon;
                {
                    MemCharacterLoadState = CZoneObject.eCharacterLoadState.Weapon_Load_Success;
                }
            }

            if (eCharacterLoadState.Weapon_Load_Success != MemCharacterLoadState)
                return false;

            // The kept body and weapon are loaded here, and the weapon is attached before the old
            // model is removed.
            character = CLoaderCharacter.GetInstance.ProcGameObjConfig(strConfigFile);
            weapon = CLoaderWeapon.GetInstance.ProcGameObjWeapon(new CLoderData(strEquipItem2));

            if ((character == null) || (weapon == null))
                return false;

            string colorCode = createName_.Equals("-dg") ? "01" : "02";

            if (strName1.Contains("wa"))
            {
                weapon.AttachMesh(character, "Dummy_Weapon" + colorCode);
            }
            else if (strName1.Contains("ma"))
            {
                weapon.AttachMesh(character, "Dummy_Weapon" + colorCode);
            }
            else if (strName1.Contains("ar"))
            {
                weapon.AttachMesh(character, "Dummy_Weapon" + colorCode);
            }
            else if (strName1.Contains("th"))
            {
                weapon.AttachMesh(character, "Dummy_LWeapon" + colorCode);
                weapon.AttachMesh(character, "Dummy_RWeapon" + colorCode);
            }

            // MemGameObject must already be the root built by CreateZonePlayerCharacter.
            if (MemGameObject == null)
                return false;

            // GetComponentsInChildren includes the root and every descendant, and any whose name
            // contains strName1, such as "ma-dg", is destroyed. The new model is parented only
            // after this scan, so it is not in the array.
            Transform[] characterAll = MemGameObject.GetComponentsInChildren<Transform>();

            foreach (Transform findItem in characterAll)
            {
                if (findItem.name.Contains(strName1))
                {
                    Object.Destroy(findItem.gameObject);
                }
            }

            // Zeroing local position and rotation puts the new model at the root's origin, facing
            // the root's direction.
            character.transform.parent = MemGameObject.transform;
            character.transform.localPosition = Vector3.zero;
            character.transform.localRotation = Quaternion.identity;
            character.AddComponent<AnimationEventKey>();

            MemAnimationSupport = character.GetComponent<AnimationSupport>();

            MemGameObject.transform.forward = MemForward;
            MemGameObject.layer = LayerMask.NameToLayer("AnotherPlayer");

            // Requires the CPlayerComponent added by CreateZonePlayerCharacter, which is handed
            // the new model's AnimationSupport.
            CPlayerComponent playerComponent = MemGameObject.GetComponent<CPlayerComponent>();

            if (playerComponent == null)
                return false;
            playerComponent.SetAnimationSupport(MemAnimationSupport);
			
			switch (MemObjectData.MemAction) {
			case eACTION_STATE.DIED:
				MemAnimationSupport.Push("Died");
				break;
			default:
				MemAnimationSupport.SetWaitTwoPlay();
				break;
			} // switch

            // Both states become End, so neither this method nor the load steps run again without
            // a reset.
            MemChangeObjectState = eChangeObjectState.End;
            MemCharacterLoadState = eCharacterLoadState.End;

            SetLayer(MemGameObject, MemGameObject.layer);
            MemNickOpen = false;
            CNpcSignManager.GetInstance.CreateNickName(MemObjectData.MemID);
            return true;
        }

        //-------------------------------------------------------------------------------------------------------
        public void SetMyCharacter(GameObject obj_)
        {
            MemGameObject = obj_;
            MemGameObject.animation.cullingType = AnimationCullingType.BasedOnRenderers;
            SetLayer(MemGameObject, MemGameObject.layer);
            MemShadow = CLoaderCharacter.GetInstance.AddShadow(MemGameObject);
            MemGameObject.AddComponent<AnimationEventKey>();
            MemCreateObjectState = eCreatObjectState.End;
            MemCharacterLoadState = eCharacterLoadState.End;
            MemAnimationSupport = MemGameObject.GetComponent<AnimationSupport>();
        }
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Stop Sound, Destory GameObject
        /// </summary>	
        public virtual bool DestroyObject()
        {
            if (MemGameObject != null)
            {
                if (null != MemTitleTextObj)
                {
                    GameObject.Destroy(MemTitleTextObj.gameObject);
                    MemTitleTextObj = null;
                }

                MemGameObject.SetActive(false);
                GameObject.Destroy(MemGameObject);
                MemCreateObjectState = eCreatObjectState.None;
                MemChangeObjectState = eChangeObjectState.None;
            }

            if (MemShadow != null)
            {
                GameObject.Destroy(MemShadow);
                MemShadow = null;
            }

            return true;
        } // DestroyObject

        /// <summary>
        /// Recurses depth-first through children and never changes obj_ itself; for a root with
        /// child A and grandchild B, A and B take layer_.
        /// </summary>
        protected void SetLayer(GameObject obj_, int layer_)
        {
            for (int i = 0; i < obj_.transform.childCount; ++i)
            {
                Transform childt = obj_.transform.GetChild(i);
                childt.gameObject.layer = layer_;
                SetLayer(childt.gameObject, layer_);
            }
        }

        /// <summary>
        /// The code is stored even when there is no text mesh. Code 0 hides the title, and any
        /// other code shows titleName_ as given, without a table lookup.
        /// </summary>
        public void SetTitleTextObj(uint titleCode_, string titleName_)
        {
            if (MemObjectData == null)
                return;

            MemObjectData.MemTitleCode = titleCode_;

            if (null == MemTitleTextObj)
                return;

            if (MemObjectData.MemTitleCode == 0)
            {
                MemTitleTextObj.gameObject.SetActive(false);
            }
            else
            {
                MemTitleTextObj.gameObject.SetActive(true);
                MemTitleTextObj.text = titleName_;
            }
        } // SetTitleTextObj

        /// <summary>
        /// Gets the title name from the stored code through COtherXMLParser. The mesh is hidden
        /// when the code is 0 or no title data is found.
        /// </summary>
        public void SetTitleTextObj()
        {
            if (MemObjectData == null)
                return;

            if (null == MemTitleTextObj)
                return;

            if (MemObjectData.MemTitleCode == 0)
            {
                MemTitleTextObj.gameObject.SetActive(false);
            }
            else
            {
                CTitleInfoData data = COtherXMLParser.GetInstance.GetTitleInfoData(MemObjectData.MemTitleCode);

                if (data == null)
                {
                    MemTitleTextObj.gameObject.SetActive(false);
                    return;
                } // if

                MemTitleTextObj.gameObject.SetActive(true);
                MemTitleTextObj.text = data.MemName;
            }
        } // SetTitleTextObj
    }   // class CZoneObject
}   // namespace ObleBex
