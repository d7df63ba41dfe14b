/*
 * Loads character, monster, mercenary and NPC assets from asset bundles, caches them per character
 * base, and assembles skinned, animated GameObjects from that cache. The *Load methods are polled:
 * the first poll builds a name list and requests each bundle, later polls walk the list one name
 * at a time and turn per-asset progress into an overall fraction. When the fraction reaches 1f,
 * AddAssetList or AddPlayerAssetList moves the loaded objects into MemCharacterAssetList through
 * SetCharacterAsset, SetAnotherAsset or SetNpcAsset. The Get* and ChangeCharacter methods then
 * clone base, material, mesh, clips and weapons from that dictionary. Bone bindings come from the
 * SkinInfo tables that SettingByte fills, so SettingByte must run before any builder needs bones.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using System.IO;

namespace ObleBex
{
    public class CLoadCharacterManager
    {
        #region [ 싱글톤 생성 ]
        /// <summary>
        /// Backing field for the singleton; stays null until GetInstace is first read.
        /// </summary>
        private static CLoadCharacterManager MyInstance;
        /// <summary>
        /// Creates the single instance lazily on first access and returns the same object on every
        /// later access; the constructor is implicit, so all fields start at their initializer
        /// values.
        /// </summary>
        public static CLoadCharacterManager GetInstace
        {
            get
            {
                if (MyInstance == null)
                {
                    MyInstance = new CLoadCharacterManager();
                }
                return MyInstance;
            }
        }
        #endregion
        #region [ 디포 킷 체크용 ]
        /// <summary>
        /// Host MonoBehaviour whose named coroutines PlayerAdd and PlayerEquipChangeAdd start; it
        /// must be assigned before either is called, or StartCoroutine is invoked on null.
        /// </summary>
        public Main MemMain = null;

        /// <summary>
        /// 나의 캐릭터 로딩 체크
        /// </summary>
        public bool MemMyCharLoadFlag = false;

        /// <summary>
        /// 로딩 프로그래스
        /// </summary>
        public float MemProgress = 0f;
        /// <summary>
        /// Overall NPC load fraction in [0, 1] written by NpcLoad and reset to 0 by GetNpc when it
        /// clones an NPC base.
        /// </summary>
        public float MemNpcProgress = 0f;
        #endregion
        #region [ 로딩상태설정 ]
        /// <summary>
        /// 로드시작 체크
        /// </summary>
        private bool MemLoadFlag = false;

        /// <summary>
        /// 장착 데이터가 했는가?
        /// </summary>
        public bool MemEquipDataFlag = false;

        /// <summary>
        /// Position in MemAnotherAssetName.Names that MonsterLoad and AnotherCharacterLoad are
        /// currently waiting on; AddAssetList sets it back to 0.
        /// </summary>
        private int MemAnotherLoadIndex = 0;

        /// <summary>
        /// Name of the bundle whose progress came back negative; while it is non-null no second
        /// retry popup is opened, and ReStartLoad clears it after resetting that bundle.
        /// </summary>
        private string MemReLoadName = null;

        /// <summary>
        /// Position in MemCharacterAssetname.Names that UserCharacterLoad is waiting on; reset to 0
        /// by AddAssetList(CHARACTER).
        /// </summary>
        private int MemCharacterLoadIndex = 0;

        /// <summary>
        /// Separate start flag for PlayerCharacterLoad, so other players can be loaded without
        /// touching MemLoadFlag, which MonsterLoad, AnotherCharacterLoad, UserCharacterLoad and
        /// NpcLoad share.
        /// </summary>
        private bool MemPlayerLoadFlag = false;

        /// <summary>
        /// Position in MemPlayerCharacterAssetname.Names for PlayerCharacterLoad; reset by
        /// AddPlayerAssetList and CharacterRelease.
        /// </summary>
        private int MemPlayerLoadIndex = 0;

        /// <summary>
        /// Overall fraction returned by PlayerCharacterLoad, kept apart from MemProgress so the
        /// local player's progress bar is not disturbed.
        /// </summary>
        private float MemPlayerProgress = 0f;

        /// <summary>
        /// Position in MemNpcAssetName.Names for NpcLoad; reset by AddAssetList(NPC).
        /// </summary>
        private int MemNpcLoadIndex = 0;
        #endregion
        #region [ 스킨 ]
        //원래 있는 놈들
        private Dictionary<string, SkinInfo> MemUserBone = new Dictionary<string, SkinInfo>();
        //동적으로 생성되는놈들
        private Dictionary<string, SkinInfo> MemAnotherBone = new Dictionary<string, SkinInfo>();
        //npc
        private Dictionary<string, SkinInfo> MemNpcBone = new Dictionary<string, SkinInfo>();
        #endregion
        #region [ 캐릭터별 에셋 리스트 ]
        /// <summary>
        /// Cache of loaded assets keyed by a "&lt;prefix&gt;_charbase" string: the job bases
        /// wa/ma/ar/th, monster and mercenary create names, or npc names. Each entry collects the
        /// base prefab plus every material, mesh, clip and weapon registered for it, and the
        /// builders read only from here.
        /// </summary>
        public Dictionary<string, CharacterAsset> MemCharacterAssetList = new Dictionary<string, CharacterAsset>();
        #endregion
        #region [ 다른 캐릭터 이름들 ]
        /// <summary>
        /// Name list for the pending monster or mercenary load; replaced only when SetInfo succeeds
        /// and emptied by AddAssetList.
        /// </summary>
        private AnotherAssetName MemAnotherAssetName = new AnotherAssetName();
        #endregion
        #region [ 캐릭터 이름 ]
        /// <summary>
        /// 기사, 법사, 궁사, 도적
        /// </summary>
        private CharacterAssetName MemCharacterAssetname = new CharacterAssetName();
        #endregion
        #region [ 플레이어 리스트 ]
        /// <summary>
        /// 서버에서 받은 리스트 적재용
        /// </summary>
        public List<CZonePlayer> MemPlayerList = new List<CZonePlayer>();

        /// <summary>
        /// 생성될 ID 값
        /// </summary>
        public List<ulong> MemPlayerID = new List<ulong>();

        /// <summary>
        /// 삭제 리스트
        /// </summary>
        public List<ulong> MemDeleteList = new List<ulong>();

        /// <summary>
        /// 바뀜 리스트
        /// </summary>
        public List<ulong> MemEquipChangeList = new List<ulong>();
        #endregion
        /// <summary>
        /// Name list for PlayerCharacterLoad, held apart from MemCharacterAssetname so both loads
        /// can be in flight at once.
        /// </summary>
        private CharacterAssetName MemPlayerCharacterAssetname = new CharacterAssetName();

        #region [ NPC 전용 에셋 이름 ]
        /// <summary>
        /// Name list for the pending NPC load; emptied by AddAssetList(NPC).
        /// </summary>
        private NpcAssetName MemNpcAssetName = new NpcAssetName();
        #endregion


        /// <summary>
        /// Reads two binary skin tables from persistentDataPath/Assets/Data: userbone.bytes into
        /// MemUserBone and anotherbone.bytes into MemAnotherBone. Both files use the same record
        /// layout. FileMode.Open throws if either file is missing, and a truncated file makes
        /// BinaryReader throw EndOfStreamException partway, leaving the tables partly filled.
        /// </summary>
        public void SettingByte()
        {
            //유저 스킨 로드
            FileStream EquipData = new FileStream(Application.persistentDataPath + "/Assets/Data/" + "userbone.bytes", FileMode.Open);
            // Layout: an Int32 record count, then per record a length-prefixed name, a quality
            // byte, six floats (bounds centre xyz, extents xyz), a length-prefixed root bone name,
            // an Int32 bone count and that many length-prefixed bone names.
            BinaryReader MyBinary = new BinaryReader(EquipData);
            // A count of 0 leaves the table empty; the builders then add a SkinnedMeshRenderer
            // without root bone or bones, because every bone lookup is guarded by ContainsKey.
            int MyEquipDataCount = MyBinary.ReadInt32();
            for (int i = 0; i < MyEquipDataCount; i++)
            {
                SkinInfo Bond = new SkinInfo();
                Bond.name = MyBinary.ReadString();
                Bond.qulity = MyBinary.ReadByte();
                Bond.boundscenterx = MyBinary.ReadSingle();
                Bond.boundscentery = MyBinary.ReadSingle();
                Bond.boundscenterz = MyBinary.ReadSingle();
                Bond.boundsextendsx = MyBinary.ReadSingle();
                Bond.boundsextendsy = MyBinary.ReadSingle();
                Bond.boundsextendsz = MyBinary.ReadSingle();
                Bond.rootbonename = MyBinary.ReadString();
                // The bone list order is kept as read, because the builders copy it index for
                // index into SkinnedMeshRenderer.bones, which must follow the mesh's bind-pose
                // order.
                int EquipCount = MyBinary.ReadInt32();
                Bond.bones = new List<string>();
                for (int j = 0; j < EquipCount; j++)
                {
                    Bond.bones.Add(MyBinary.ReadString());
                }
                // When two records share a name, the first one read wins and later ones are
                // skipped silently rather than overwriting it.
                if (!this.MemUserBone.ContainsKey(Bond.name))
                {
                    this.MemUserBone.Add(Bond.name, Bond);
                }
            }
            // Closing the reader also closes the underlying stream; the Dispose and Close calls on
            // the stream afterwards do nothing further.
            MyBinary.Close();
            EquipData.Dispose();
            EquipData.Close();

            //다른 캐릭터 스킨 로드
            FileStream EquipData2 = new FileStream(Application.persistentDataPath + "/Assets/Data/" + "anotherbone.bytes", FileMode.Open);
            // Same record layout as above, but the records land in MemAnotherBone, which
            // GetMonster and GetAnotherCharacter consult by mesh name.
            BinaryReader MyBinary2 = new BinaryReader(EquipData2);
            MyEquipDataCount = MyBinary2.ReadInt32();
            for (int i = 0; i < MyEquipDataCount; i++)
            {
                SkinInfo Bond = new SkinInfo();
                Bond.name = MyBinary2.ReadString();
                Bond.qulity = MyBinary2.ReadByte();
                Bond.boundscenterx = MyBinary2.ReadSingle();
                Bond.boundscentery = MyBinary2.ReadSingle();
                Bond.boundscenterz = MyBinary2.ReadSingle();
                Bond.boundsextendsx = MyBinary2.ReadSingle();
                Bond.boundsextendsy = MyBinary2.ReadSingle();
                Bond.boundsextendsz = MyBinary2.ReadSingle();
                Bond.rootbonename = MyBinary2.ReadString();
                int EquipCount = MyBinary2.ReadInt32();
                Bond.bones = new List<string>();
                for (int j = 0; j < EquipCount; j++)
                {
                    Bond.bones.Add(MyBinary2.ReadString());
                }
                if (!this.MemAnotherBone.ContainsKey(Bond.name))
                {
                    this.MemAnotherBone.Add(Bond.name, Bond);
                }
            }
            MyBinary2.Close();
            EquipData2.Dispose();
            EquipData2.Close();
        }

        /// <summary>
        /// 유저오브젝트 아닌 것을 얻어온다.
        /// </summary>
        /// <param name="monstercode_"></param>
        /// <returns></returns>
        public GameObject GetMonster(int monstercode_)
        {
            // Builds a fresh monster GameObject from the cache, or returns null when the monster
            // code is unknown or any of base, material or mesh is not cached yet. MonsterLoad has
            // to have finished for that code first, since it is what fills the cache entry.
            CMonsterData Info = COtherXMLParser.GetInstance.GetMonsterData(monstercode_);
            if (Info != null)
            {
                string CharName = Info.MemCreateName + "_charbase";
                GameObject Base = null;
                Material ColorMat = null;
                Mesh CharMesh = null;
                // Mesh name derived from the material id by replacing its last character with "1";
                // for a material id of 12345 this gives "12341". An empty material id makes
                // Substring(0, -1) throw ArgumentOutOfRangeException.
                string ColorMesh = Info.MemMaterial.ToString().Substring(0, Info.MemMaterial.ToString().Length - 1) + "1";
                // The cache key must exist and hold a base prefab; otherwise Base, ColorMat and
                // CharMesh all stay null and the method returns null below.
                if (MemCharacterAssetList.ContainsKey(CharName) && null != MemCharacterAssetList[CharName].Base)
                {
                    if (null == Base)
                    {
                        Base = (GameObject)GameObject.Instantiate(MemCharacterAssetList[CharName].Base);
                        Base.name = CharName;
                    }
                    if (MemCharacterAssetList[CharName].Material.Count > 0)
                    {
                        foreach (Material tempMat in MemCharacterAssetList[CharName].Material)
                        {
                            // Only the first material whose name equals the full material id is
                            // cloned; the null check on ColorMat skips any later duplicates.
                            if (tempMat.name == Info.MemMaterial.ToString() && null == ColorMat)
                            {
                                ColorMat = (Material)GameObject.Instantiate(tempMat);
                                ColorMat.name = ColorMat.name.Replace("(Clone)", string.Empty);
                            }
                        }
                    }
                    // Meshes are matched on the derived ColorMesh name, not the material id, so a
                    // material id of 12345 needs a cached mesh named "12341".
                    if (MemCharacterAssetList[CharName].Mesh.Count > 0)
                    {
                        foreach (Mesh tempMesh in MemCharacterAssetList[CharName].Mesh)
                        {
                            if (tempMesh.name == ColorMesh && null == CharMesh)
                            {
                                CharMesh = (Mesh)GameObject.Instantiate(tempMesh);
                                CharMesh.name = CharMesh.name.Replace("(Clone)", string.Empty);
                            }
                        }
                    }
                }
                // All three parts are required; if a material or mesh is missing, the Base clone
                // instantiated above is not returned and remains in the scene.
                if (null != Base && null != ColorMat && null != CharMesh)
                {
                    // The renderer is added at runtime onto the cloned base, so the base prefab
                    // must not already carry a SkinnedMeshRenderer.
                    SkinnedMeshRenderer CharComponent = Base.AddComponent<SkinnedMeshRenderer>();
                    CharComponent.material = ColorMat;
                    CharComponent.sharedMesh = CharMesh;
                    // Bone data is looked up by the derived mesh name in MemAnotherBone; without
                    // an entry the renderer keeps default quality and no bones.
                    if (this.MemAnotherBone.ContainsKey(ColorMesh))
                    {
                        CharComponent.quality = (SkinQuality)(int)this.MemAnotherBone[ColorMesh].qulity;
                        // The search includes inactive children, and the first transform whose
                        // name matches the stored root bone name is used.
                        foreach (Transform tempT in Base.transform.GetComponentsInChildren<Transform>(true))
                        {
                            if (tempT.name == this.MemAnotherBone[ColorMesh].rootbonename)
                            {
                                CharComponent.rootBone = tempT;
                                break;
                            }
                        }
                        // Slot i receives the first transform named like the i-th stored bone
                        // name, which rescans the whole hierarchy once per bone; an unmatched name
                        // leaves that slot null.
                        int Count = this.MemAnotherBone[ColorMesh].bones.Count;
                        Transform[] ModelBones = new Transform[Count];
                        for (int i = 0; i < Count; i++)
                        {
                            foreach (Transform tempT in Base.transform.GetComponentsInChildren<Transform>(true))
                            {
                                if (this.MemAnotherBone[ColorMesh].bones[i] == tempT.name)
                                {
                                    ModelBones[i] = tempT;
                                    break;
                                }
                            }
                        }
                        CharComponent.bones = ModelBones;
                    }
                    // Every cached clip is cloned and registered under its cleaned name, so later
                    // Play calls can use the names as they appear in the bundle.
                    if (MemCharacterAssetList[CharName].Clip.Count > 0)
                    {
                        foreach (AnimationClip tempclip in MemCharacterAssetList[CharName].Clip)
                        {
                            AnimationClip tempclip2 = (AnimationClip)Object.Instantiate(tempclip);
                            tempclip2.name = tempclip2.name.Replace("(Clone)", string.Empty);
                            Base.animation.AddClip(tempclip2, tempclip2.name);
                        }
                    }
                    // Relies on the prefab carrying a legacy Animation component, since
                    // Base.animation is used directly; AlwaysAnimate keeps clips running even
                    // while the renderer is off-screen.
                    Base.AddComponent<AnimationSupport>();
                    Base.animation.cullingType = AnimationCullingType.AlwaysAnimate;
                    Base.GetComponent<AnimationSupport>().SetWaitOnePlay();
                    return Base;
                }
            }
            return null;
        }

        /// <summary>
        /// Mercenary counterpart of GetMonster with identical lookup rules, except that clips are
        /// attached only when type_ is DUNGEON, matching AnotherAssetName.SetInfo, which requests
        /// the animations bundle only for that world type.
        /// </summary>
        public GameObject GetAnotherCharacter(int anothercode_, eWorldType type_)
        {
            CMercenaryBase Info = COtherXMLParser.GetInstance.GetMercenaryData(anothercode_);
            CDebug.GetInstance.Sm("start GetAnotherCharacter"+anothercode_);
            if (Info != null)
            {
                string CharName = Info.MemCreateName + "_charbase";
                GameObject Base = null;
                Material ColorMat = null;
                Mesh CharMesh = null;
                // Same rule as in GetMonster: the last character of the material id is replaced
                // with "1" to form the mesh name.
                string ColorMesh = Info.MemMaterial.ToString().Substring(0, Info.MemMaterial.ToString().Length - 1) + "1";
                if (MemCharacterAssetList.ContainsKey(CharName) && null != MemCharacterAssetList[CharName].Base)
                {
                    if (null == Base)
                    {
                        Base = (GameObject)GameObject.Instantiate(MemCharacterAssetList[CharName].Base);
                        Base.name = CharName;
                    }
                    if (MemCharacterAssetList[CharName].Material.Count > 0)
                    {
                        foreach (Material tempMat in MemCharacterAssetList[CharName].Material)
                        {
                            if (tempMat.name == Info.MemMaterial.ToString() && null == ColorMat)
                            {
                                ColorMat = (Material)GameObject.Instantiate(tempMat);
                                ColorMat.name = ColorMat.name.Replace("(Clone)", string.Empty);
                            }
                        }
                    }
                    if (MemCharacterAssetList[CharName].Mesh.Count > 0)
                    {
                        foreach (Mesh tempMesh in MemCharacterAssetList[CharName].Mesh)
                        {
                            if (tempMesh.name == ColorMesh && null == CharMesh)
                            {
                                CharMesh = (Mesh)GameObject.Instantiate(tempMesh);
                                CharMesh.name = CharMesh.name.Replace("(Clone)", string.Empty);
                            }
                        }
                    }
                }
                // Debug trace of which of the three parts were found; a null part shows up as an
                // empty segment between the slashes.
                CDebug.GetInstance.Sm(Base + "/" + ColorMat + "/" + CharMesh);
                if (Base !=null)
                {
                    CDebug.GetInstance.Sm("baseobj : " + Base.gameObject.name);
                }
                if (ColorMat != null)
                {
                    CDebug.GetInstance.Sm("charmat: " + ColorMat.name);
                }
                if (CharMesh != null)
                {
                    CDebug.GetInstance.Sm("charmesh : " + CharMesh.name);
                }

                // Returns null unless base, material and mesh were all found, exactly as
                // GetMonster does.
                if (null != Base && null != ColorMat && null != CharMesh)
                {
                    SkinnedMeshRenderer CharComponent = Base.AddComponent<SkinnedMeshRenderer>();
                    CharComponent.material = ColorMat;
                    CharComponent.sharedMesh = CharMesh;
                    if (this.MemAnotherBone.ContainsKey(ColorMesh))
                    {
                        CharComponent.quality = (SkinQuality)(int)this.MemAnotherBone[ColorMesh].qulity;
                        foreach (Transform tempT in Base.transform.GetComponentsInChildren<Transform>(true))
                        {
                            if (tempT.name == this.MemAnotherBone[ColorMesh].rootbonename)
                            {
                                CharComponent.rootBone = tempT;
                                break;
                            }
                        }
                        int Count = this.MemAnotherBone[ColorMesh].bones.Count;
                        Transform[] ModelBones = new Transform[Count];
                        for (int i = 0; i < Count; i++)
                        {
                            foreach (Transform tempT in Base.transform.GetComponentsInChildren<Transform>(true))
                            {
                                if (this.MemAnotherBone[ColorMesh].bones[i] == tempT.name)
                                {
                                    ModelBones[i] = tempT;
                                    break;
                                }
                            }
                        }
                        CharComponent.bones = ModelBones;
                    }
                    // Outside DUNGEON no clips are added, so the object has only whatever the
                    // prefab's Animation component already carried.
                    if (type_ == eWorldType.DUNGEON && MemCharacterAssetList[CharName].Clip.Count > 0)
                    {
                        foreach (AnimationClip tempclip in MemCharacterAssetList[CharName].Clip)
                        {
                            AnimationClip tempclip2 = (AnimationClip)Object.Instantiate(tempclip);
                            tempclip2.name = tempclip2.name.Replace("(Clone)", string.Empty);
                            Base.animation.AddClip(tempclip2, tempclip2.name);
                        }
                    }
                    Base.AddComponent<AnimationSupport>();
                    Base.animation.cullingType = AnimationCullingType.AlwaysAnimate;
                    Base.GetComponent<AnimationSupport>().SetWaitOnePlay();
                    CDebug.GetInstance.Sm("End ------------------" + Base.name);
                    return Base;
                }
            }
            CDebug.GetInstance.Sm("End ------------------ null");
            return null;
        }

        /// <summary>
        /// Returns weapon name str_ unchanged, or, when it is empty, the default "itN200" for job
        /// codes 1 to 4; any other job code with an empty str_ gives an empty string.
        /// </summary>
        private string SetWeaponName(int jobcode_, string str_)
        {
            string weaponname = string.Empty;
            if (str_ == string.Empty)
            {
                switch (jobcode_)
                {
                    case 1:
                        weaponname = "it1200";
                        break;
                    case 2:
                        weaponname = "it2200";
                        break;
                    case 3:
                        weaponname = "it3200";
                        break;
                    case 4:
                        weaponname = "it4200";
                        break;
                }
            }
            else
            {
                weaponname = str_;
            }
            return weaponname;
        }

        /// <summary>
        /// Builds a player-style character for job code 1 to 4 from cached base, armor material,
        /// armor mesh and weapon assets, or returns null when any required part is not cached.
        /// Passing "make" as weapon_ builds the body without a weapon. Assets must have been loaded
        /// by UserCharacterLoad or PlayerCharacterLoad with the same arguments.
        /// </summary>
        public GameObject GetUserCharacter(int jobcode_, string armor_, string weapon_, eWorldType type_)
        {
            // An empty armor defaults per job; for a job code outside 1 to 4 armor_ stays empty
            // and the Substring call below throws ArgumentOutOfRangeException.
            if (armor_ == string.Empty)
            {
                switch (jobcode_)
                {
                    case 1:
                        armor_ = "wa1200";
                        break;
                    case 2:
                        armor_ = "ma2200";
                        break;
                    case 3:
                        armor_ = "ar3200";
                        break;
                    case 4:
                        armor_ = "th4200";
                        break;
                }
            }
            string charbase = string.Empty;
            GameObject basedummy = null;
            Material matdummy = null;
            Mesh meshdummy = null;
            GameObject weaponobj = null;
            GameObject weaponobj2 = null;

            // Armor names are at least 6 characters; the mesh name keeps the first five and forces
            // a trailing "0", for example "ma2213" becomes "ma2210", while "wa1200" stays
            // "wa1200".
            string meshname = armor_.Substring(2, 3);
            meshname = armor_.Substring(0, 2) + meshname + "0";

            int inttemp = 0;
            string weaname = string.Empty;
            // Maps job code to the cache key; codes outside 1 to 4 leave charbase empty, so
            // DummySetting finds nothing and the method returns null.
            switch (jobcode_)
            {
                case 1:
                    charbase = "wa_charbase";
                    break;
                case 2:
                    charbase = "ma_charbase";
                    break;
                case 3:
                    charbase = "ar_charbase";
                    break;
                case 4:
                    charbase = "th_charbase";
                    break;
            }
            // "make" is a sentinel meaning no weapon; in that case weaname stays empty and no
            // weapon or second weapon is looked up.
            if (weapon_ != "make")
            {
                weapon_ = this.SetWeaponName(jobcode_, weapon_);
                // The second weapon name adds 50 to the four digits after the two-character
                // prefix, so "it1200" gives 1250 and weaname "it1250". A non-numeric part makes
                // int.Parse throw FormatException.
                inttemp = int.Parse(weapon_.Substring(2, 4));
                inttemp += 50;
                weaname = weapon_.Substring(0, 2) + inttemp.ToString();

            }

            // Only the "wa" base takes a second hand object, so it uses the overloads that also
            // fetch and attach the weaname asset.
            if (charbase.Contains("wa"))
            {
                // Fills the ref locals with cached assets themselves, not copies; ReturnCharacter
                // is what clones them into a new object.
                this.DummySetting(charbase, armor_, weapon_, weaname, ref basedummy, ref matdummy, ref meshdummy, ref weaponobj, ref weaponobj2);
                if (weapon_ != "make")
                {
                    if (null != basedummy && null != matdummy && null != meshdummy && null != weaponobj && null != weaponobj2)
                    {
                        return this.ReturnCharacter(charbase, basedummy, matdummy, meshname, meshdummy, weapon_, weaponobj, weaname, weaponobj2, type_);

                    }
                }
                else
                {
                    // With "make" only the body parts are required, so a missing weapon asset does
                    // not block the build.
                    if (null != basedummy && null != matdummy && null != meshdummy)
                    {
                        return this.ReturnCharacter(charbase, basedummy, matdummy, meshname, meshdummy, weapon_, weaponobj, weaname, weaponobj2, type_);
                    }
                }

            }
            else
            {
                // The other bases use a single weapon, so the overloads without the second object
                // are used.
                this.DummySetting(charbase, armor_, weapon_, ref basedummy, ref matdummy, ref meshdummy, ref weaponobj);
                if (weapon_ != "make")
                {
                    if (null != basedummy && null != matdummy && null != meshdummy && null != weaponobj)
                    {
                        return this.ReturnCharacter(charbase, basedummy, matdummy, meshname, meshdummy, weapon_, weaponobj, type_);

                    }
                }
                else
                {
                    if (null != basedummy && null != matdummy && null != meshdummy)
                    {
                        return this.ReturnCharacter(charbase, basedummy, matdummy, meshname, meshdummy, weapon_, weaponobj, type_);

                    }
                }
            }
            // Reached when the job code is unknown or any required cached part is null.
            return null;
        }

        /// <summary>
        /// Reports whether the local player's base, equipped armor material and equipped weapon are
        /// all in the cache, so the local character can be built without another load. An empty
        /// armor or weapon slot counts as present.
        /// </summary>
        public bool CheckLoadMyCharacter()
        {
            string charname = string.Empty;
            // A job code outside 1 to 4 leaves charname empty, the ContainsKey check fails and the
            // method returns false.
            switch (CPlayerManager.GetInstance.MyPlayerData.MemObjectCode)
            {
                case 1:
                    charname = "wa_charbase";
                    break;
                case 2:
                    charname = "ma_charbase";
                    break;
                case 3:
                    charname = "ar_charbase";
                    break;
                case 4:
                    charname = "th_charbase";
                    break;
            }
            string armor = string.Empty;
            string weapon = string.Empty;
            bool basesetting = false;
            bool armorsetting = false;
            bool weaponsetting = false;
            // basesetting only needs the key to exist; it does not check that Base itself is
            // non-null.
            if (this.MemCharacterAssetList.ContainsKey(charname))
            {
                basesetting = true;
                // Scans the equipment list and keeps the 3D names of the last armor and the last
                // weapon found.
                foreach (_stItemData tmp in CPlayerManager.GetInstance.MyPlayerData.equipData)
                {
                    // Only entries whose pk_ is 0 are considered; every other entry is skipped.
                    if (tmp.pk_ != 0)
                    {
                        continue;
                    }
                    // Items with no data entry are skipped, which leaves that slot counting as
                    // empty.
                    CBaseItem bitem = COtherXMLParser.GetInstance.GetItemData((int)tmp.itemcode_);
                    if (bitem != null)
                    {
                        CEquipItem equipitem = bitem as CEquipItem;
                        if (equipitem.MemEquipPart == CBaseItem.eEquipType.ARMOR)
                        {
                            armor = bitem.MemItem3DName;
                        }
                        else if (equipitem.MemEquipPart == CBaseItem.eEquipType.WEAPON)
                        {
                            weapon = bitem.MemItem3DName;
                        }
                    }
                }
                // The armor counts as loaded when some cached material's name equals the armor 3D
                // name exactly; materials are stored under that name by SetCharacterAsset.
                if (armor != string.Empty)
                {
                    for (int i = 0; i < this.MemCharacterAssetList[charname].Material.Count; i++)
                    {
                        if (armor == this.MemCharacterAssetList[charname].Material[i].name)
                        {
                            armorsetting = true;
                            break;
                        }
                    }
                }
                else
                {
                    // No equipped armor means the default armor, which is treated as satisfied
                    // without checking the cache.
                    armorsetting = true;
                }


                // A weapon counts as loaded when a cached weapon prefab carries the same name,
                // which is how SetCharacterAsset's WEAPON case stores them.
                if (weapon != string.Empty)
                {
                    for (int i = 0; i < this.MemCharacterAssetList[charname].Weapon.Count; i++)
                    {
                        if (weapon == this.MemCharacterAssetList[charname].Weapon[i].name)
                        {
                            weaponsetting = true;
                            break;
                        }
                    }
                }
                else
                {
                    weaponsetting = true;
                }
            }
            // True only when all three checks passed; a single missing asset makes the caller fall
            // back to a load.
            if (basesetting && weaponsetting && armorsetting)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Registers one loaded monster or mercenary asset under its "&lt;createname&gt;_charbase"
        /// key, choosing the asset kind from substrings of the bundle name. The base must be
        /// registered before its material, mesh or animations, because those cases are skipped when
        /// the key is absent; Names puts the base first for that reason.
        /// </summary>
        private void SetAnotherAsset(string objname_)
        {
            ObjType type = ObjType.NONE;
            // The order of these tests decides ties: a name containing "mesh" is treated as a mesh
            // even if it also contains "charmat" or "charbase". Names matching none of them stay
            // NONE and fall through the switch untouched.
            if (objname_.Contains("mesh"))
            {
                type = ObjType.MESH;
            }
            else if (objname_.Contains("charmat"))
            {
                type = ObjType.MATERIAL;
            }
            else if (objname_.Contains("charbase"))
            {
                type = ObjType.GAMEOBJECT;
            }
            else if (objname_.Contains("Run02"))
            {
                type = ObjType.ANIMATION;
            }
            else if (objname_.Contains("animations"))
            {
                type = ObjType.ANIMATIONS;
            }

            // ANIMATION is detected here but has no case in this switch, so a "Run02" bundle is
            // ignored for these characters.
            switch (type)
            {
                case ObjType.GAMEOBJECT:
                    // A base is registered once per key; a second base bundle with the same name
                    // is ignored even if the first load produced no object.
                    if (!this.MemCharacterAssetList.ContainsKey(objname_))
                    {
                        this.MemCharacterAssetList.Add(objname_, new CharacterAsset());
                        Object obj = new Object();
                        // The GameObject is read from the bundle under the asset name "charbase";
                        // the key is added before loading, so a failed load still leaves an entry
                        // whose Base is null.
                        CLoadAssetBundle.GetInstance.LoadAsset(objname_, "charbase", typeof(GameObject), out obj);
                        if (null != obj)
                        {
                            this.MemCharacterAssetList[objname_].Base = obj as GameObject;
                        }
                    }
                    break;
                case ObjType.MATERIAL:
                    {
                        // For "cre_12345_charmat" this strips the suffix to "cre_12345", splits on
                        // '_' into the key "cre_charbase" and the material name "12345"; a create
                        // name that itself contains '_' would shift these parts.
                        string setname = objname_.Replace("_charmat", string.Empty);
                        string[] names = setname.Split('_');
                        string key = names[0] + "_charbase";
                        setname = names[1];
                        if (this.MemCharacterAssetList.ContainsKey(key))
                        {
                            //중복이면 리턴.
                            foreach (Material tempmat in this.MemCharacterAssetList[key].Material)
                            {
                                // A material with the same name is already cached, so nothing is
                                // loaded twice.
                                if (setname == tempmat.name)
                                { return; }
                            }
                            Object setobj = new Object();
                            // The material is read from the bundle by its id, which is also the
                            // name the builders match against the full material id.
                            CLoadAssetBundle.GetInstance.LoadAsset(objname_, setname, typeof(Material), out setobj);
                            if (null != setobj)
                            {
                                this.MemCharacterAssetList[key].Material.Add(setobj as Material);
                            }
                        }
                    }
                    break;
                case ObjType.MESH:
                    {
                        // For "cre_12341_mesh" the key becomes "cre_charbase" and the mesh name
                        // "12341", the same derived name GetMonster and GetAnotherCharacter search
                        // for.
                        string setname = objname_.Replace("_mesh", string.Empty);
                        string[] names = setname.Split('_');
                        string key = names[0] + "_charbase";
                        setname = names[1];
                        if (this.MemCharacterAssetList.ContainsKey(key))
                        {
                            //중복이면 리턴.
                            foreach (Mesh tempmesh in this.MemCharacterAssetList[key].Mesh)
                            {
                                if (setname == tempmesh.name)
                                { return; }
                            }
                            Object setobj = new Object();

                            // All objects in the bundle are scanned and the last Mesh found wins;
                            // a bundle with no mesh leaves setobj as the placeholder Object
                            // created above.
                            Object[] arrary = CLoadAssetBundle.GetInstance.LoadAssetALL(objname_);
                            foreach (Object temp in arrary)
                            {
                                // Only Mesh objects are taken from the bundle, so any other
                                // contents are left out of the cache.
                                if (temp is Mesh)
                                {
                                    setobj = temp;
                                }
                            }

                            if (null != setobj)
                            {
                                this.MemCharacterAssetList[key].Mesh.Add(setobj as Mesh);
                            }
                        }
                    }
                    break;
                case ObjType.ANIMATIONS:
                    {
                        // "cre_animations" maps to the key "cre_charbase" by a plain substring
                        // replacement.
                        string key = objname_.Replace("animations", "charbase");
                        if (this.MemCharacterAssetList.ContainsKey(key))
                        {
                            List<AnimationClip> setlist = new List<AnimationClip>();
                            Object[] arrary = CLoadAssetBundle.GetInstance.LoadAssetALL(objname_);
                            foreach (Object temp in arrary)
                            {
                                if (temp is AnimationClip)
                                {
                                    setlist.Add(temp as AnimationClip);
                                }
                            }
                            // The whole clip list is replaced rather than appended, so a repeated
                            // load of the same bundle does not duplicate clips.
                            this.MemCharacterAssetList[key].Clip = setlist;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Registers one loaded asset for the player job bases; keys are built from the first two
        /// characters of the name, except weapons, whose key comes from the job digit. It handles
        /// the names CharacterAssetName.SetInfo builds, and, as in SetAnotherAsset, the base must
        /// already be registered for the other cases to store anything.
        /// </summary>
        private void SetCharacterAsset(string objname_)
        {
            ObjType type = ObjType.NONE;
            if (objname_.Contains("mesh"))
            {
                type = ObjType.MESH;
            }
            else if (objname_.Contains("charmat"))
            {
                type = ObjType.MATERIAL;
            }
            else if (objname_.Contains("charbase"))
            {
                type = ObjType.GAMEOBJECT;
            }
            else if (objname_.Contains("Run02"))
            {
                type = ObjType.ANIMATION;
            }
            else if (objname_.Contains("animations"))
            {
                type = ObjType.ANIMATIONS;
            }
            else if (objname_.Substring(0, 2) == "it")
            {
                // Weapons are recognised by an "it" prefix only after every other test fails, so a
                // weapon name containing "mesh" or "charbase" would be classed otherwise. Names
                // shorter than two characters make Substring throw.
                type = ObjType.WEAPON;
            }
            switch (type)
            {

                case ObjType.GAMEOBJECT:
                    // Same single registration rule as in SetAnotherAsset: the key is added first
                    // and the base loaded under the asset name "charbase".
                    if (!this.MemCharacterAssetList.ContainsKey(objname_))
                    {
                        this.MemCharacterAssetList.Add(objname_, new CharacterAsset());
                        Object obj = new Object();
                        CLoadAssetBundle.GetInstance.LoadAsset(objname_, "charbase", typeof(GameObject), out obj);
                        if (null != obj)
                        {
                            this.MemCharacterAssetList[objname_].Base = obj as GameObject;
                        }
                    }
                    break;
                case ObjType.MATERIAL:
                    {
                        // "wa1200_charmat" gives the material name "wa1200" and the key
                        // "wa_charbase"; the material name is the full armor name, which
                        // DummySetting and CheckLoadMyCharacter compare against.
                        string setname = objname_.Replace("_charmat", string.Empty);
                        string key = setname.Substring(0, 2) + "_charbase";
                        if (this.MemCharacterAssetList.ContainsKey(key))
                        {
                            // Null entries are skipped and the scan continues; a name match means
                            // the material is already cached.
                            foreach (Material mat in this.MemCharacterAssetList[key].Material)
                            {
                                if (mat == null)
                                {
                                    continue;
                                }
                                else if (setname == mat.name)
                                {
                                    return;
                                }
                            }
                            Object setobj = new Object();
                            CLoadAssetBundle.GetInstance.LoadAsset(objname_, setname, typeof(Material), out setobj);
                            if (null != setobj)
                            {
                                this.MemCharacterAssetList[key].Material.Add(setobj as Material);
                            }
                        }
                    }
                    break;
                case ObjType.MESH:
                    {
                        // "wa1200_charmesh" gives the mesh name "wa1200" and the key
                        // "wa_charbase". The type test matched "mesh", but only the "_charmesh"
                        // suffix is removed here.
                        string setname = objname_.Replace("_charmesh", string.Empty);
                        string key = setname.Substring(0, 2) + "_charbase";
                        if (this.MemCharacterAssetList.ContainsKey(key))
                        {
                            // Unlike the material scan, a null entry ends the duplicate scan
                            // early, so names after it are not compared.
                            foreach (Mesh mesharr in this.MemCharacterAssetList[key].Mesh)
                            {
                                if (null == mesharr)
                                {
                                    break;
                                }
                                else if (setname == mesharr.name)
                                {
                                    return;
                                }
                            }
                            Object setobj = new Object();
                            // The last Mesh in the bundle is kept; a null element stops the scan,
                            // keeping whatever mesh was found before it.
                            Object[] objs = CLoadAssetBundle.GetInstance.LoadAssetALL(objname_);
                            foreach (Object obj in objs)
                            {
                                if (null == obj)
                                {
                                    break;
                                }
                                if (obj is Mesh)
                                {
                                    setobj = obj;
                                }
                            }
                            if (null != setobj)
                            {
                                this.MemCharacterAssetList[key].Mesh.Add(setobj as Mesh);
                            }
                        }
                    }
                    break;
                case ObjType.ANIMATION:
                    {
                        // A single run clip such as "wa_Run02" goes to "wa_charbase"; it counts as
                        // a duplicate when any cached clip is already named "Run02".
                        string key = objname_.Substring(0, 2) + "_charbase";
                        if (this.MemCharacterAssetList.ContainsKey(key))
                        {
                            // Relies on the clip inside the bundle being named exactly "Run02",
                            // which ReturnCharacter also requires when it registers the clip under
                            // "Run".
                            foreach (AnimationClip animarr in this.MemCharacterAssetList[key].Clip)
                            {
                                if (null == animarr)
                                {
                                    break;
                                }
                                else if ("Run02" == animarr.name)
                                {
                                    return;
                                }
                            }
                            Object setobj = new Object();
                            Object[] setobj2 = CLoadAssetBundle.GetInstance.LoadAssetALL(objname_);
                            foreach (Object pra in setobj2)
                            {
                                if (null == pra)
                                {
                                    break;
                                }
                                if (pra is AnimationClip)
                                {
                                    setobj = pra;
                                }
                            }
                            if (null != setobj)
                            {
                                this.MemCharacterAssetList[key].Clip.Add(setobj as AnimationClip);
                            }
                        }
                    }
                    break;
                case ObjType.ANIMATIONS:
                    {
                        // The animations bundle replaces the whole clip list below, so in DUNGEON
                        // any earlier "Run02" clip is dropped as well.
                        string key = objname_.Substring(0, 2) + "_charbase";
                        if (this.MemCharacterAssetList.ContainsKey(key))
                        {
                            List<AnimationClip> setlist = new List<AnimationClip>();
                            Object[] objs = CLoadAssetBundle.GetInstance.LoadAssetALL(objname_);
                            foreach (Object pra in objs)
                            {
                                if (null == pra)
                                {
                                    break;
                                }
                                if (pra is AnimationClip)
                                {
                                    setlist.Add(pra as AnimationClip);
                                }
                            }
                            // Assigning a new list discards the previous clips without destroying
                            // them.
                            this.MemCharacterAssetList[key].Clip = setlist;
                        }
                    }
                    break;
                case ObjType.WEAPON:
                    {
                        string key = string.Empty;
                        // The third character of the weapon name is the job digit: "it1200" yields
                        // 1 and the key "wa_charbase"; a digit outside 1 to 4 leaves the key empty
                        // and nothing is stored.
                        int keyname = int.Parse(objname_.Substring(2, 1));
                        switch (keyname)
                        {
                            case 1:
                                key = "wa_charbase";
                                break;
                            case 2:
                                key = "ma_charbase";
                                break;
                            case 3:
                                key = "ar_charbase";
                                break;
                            case 4:
                                key = "th_charbase";
                                break;
                        }
                        if (this.MemCharacterAssetList.ContainsKey(key))
                        {
                            // Weapons are compared by full name, which is also how DummySetting
                            // and CheckLoadMyCharacter find them later.
                            foreach (GameObject arr in this.MemCharacterAssetList[key].Weapon)
                            {
                                if (null == arr)
                                {
                                    break;
                                }
                                else if (objname_ == arr.name)
                                {
                                    return;
                                }
                            }

                            Object weaobj = new Object();
                            // The weapon prefab is read from the bundle under its own name, so the
                            // bundle and the asset inside must share that name.
                            CLoadAssetBundle.GetInstance.LoadAsset(objname_, objname_, typeof(GameObject), out weaobj);
                            if (null != weaobj)
                            {
                                this.MemCharacterAssetList[key].Weapon.Add(weaobj as GameObject);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// NPC counterpart of SetAnotherAsset that handles only base, material and mesh names;
        /// animations bundles are not recognised here.
        /// </summary>
        private void SetNpcAsset(string objname_)
        {
            ObjType type = ObjType.NONE;
            if (objname_.Contains("mesh"))
            {
                type = ObjType.MESH;
            }
            else if (objname_.Contains("charmat"))
            {
                type = ObjType.MATERIAL;
            }
            else if (objname_.Contains("charbase"))
            {
                type = ObjType.GAMEOBJECT;
            }

            // Any NPC name that fits none of the three tests stays NONE and is ignored.
            switch (type)
            {
                case ObjType.GAMEOBJECT:
                    if (!this.MemCharacterAssetList.ContainsKey(objname_))
                    {
                        this.MemCharacterAssetList.Add(objname_, new CharacterAsset());
                        Object obj = new Object();
                        CLoadAssetBundle.GetInstance.LoadAsset(objname_, "charbase", typeof(GameObject), out obj);
                        if (null != obj)
                        {
                            this.MemCharacterAssetList[objname_].Base = obj as GameObject;
                        }
                    }
                    break;
                case ObjType.MATERIAL:
                    {
                        // "npc-cloe_5002101_charmat" gives the key "npc-cloe_charbase" and the
                        // material name "5002101", the part GetNpc compares against.
                        string setname = objname_.Replace("_charmat", string.Empty);
                        string[] names = setname.Split('_');
                        string key = names[0] + "_charbase";
                        setname = names[1];
                        if (this.MemCharacterAssetList.ContainsKey(key))
                        {
                            foreach (Material tempmat in this.MemCharacterAssetList[key].Material)
                            {
                                if (setname == tempmat.name)
                                { return; }
                            }
                            Object setobj = new Object();
                            CLoadAssetBundle.GetInstance.LoadAsset(objname_, setname, typeof(Material), out setobj);
                            if (null != setobj)
                            {
                                this.MemCharacterAssetList[key].Material.Add(setobj as Material);
                            }
                        }
                    }
                    break;
                case ObjType.MESH:
                    {
                        // The mesh name is the middle part of "<npc>_<id>_mesh", matching the
                        // second field that GetNpc extracts from its own name table.
                        string setname = objname_.Replace("_mesh", string.Empty);
                        string[] names = setname.Split('_');
                        string key = names[0] + "_charbase";
                        setname = names[1];
                        if (this.MemCharacterAssetList.ContainsKey(key))
                        {
                            //중복이면 리턴.
                            foreach (Mesh tempmesh in this.MemCharacterAssetList[key].Mesh)
                            {
                                if (setname == tempmesh.name)
                                { return; }
                            }
                            Object setobj = new Object();

                            Object[] arrary = CLoadAssetBundle.GetInstance.LoadAssetALL(objname_);
                            foreach (Object temp in arrary)
                            {
                                if (temp is Mesh)
                                {
                                    setobj = temp;
                                }
                            }

                            if (null != setobj)
                            {
                                this.MemCharacterAssetList[key].Mesh.Add(setobj as Mesh);
                            }
                        }
                    }
                    break;
            }
        }



        /// <summary>
        /// 몬스터 로딩
        /// </summary>
        /// <param name="code_"></param>
        /// <returns></returns>
        public float MonsterLoad(int code_)
        {
            // Polled until it returns 1f: the first call looks up the monster and requests its
            // bundles, each later call reports the progress of the current bundle. A lookup or
            // request failure clears the start flag so the next poll tries again.
            float progress = 0f;
            // MemLoadFlag is shared with AnotherCharacterLoad, UserCharacterLoad and NpcLoad;
            // while it is set, a call for a different code skips this setup and keeps measuring
            // the names already stored.
            if (!this.MemLoadFlag)
            {
                this.MemLoadFlag = true;
                CMonsterData monster = COtherXMLParser.GetInstance.GetMonsterData(code_);
                if (monster != null)
                {
                    // A fresh name set is built and adopted only after SetInfo reports every
                    // bundle done, so a partial failure cannot replace the previous names.
                    AnotherAssetName name = new AnotherAssetName();
                    //잘못된 데이터일때 (코드 바뀌었거나 파일 업데이트 문제)
                    if (!name.SetInfo(monster))
                    {
                        this.MemLoadFlag = false;
                        this.MemProgress = 0f;
                        return this.MemProgress;
                    }
                    else
                    {
                        this.MemAnotherAssetName = name;
                    }
                }
                else
                {
                    this.MemLoadFlag = false;
                    this.MemProgress = 0f;
                    return this.MemProgress;
                }
            }
            // Names are adopted only when SetInfo returns true; otherwise the poll returns 0f and
            // the request is made again on the next poll.
            if (this.MemAnotherLoadIndex < this.MemAnotherAssetName.Names.Length)
            {
                // Progress is checked for the current bundle only; earlier bundles count as
                // complete through the index term below.
                progress = CLoadAssetBundle.GetInstance.Progress(MemAnotherAssetName.Names[this.MemAnotherLoadIndex]);
                // A negative progress value is handled as a failed download; the popup's confirm
                // handler ReStartLoad resets that bundle, and the MemReLoadName check keeps later
                // polls from opening more popups.
                if(0f > progress && this.MemReLoadName == null)
                {
                    this.MemReLoadName = MemAnotherAssetName.Names[this.MemAnotherLoadIndex];
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(709), COtherGameTextXml.GetInstance.GetGameTextData(1651), string.Empty, ePopUpWhere.NONE, null, this.ReStartLoad);
                }
                // Overall fraction equals (current progress + finished count) / total. With 4
                // names, index 2 and progress 0.5 this is 0.5/4 + 2/4 = 0.625; with the last
                // bundle at 1f it reaches 1f.
                MemProgress = (float)progress / this.MemAnotherAssetName.Names.Length + ((float)MemAnotherLoadIndex / this.MemAnotherAssetName.Names.Length);
            }
            // Moving to the next bundle happens only on an exact 1f; the new bundle is first
            // measured on the next poll.
            if (progress == 1f)
            {
                this.MemAnotherLoadIndex++;
            }
            // Exact float comparison; reaching 1f registers the loaded assets and resets the flag
            // and index for the next request.
            if (MemProgress == 1f)
            {
                AddAssetList(eAssetType.ANOTHERCHARACTER);
            }
            return this.MemProgress;
        }

        private void ReStartLoad(GameObject obj_, object data_)
        {
            // Runs when the failure popup is confirmed; clearing MemLoadFlag makes the next poll
            // rebuild the names and request the bundles again.
            CPopupManager.GetInstance.PopupClose();
            this.MemLoadFlag = false;
            // The failed bundle is reset before the retry, and MemReLoadName is cleared so a new
            // failure can raise a fresh popup.
            CLoadAssetBundle.GetInstance.ResetWWW(this.MemReLoadName);
            this.MemReLoadName = null;
        }

        /// <summary>
        /// Mercenary version of MonsterLoad, using the same shared flag, index and MemProgress,
        /// with animations requested only in DUNGEON. It reads progress through testProgress rather
        /// than Progress.
        /// </summary>
        public float AnotherCharacterLoad(int code_, eWorldType type_)
        {
            CDebug.GetInstance.Sm("AnotherCharacterLoad Code : "+ code_);
            float progress = 0f;
            if (!this.MemLoadFlag)
            {
                this.MemLoadFlag = true;
                CMercenaryBase monster = COtherXMLParser.GetInstance.GetMercenaryData(code_);
                if (monster != null)
                {
                    AnotherAssetName name = new AnotherAssetName();
                    //잘못된 데이터일때 (코드 바뀌었거나 파일 업데이트 문제)
                    if (!name.SetInfo(monster, type_))
                    {
                        // Unlike MonsterLoad, a failed request only logs and leaves MemLoadFlag
                        // set, so SetInfo is not retried on later polls and the previously stored
                        // names stay in use.
                        CDebug.GetInstance.Sm("Names Set Info False : "+monster+"__"+type_);
                    }
                    else
                    {
                        
                        this.MemAnotherAssetName = name;
                        CDebug.GetInstance.Sm("MemAnotherAssetName : " + MemAnotherAssetName+"names : "+name);
                    }
                }
                else
                {
                    // An unknown mercenary code also leaves the flag set, so later polls keep
                    // measuring whatever names were stored before.
                    CDebug.GetInstance.Sm("MercenaryData Null :"+code_);
                }
            }
            if (this.MemAnotherLoadIndex < this.MemAnotherAssetName.Names.Length)
            {
                progress = CLoadAssetBundle.GetInstance.testProgress(MemAnotherAssetName.Names[this.MemAnotherLoadIndex]);
                if(0f > progress && this.MemReLoadName == null)
                {
                    this.MemReLoadName = MemAnotherAssetName.Names[this.MemAnotherLoadIndex];
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(709), COtherGameTextXml.GetInstance.GetGameTextData(1651), string.Empty, ePopUpWhere.NONE, null, this.ReStartLoad);
                }
                // Same fraction formula as MonsterLoad: (progress + index) / number of names.
                MemProgress = (float)progress / this.MemAnotherAssetName.Names.Length + ((float)MemAnotherLoadIndex / this.MemAnotherAssetName.Names.Length);
            }
            if (progress == 1f)
            {
                this.MemAnotherLoadIndex++;
            }
            if (MemProgress == 1f)
            {
                AddAssetList(eAssetType.ANOTHERCHARACTER);
            }
            return this.MemProgress;
        }
        /// <summary>
        /// 유저오브젝트를 얻어온다.
        /// </summary>
        /// <param name="jobcode_"></param>
        /// <returns></returns>
        public float UserCharacterLoad(int jobcode_, string armor_, string weapon_, eWorldType type_)
        {
            // Defaults an empty armor to the job's base armor before the names are built;
            // CharacterAssetName.SetInfo applies the weapon default itself.
            if (armor_ == string.Empty)
            {
                switch (jobcode_)
                {
                    case 1:
                        armor_ = "wa1200";
                        break;
                    case 2:
                        armor_ = "ma2200";
                        break;
                    case 3:
                        armor_ = "ar3200";
                        break;
                    case 4:
                        armor_ = "th4200";
                        break;
                }
            }
            float progress = 0f;
            // Shares MemLoadFlag with the monster, mercenary and NPC loads, so only one of these
            // four requests is set up at a time.
            if (!this.MemLoadFlag)
            {
                this.MemLoadFlag = true;
                CharacterAssetName name = new CharacterAssetName();
                // A failed request keeps the previous name list and leaves the flag set, so no new
                // request is made on later polls.
                if (!name.SetInfo(jobcode_, armor_, weapon_, type_))
                {

                }
                else
                {
                    this.MemCharacterAssetname = name;
                }
            }

            // Walks the names in the order SetInfo built them: base, material, mesh, weapons, then
            // the town or dungeon animation entry.
            if (this.MemCharacterLoadIndex < this.MemCharacterAssetname.Names.Length)
            {
                progress = CLoadAssetBundle.GetInstance.testProgress(MemCharacterAssetname.Names[this.MemCharacterLoadIndex]);
  
                if(0f > progress && this.MemReLoadName == null)
                {
                    this.MemReLoadName = MemCharacterAssetname.Names[this.MemCharacterLoadIndex];
                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(709), COtherGameTextXml.GetInstance.GetGameTextData(1651), string.Empty, ePopUpWhere.NONE, null, this.ReStartLoad);
                }
                // For the local player's list of six names (jobcode 1 in TOWN), index 3 at
                // progress 0.5 gives 0.5/6 + 3/6, about 0.583.
                MemProgress = (float)progress / this.MemCharacterAssetname.Names.Length + ((float)MemCharacterLoadIndex / this.MemCharacterAssetname.Names.Length);
            }

            if (progress == 1f)
            {
                this.MemCharacterLoadIndex++;
            }
            // At 1f the assets are moved into MemCharacterAssetList under CHARACTER and the shared
            // flag and index are reset.
            if (MemProgress == 1f)
            {
                AddAssetList(eAssetType.CHARACTER);
            }
            return this.MemProgress;
        }

        public float PlayerCharacterLoad(int jobcode_, string armor_, string weapon_,eWorldType type_)
        {
            // While a dungeon move is in progress no player loading happens and -1f is returned,
            // which callers can tell apart from any real fraction.
            if (CLoadAssetBundle.GetInstance.DungeonMoveFlag)
                return -1f;
            if (armor_ == string.Empty)
            {
                switch (jobcode_)
                {
                    case 1:
                        armor_ = "wa1200";
                        break;
                    case 2:
                        armor_ = "ma2200";
                        break;
                    case 3:
                        armor_ = "ar3200";
                        break;
                    case 4:
                        armor_ = "th4200";
                        break;
                }
            }
            float progress = 0f;
            // Uses its own flag, index and name list, so another player can load while
            // UserCharacterLoad or a monster load is in progress.
            if (!this.MemPlayerLoadFlag)
            {
                this.MemPlayerLoadFlag = true;
                CharacterAssetName name = new CharacterAssetName();
                if (!name.SetInfo(jobcode_, armor_, weapon_,type_))
                {

                }
                else
                {
                    this.MemPlayerCharacterAssetname = name;
                }
            }
            // Unlike the other loads there is no retry popup; a negative progress only lowers the
            // returned fraction for that poll.
            if (this.MemPlayerLoadIndex < this.MemPlayerCharacterAssetname.Names.Length)
            {
                progress = CLoadAssetBundle.GetInstance.Progress(MemPlayerCharacterAssetname.Names[this.MemPlayerLoadIndex]);
                MemPlayerProgress = (float)progress / this.MemPlayerCharacterAssetname.Names.Length + ((float)MemPlayerLoadIndex / this.MemPlayerCharacterAssetname.Names.Length);
            }

            if (progress == 1f)
            {
                this.MemPlayerLoadIndex++;
            }
            // At 1f the player's assets are registered through AddPlayerAssetList, which also
            // clears its own flag and index.
            if (MemPlayerProgress == 1f)
            {
                AddPlayerAssetList(eAssetType.CHARACTER);

            }
            return this.MemPlayerProgress;
        }

        /// <summary>
        /// Abandons a pending player load by resetting its index and flag and emptying its name
        /// list, so the next PlayerCharacterLoad starts over; assets already registered stay
        /// cached.
        /// </summary>
        public void CharacterRelease()
        {
            this.MemPlayerLoadIndex = 0;
            this.MemPlayerLoadFlag = false;
            this.MemPlayerCharacterAssetname.Clear();
        }

        /// <summary>
        /// NPC version of the polled load, keeping its own index and MemNpcProgress but sharing
        /// MemLoadFlag with the other loads; a failed request keeps the previous names and leaves
        /// the flag set.
        /// </summary>
        public float NpcLoad(string npcname_)
        {
            float progress = 0f;
            if (!this.MemLoadFlag)
            {
                this.MemLoadFlag = true;
                NpcAssetName name = new NpcAssetName();
                if (!name.SetInfo(npcname_))
                {

                }
                else
                {
                    this.MemNpcAssetName = name;
                }
            }

            if (this.MemNpcLoadIndex < this.MemNpcAssetName.Names.Length)
            {
                progress = CLoadAssetBundle.GetInstance.Progress(MemNpcAssetName.Names[this.MemNpcLoadIndex]);
                // Same fraction formula; the NPC table always holds three names, so each finished
                // bundle adds one third.
                MemNpcProgress = (float)progress / this.MemNpcAssetName.Names.Length + ((float)MemNpcLoadIndex / this.MemNpcAssetName.Names.Length);
            }

            if (progress == 1f)
            {
                this.MemNpcLoadIndex++;
            }
            if (MemNpcProgress == 1f)
            {
                AddAssetList(eAssetType.NPC);
            }
            return this.MemNpcProgress;
        }

        /// <summary>
        /// Builds an NPC from the cached base, material and mesh named in TempNpcAssetName, or
        /// returns null if any is missing. NpcLoad must have completed for that name first.
        /// </summary>
        public GameObject GetNpc(string npcname_)
        {
            NpcAssetName name = new NpcAssetName();
            // TempNpcAssetName always returns three slots, so the Length check always passes; for
            // an NPC name not in its table the slots are null and the Split below throws
            // NullReferenceException.
            string[] namess = name.TempNpcAssetName(npcname_);
            if (namess.Length > 0)
            {
                string charbase = npcname_ + "_charbase";
                GameObject basedummy = null;
                Material matdummy = null;
                Mesh meshdummy = null;
                // The mesh name is the middle field of the third entry: "npc-cloe_5002101_mesh"
                // gives "5002101", the name SetNpcAsset stored the mesh under.
                string[] tempname = namess[2].Split('_');
                string meshname = tempname[1];
                if (MemCharacterAssetList.ContainsKey(charbase) && null != MemCharacterAssetList[charbase].Base)
                {
                    if (null == basedummy)
                    {
                        //로드된 에셋 추출
                        MemNpcProgress = 0f;
                        // Clearing MemNpcProgress before cloning lets a later NpcLoad report from
                        // zero again.
                        basedummy = (GameObject)GameObject.Instantiate(MemCharacterAssetList[charbase].Base);
                        basedummy.name = charbase;
                    }
                    //머팃
                    if (MemCharacterAssetList[charbase].Material.Count > 0)
                    {
                        foreach (Material mat in MemCharacterAssetList[charbase].Material)
                        {
                            // The material name is the middle field of the second table entry,
                            // matching how SetNpcAsset splits "_charmat" names.
                            string[] tempmatname = namess[1].Split('_');
                            if (mat.name == tempmatname[1] && null == matdummy)
                            {
                                matdummy = (Material)GameObject.Instantiate(mat);
                                matdummy.name = matdummy.name.Replace("(Clone)", string.Empty);
                            }

                        }
                    }
                    //매쉬
                    if (MemCharacterAssetList[charbase].Mesh.Count > 0)
                    {
                        foreach (Mesh mesharr in MemCharacterAssetList[charbase].Mesh)
                        {
                            // The first cached mesh with that name is cloned; the clone's
                            // "(Clone)" suffix is removed so the mesh name matches the bone table
                            // key.
                            if (mesharr.name == meshname && null == meshdummy)
                            {
                                meshdummy = (Mesh)GameObject.Instantiate(mesharr);
                                meshdummy.name = meshdummy.name.Replace("(Clone)", string.Empty);
                            }
                        }
                    }
                }
                if (null != basedummy && null != matdummy && null != meshdummy)
                {
                    SkinnedMeshRenderer Component = basedummy.AddComponent<SkinnedMeshRenderer>();
                    Component.material = matdummy;
                    Component.sharedMesh = meshdummy;
                    // Bones come from MemNpcBone keyed by the mesh name; without an entry the
                    // renderer gets no root bone or bone array.
                    if (this.MemNpcBone.ContainsKey(meshname))
                    {
                        Component.quality = (SkinQuality)(int)this.MemNpcBone[meshname].qulity;
                        foreach (Transform tempT in basedummy.transform.GetComponentsInChildren<Transform>(true))
                        {
                            if (tempT.name == this.MemNpcBone[meshname].rootbonename)
                            {
                                Component.rootBone = tempT;
                                break;
                            }
                        }
                        int Count = this.MemNpcBone[meshname].bones.Count;
                        Transform[] ModelBones = new Transform[Count];
                        for (int i = 0; i < Count; i++)
                        {
                            foreach (Transform tempT in basedummy.transform.GetComponentsInChildren<Transform>(true))
                            {
                                if (this.MemNpcBone[meshname].bones[i] == tempT.name)
                                {
                                    ModelBones[i] = tempT;
                                    break;
                                }
                            }
                        }
                        Component.bones = ModelBones;
                    }
                    if (MemCharacterAssetList[charbase].Clip.Count > 0)
                    {
                        foreach (AnimationClip tempclip in MemCharacterAssetList[charbase].Clip)
                        {
                            AnimationClip tempclip2 = (AnimationClip)Object.Instantiate(tempclip);
                            tempclip2.name = tempclip2.name.Replace("(Clone)", string.Empty);
                            basedummy.animation.AddClip(tempclip2, tempclip2.name);
                        }
                    }
                    basedummy.AddComponent<AnimationSupport>();
                    basedummy.animation.cullingType = AnimationCullingType.AlwaysAnimate;
                    // NPCs start through SetWaitPlay, while players, monsters and mercenaries use
                    // SetWaitOnePlay.
                    basedummy.GetComponent<AnimationSupport>().SetWaitPlay();
                    return basedummy;
                }
            }
            return null;
        }

        /// <summary>
        /// Finishes PlayerCharacterLoad: clears its flag and index, registers each loaded name
        /// through SetCharacterAsset, then empties the name list so further polls measure nothing.
        /// Types other than CHARACTER only clear the flag.
        /// </summary>
        public void AddPlayerAssetList(eAssetType type_)
        {
            // Cleared first so the next PlayerCharacterLoad call builds a new request even if
            // registration below throws.
            this.MemPlayerLoadFlag = false;
            switch (type_)
            {
                case eAssetType.CHARACTER:
                    this.MemPlayerLoadIndex = 0;
                    for (int i = 0; i < this.MemPlayerCharacterAssetname.Names.Length; i++)
                    {
                        this.SetCharacterAsset(this.MemPlayerCharacterAssetname.Names[i]);
                    }
                    // Clear resizes Names to an empty array rather than null, so the Length checks
                    // in the load methods stay valid and simply fail.
                    MemPlayerCharacterAssetname.Clear();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Finishes a shared load: clears MemLoadFlag, resets the matching index, registers every
        /// loaded name with the routine for that kind, and empties the name list.
        /// </summary>
        public void AddAssetList(eAssetType type_)
        {
            // Cleared before registration, so the next call to any of the four shared loads starts
            // a new request.
            this.MemLoadFlag = false;
            switch (type_)
            {
                case eAssetType.ANOTHERCHARACTER:
                    this.MemAnotherLoadIndex = 0;
                    for (int i = 0; i < this.MemAnotherAssetName.Names.Length; i++)
                    {
                        this.SetAnotherAsset(MemAnotherAssetName.Names[i]);
                    }
                    // The names are emptied after registration, so further polls leave MemProgress
                    // at its last value of 1f.
                    MemAnotherAssetName.Clear();
                    break;
                case eAssetType.CHARACTER:
                    this.MemCharacterLoadIndex = 0;
                    for (int i = 0; i < this.MemCharacterAssetname.Names.Length; i++)
                    {
                        this.SetCharacterAsset(this.MemCharacterAssetname.Names[i]);
                    }
                    MemCharacterAssetname.Clear();
                    break;
                case eAssetType.NPC:
                    this.MemNpcLoadIndex = 0;
                    for (int i = 0; i < this.MemNpcAssetName.Names.Length; i++)
                    {
                        this.SetNpcAsset(MemNpcAssetName.Names[i]);
                    }
                    MemNpcAssetName.Clear();
                    break;
            }
        }

        /// <summary>
        /// Empties the whole cache, including the player bases, without calling
        /// CharacterAsset.Clear, so no loaded asset is passed to DestroyAsset here.
        /// </summary>
        public void Release()
        {
            this.MemCharacterAssetList.Clear();
        }


        /// <summary>
        /// Re-equips an existing character in place: swaps the renderer's material and mesh,
        /// rebinds bones and replaces the objects under the weapon dummies, then moves the whole
        /// hierarchy to the Player layer. Empty armor or weapon names fall back to the job
        /// defaults, and the character's assets must already be cached.
        /// </summary>
        public void ChangeCharacter(int objcode_, GameObject obj_, string armor_, string weapon_)
        {
            string charbase = string.Empty;
            switch (objcode_)
            {
                case 1:
                    charbase = "wa_charbase";
                    if (armor_ == string.Empty)
                    {
                        armor_ = "wa1200";
                    }
                    if (weapon_ == string.Empty)
                    {
                        weapon_ = "it1200";
                    }
                    break;
                case 2:
                    charbase = "ma_charbase";
                    if (armor_ == string.Empty)
                    {
                        armor_ = "ma2200";
                    }
                    if (weapon_ == string.Empty)
                    {
                        weapon_ = "it2200";
                    }
                    break;
                case 3:
                    charbase = "ar_charbase";
                    if (armor_ == string.Empty)
                    {
                        armor_ = "ar3200";
                    }
                    if (weapon_ == string.Empty)
                    {
                        weapon_ = "it3200";
                    }
                    break;
                case 4:
                    charbase = "th_charbase";
                    if (armor_ == string.Empty)
                    {
                        armor_ = "th4200";
                    }
                    if (weapon_ == string.Empty)
                    {
                        weapon_ = "it4200";
                    }
                    break;
            }
            Material matdummy = null;
            Mesh meshdummy = null;
            GameObject weaponobj = null;
            GameObject weaponobj2 = null;

            // Same mesh naming rule as GetUserCharacter: "ma2213" becomes "ma2210".
            string meshname = armor_.Substring(2, 3);
            meshname = armor_.Substring(0, 2) + meshname + "0";
            // Unlike GetUserCharacter there is no "make" case here; the weapon name is always
            // parsed, so "it4200" gives weaname "it4250".
            int inttemp = int.Parse(weapon_.Substring(2, 4));
            inttemp += 50;
            string weaname = weapon_.Substring(0, 2) + inttemp.ToString();

            // The last cached mesh with the derived name wins, and the shared asset itself is
            // used, not a clone.
            foreach (Mesh meshtemp in this.MemCharacterAssetList[charbase].Mesh)
            {
                if (meshname == meshtemp.name)
                {
                    meshdummy = meshtemp;
                }
            }

            foreach (Material mattemp in this.MemCharacterAssetList[charbase].Material)
            {
                if (mattemp.name == armor_)
                {
                    matdummy = mattemp;
                }
            }


            // If no mesh matched, meshdummy is null and reading its name throws
            // NullReferenceException before anything on obj_ changes.
            if (this.MemUserBone.ContainsKey(meshdummy.name))
            {
                obj_.GetComponent<SkinnedMeshRenderer>().quality = (SkinQuality)(int)this.MemUserBone[meshdummy.name].qulity;
                foreach (Transform tempT in obj_.transform.GetComponentsInChildren<Transform>(true))
                {
                    if (tempT.name == this.MemUserBone[meshdummy.name].rootbonename)
                    {
                        obj_.GetComponent<SkinnedMeshRenderer>().rootBone = tempT;
                        break;
                    }
                }
                int Count = this.MemUserBone[meshdummy.name].bones.Count;
                Transform[] ModelBones = new Transform[Count];
                for (int i = 0; i < Count; i++)
                {
                    foreach (Transform tempT in obj_.transform.GetComponentsInChildren<Transform>(true))
                    {
                        if (this.MemUserBone[meshdummy.name].bones[i] == tempT.name)
                        {
                            ModelBones[i] = tempT;
                            break;
                        }
                    }
                }
                obj_.GetComponent<SkinnedMeshRenderer>().bones = ModelBones;
            }


            // For "wa" both the main weapon and the +50 object are looked up; other bases need
            // only the main weapon.
            foreach (GameObject tempwea in this.MemCharacterAssetList[charbase].Weapon)
            {
                if (charbase.Contains("wa"))
                {
                    if (tempwea.name == weaname)
                    {
                        weaponobj2 = tempwea;
                    }
                    else if (tempwea.name == weapon_)
                    {
                        weaponobj = tempwea;
                    }
                }
                else
                {
                    if (tempwea.name == weapon_)
                    {
                        weaponobj = tempwea;
                    }
                }
            }

            //setting
            obj_.GetComponent<SkinnedMeshRenderer>().material = matdummy;
            // The mesh is assigned after the bone array set above; both come from the same
            // SkinInfo entry, so the bone count matches the new mesh.
            obj_.GetComponent<SkinnedMeshRenderer>().sharedMesh = meshdummy;

            //gameobject
            foreach (Transform tempQ in obj_.GetComponentsInChildren<Transform>(true))
            {
                //item
                if (charbase.Contains("th"))
                {
                    // Each dummy is expected to hold at least one child, the old weapon. Destroy
                    // is deferred to the end of the frame, so the old object is still present
                    // while the new one is attached.
                    if (tempQ.name == "Dummy_LWeapon02")
                    {
                        // Both hands of the "th" base receive a copy of the same weapon prefab.
                        GameObject.Destroy(tempQ.GetChild(0).gameObject);
                        GameObject weapon = GameObject.Instantiate(weaponobj) as GameObject;
                        weapon.transform.parent = tempQ;
                        weapon.transform.localPosition = new Vector3(0f, 0f, 0f);
                        weapon.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                    }
                    else if (tempQ.name == "Dummy_RWeapon02")
                    {
                        GameObject.Destroy(tempQ.GetChild(0).gameObject);
                        GameObject weapon = GameObject.Instantiate(weaponobj) as GameObject;
                        weapon.transform.parent = tempQ;
                        weapon.transform.localPosition = new Vector3(0f, 0f, 0f);
                        weapon.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                    }
                }
                else if (charbase.Contains("wa"))
                {
                    if (tempQ.name == "Dummy_LWeapon02")
                    {
                        GameObject.Destroy(tempQ.GetChild(0).gameObject);
                        GameObject weapon = GameObject.Instantiate(weaponobj2) as GameObject;
                        weapon.transform.parent = tempQ;
                        weapon.transform.localPosition = new Vector3(0f, 0f, 0f);
                        weapon.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                        // This layer is later overwritten, because the closing loop moves every
                        // transform, including the new weapons, to the Player layer.
                        weapon.layer = LayerMask.NameToLayer("LoadObj");
                    }
                    else if (tempQ.name == "Dummy_RWeapon02")
                    {
                        GameObject.Destroy(tempQ.GetChild(0).gameObject);
                        GameObject weapon = GameObject.Instantiate(weaponobj) as GameObject;
                        weapon.transform.parent = tempQ;
                        weapon.transform.localPosition = new Vector3(0f, 0f, 0f);
                        weapon.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                    }
                }
                else
                {
                    if (tempQ.name == "Dummy_Weapon02")
                    {
                        GameObject.Destroy(tempQ.GetChild(0).gameObject);
                        GameObject weapon = GameObject.Instantiate(weaponobj) as GameObject;
                        weapon.transform.parent = tempQ;
                        weapon.transform.localPosition = new Vector3(0f, 0f, 0f);
                        weapon.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                    }
                }

            }

            // Runs last so that the newly attached weapons are included when the whole hierarchy
            // is set to Player.
            foreach (Transform trans in obj_.GetComponentsInChildren<Transform>(true))
            {
                trans.gameObject.layer = LayerMask.NameToLayer("Player");
            }
        }

        /// <summary>
        /// Looks up the cached base, armor material, armor mesh and weapon for a job base and
        /// writes them to the ref parameters, leaving any that are not found unchanged. The objects
        /// returned are the cached assets themselves, so the renames and SetActive(false) here act
        /// on the stored prefab.
        /// </summary>
        private void DummySetting(string charbase_, string armor_, string weapon_, ref GameObject base_, ref Material mat_, ref Mesh mesh_, ref GameObject weaponobj_)
        {
            string meshname = armor_.Substring(2, 3);
            meshname = armor_.Substring(0, 2) + meshname + "0";
            //몸체, 매쉬, 머팃
            if (MemCharacterAssetList.ContainsKey(charbase_) && null != MemCharacterAssetList[charbase_].Base)
            {
                if (null == base_)
                {
                    // The base prefab is deactivated, so every clone made from it starts inactive
                    // until ReturnCharacter calls SetActive(true).
                    base_ = this.MemCharacterAssetList[charbase_].Base;
                    base_.name = charbase_;
                    base_.SetActive(false);
                }
                //머팃
                if (MemCharacterAssetList[charbase_].Material.Count > 0)
                {
                    foreach (Material mat in MemCharacterAssetList[charbase_].Material)
                    {
                        // The material must carry the full armor name, for example "wa1200"; only
                        // the first match is taken.
                        if (mat.name == armor_ && null == mat_)
                        {
                            mat_ = mat;
                            mat_.name = mat_.name.Replace("(Clone)", string.Empty);
                        }

                    }
                }
                //매쉬
                if (MemCharacterAssetList[charbase_].Mesh.Count > 0)
                {
                    foreach (Mesh mesharr in MemCharacterAssetList[charbase_].Mesh)
                    {
                        if (mesharr.name == meshname && null == mesh_)
                        {
                            mesh_ = mesharr;
                            mesh_.name = mesh_.name.Replace("(Clone)", string.Empty);
                        }
                    }
                }
                //무기
                if (MemCharacterAssetList[charbase_].Weapon.Count > 0)
                {
                    foreach (GameObject weaobj in MemCharacterAssetList[charbase_].Weapon)
                    {
                        // Each match overwrites the previous one, so with duplicate names the last
                        // cached weapon wins.
                        if (weaobj.name == weapon_)
                        {
                            weaponobj_ = weaobj;
                            weaponobj_.name = weaponobj_.name.Replace("(Clone)", string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Variant for bases with a second hand object: looks up shield_ (the +50 name built by
        /// GetUserCharacter) alongside the main weapon, with the same lookup rules as the overload
        /// above.
        /// </summary>
        private void DummySetting(string charbase_, string armor_, string weapon_,string shield_, ref GameObject base_, ref Material mat_, ref Mesh mesh_, ref GameObject weaponobj_,ref GameObject shieldobj_)
        {
            string meshname = armor_.Substring(2, 3);
            meshname = armor_.Substring(0, 2) + meshname + "0";
            //몸체, 매쉬, 머팃
            if (MemCharacterAssetList.ContainsKey(charbase_) && null != MemCharacterAssetList[charbase_].Base)
            {
                if (null == base_)
                {
                    base_ = this.MemCharacterAssetList[charbase_].Base;
                    base_.name = charbase_;
                    base_.SetActive(false);
                }
                //머팃
                if (MemCharacterAssetList[charbase_].Material.Count > 0)
                {
                    foreach (Material mat in MemCharacterAssetList[charbase_].Material)
                    {
                        if (mat.name == armor_ && null == mat_)
                        {
                            mat_ = mat;
                            mat_.name = mat_.name.Replace("(Clone)", string.Empty);
                        }

                    }
                }
                //매쉬
                if (MemCharacterAssetList[charbase_].Mesh.Count > 0)
                {
                    foreach (Mesh mesharr in MemCharacterAssetList[charbase_].Mesh)
                    {
                        if (mesharr.name == meshname && null == mesh_)
                        {
                            mesh_ = mesharr;
                            mesh_.name = mesh_.name.Replace("(Clone)", string.Empty);
                        }
                    }
                }
                //무기
                if (MemCharacterAssetList[charbase_].Weapon.Count > 0)
                {
                    foreach (GameObject weaobj in MemCharacterAssetList[charbase_].Weapon)
                    {
                        // Both names are checked against every cached weapon, so one list yields
                        // both objects; an empty shield_ name matches nothing.
                        if (weaobj.name == shield_)
                        {
                            shieldobj_ = weaobj;
                            shieldobj_.name = shieldobj_.name.Replace("(Clone)", string.Empty);
                        }
                        if (weaobj.name == weapon_)
                        {
                            weaponobj_ = weaobj;
                            weaponobj_.name = weaponobj_.name.Replace("(Clone)", string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clones a base looked up by DummySetting into a finished character: adds a skinned
        /// renderer with cloned material and mesh, binds bones from MemUserBone, attaches clips and
        /// the weapon according to the world type, then activates it. Used for bases with a single
        /// weapon object.
        /// </summary>
        private GameObject ReturnCharacter(string charbase_,GameObject basedummy_, Material matdummy_ ,string meshnae_ ,Mesh meshdummy_,string weapon_, GameObject weapondummy,eWorldType type_)
        {
            // Cloning the deactivated prefab gives an inactive object, so components can be set up
            // before anything on it starts.
            GameObject base_ = (GameObject)GameObject.Instantiate(basedummy_);
            GameObject weapon_dummy = null;
            //구성 {몸통 머탯 매쉬 웨폰}
            SkinnedMeshRenderer Component = base_.AddComponent<SkinnedMeshRenderer>();
            // Material and mesh are cloned per character, so changes on one character do not
            // affect the cached assets or other characters.
            Component.material = (Material)GameObject.Instantiate(matdummy_);
            Component.sharedMesh = (Mesh)GameObject.Instantiate(meshdummy_);
            // Bone data is keyed by the derived mesh name, like "wa1200"; a missing entry leaves
            // the renderer without bones.
            if (this.MemUserBone.ContainsKey(meshnae_))
            {
                Component.quality = (SkinQuality)(int)MemUserBone[meshnae_].qulity;
                foreach (Transform tempT in base_.transform.GetComponentsInChildren<Transform>(true))
                {
                    if (tempT.name == MemUserBone[meshnae_].rootbonename)
                    {
                        Component.rootBone = tempT;
                        break;
                    }
                }
                int Count = MemUserBone[meshnae_].bones.Count;
                Transform[] ModelBones = new Transform[Count];
                for (int i = 0; i < Count; i++)
                {
                    foreach (Transform tempT in base_.transform.GetComponentsInChildren<Transform>(true))
                    {
                        if (MemUserBone[meshnae_].bones[i] == tempT.name)
                        {
                            ModelBones[i] = tempT;
                            break;
                        }
                    }
                }
                Component.bones = ModelBones;
            }
            // TOWN receives only the "Run02" clip, registered under "Run"; DUNGEON receives every
            // cached clip under its own name; other world types get no clips.
            switch (type_)
            {
                case eWorldType.TOWN:
                    //에니메이션 셋팅
                    AnimationClip ani = null;
                    if (MemCharacterAssetList[charbase_].Clip.Count > 0)
                    {
                        foreach (AnimationClip animarr in MemCharacterAssetList[charbase_].Clip)
                        {
                            if (null == ani)
                            {
                                if (animarr.name == "Run02")
                                {
                                    ani = (AnimationClip)GameObject.Instantiate(animarr);
                                    ani.name = ani.name.Replace("(Clone)", string.Empty);
                                    // Registered as "Run" rather than "Run02", so town code plays
                                    // it under that name.
                                    base_.animation.AddClip(ani, "Run");
                                }
                            }
                        }
                    }
                    break;
                case eWorldType.DUNGEON:
                    if (MemCharacterAssetList[charbase_].Clip.Count > 0)
                    {
                        foreach (AnimationClip animarr in MemCharacterAssetList[charbase_].Clip)
                        {
                            AnimationClip tempclip = (AnimationClip)Object.Instantiate(animarr);
                            tempclip.name = tempclip.name.Replace("(Clone)", string.Empty);
                            base_.animation.AddClip(tempclip, tempclip.name);
                        }
                    }
                    break;
            }
            // LIST and TOWN use the "02" dummies and honour the "make" sentinel; DUNGEON uses the
            // "01" dummies and always clones the weapon.
            switch (type_)
            {
                case eWorldType.LIST:
                case eWorldType.TOWN:
                    if (weapon_ != "make")
                    {
                        weapon_dummy = (GameObject)GameObject.Instantiate(weapondummy);
                        // "th" is tested before "wa"; it puts one copy on each hand, the others
                        // use a single dummy.
                        if (charbase_.Contains("th"))
                        {
                            GameObject dummy = (GameObject)GameObject.Instantiate(weapondummy);
                            foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                            {
                                if (tempQ.name == "Dummy_LWeapon02")
                                {
                                    weapon_dummy.transform.parent = tempQ;
                                    weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                    weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                                }
                                else if (tempQ.name == "Dummy_RWeapon02")
                                {
                                    dummy.transform.parent = tempQ;
                                    dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                    dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                                }
                            }
                        }
                        else if (charbase_.Contains("wa"))
                        {
                            foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                            {
                                if (tempQ.name == "Dummy_RWeapon02")
                                {
                                    weapon_dummy.transform.parent = tempQ;
                                    weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                    weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                                }
                            }
                        }
                        else
                        {
                            foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                            {
                                if (tempQ.name == "Dummy_Weapon02")
                                {
                                    weapon_dummy.transform.parent = tempQ;
                                    weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                    weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                                }
                            }
                        }
                    }
                    break;
                case eWorldType.DUNGEON:
                    // In DUNGEON the weapon is cloned without the "make" check, so a dungeon build
                    // needs a cached weapon.
                    weapon_dummy = (GameObject)GameObject.Instantiate(weapondummy);
                    if (charbase_.Contains("th"))
                    {
                        GameObject dummy = (GameObject)GameObject.Instantiate(weapon_dummy);
                        foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                        {
                            if (tempQ.name == "Dummy_LWeapon01")
                            {
                                weapon_dummy.transform.parent = tempQ;
                                weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                            }
                            else if (tempQ.name == "Dummy_RWeapon01")
                            {
                                dummy.transform.parent = tempQ;
                                dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                            }
                        }
                    }
                    else if (charbase_.Contains("wa"))
                    {
                        foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                        {
                            if (tempQ.name == "Dummy_RWeapon01")
                            {
                                weapon_dummy.transform.parent = tempQ;
                                weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                            }
                        }
                    }
                    else
                    {
                        foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                        {
                            if (tempQ.name == "Dummy_Weapon01")
                            {
                                weapon_dummy.transform.parent = tempQ;
                                weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                            }
                        }
                    }
                    break;
            }


            // Activation comes after all setup, so the renderer, bones, clips and weapons are in
            // place before the object's components start.
            base_.SetActive(true);
            base_.AddComponent<AnimationSupport>();
            base_.animation.cullingType = AnimationCullingType.AlwaysAnimate;
            base_.GetComponent<AnimationSupport>().SetWaitOnePlay();
            // Only TOWN characters are moved to the LoadObj layer; LIST and DUNGEON keep the
            // layers from the prefab.
            if (type_ == eWorldType.TOWN)
            {
                foreach (Transform trans in base_.GetComponentsInChildren<Transform>(true))
                {
                    trans.gameObject.layer = LayerMask.NameToLayer("LoadObj");
                }
            }


            return base_;
        }


        /// <summary>
        /// Overload for the "wa" base that also attaches the +50 object found by the second
        /// DummySetting to the left-hand dummy; body, bones, clips and activation follow the
        /// single-weapon overload.
        /// </summary>
        private GameObject ReturnCharacter(string charbase_, GameObject basedummy_, Material matdummy_, string meshnae_, Mesh meshdummy_, string weapon_, GameObject weapondummy, string shield_, GameObject shielddummy_,eWorldType type_)
        {
            GameObject base_ = (GameObject)GameObject.Instantiate(basedummy_);
            GameObject weapon_dummy = null;
            GameObject weapon_dummy2 = null;

            //구성 {몸통 머탯 매쉬 웨폰}
            SkinnedMeshRenderer Component = base_.AddComponent<SkinnedMeshRenderer>();
            Component.material = (Material)GameObject.Instantiate(matdummy_);
            Component.sharedMesh = (Mesh)GameObject.Instantiate(meshdummy_);
            if (this.MemUserBone.ContainsKey(meshnae_))
            {
                Component.quality = (SkinQuality)(int)MemUserBone[meshnae_].qulity;
                foreach (Transform tempT in base_.transform.GetComponentsInChildren<Transform>(true))
                {
                    if (tempT.name == MemUserBone[meshnae_].rootbonename)
                    {
                        Component.rootBone = tempT;
                        break;
                    }
                }
                int Count = MemUserBone[meshnae_].bones.Count;
                Transform[] ModelBones = new Transform[Count];
                for (int i = 0; i < Count; i++)
                {
                    foreach (Transform tempT in base_.transform.GetComponentsInChildren<Transform>(true))
                    {
                        if (MemUserBone[meshnae_].bones[i] == tempT.name)
                        {
                            ModelBones[i] = tempT;
                            break;
                        }
                    }
                }
                Component.bones = ModelBones;
            }
            switch (type_)
            {
                case eWorldType.TOWN:
                    //에니메이션 셋팅
                    AnimationClip ani = null;
                    if (MemCharacterAssetList[charbase_].Clip.Count > 0)
                    {
                        foreach (AnimationClip animarr in MemCharacterAssetList[charbase_].Clip)
                        {
                            if (null == ani)
                            {
                                if (animarr.name == "Run02")
                                {
                                    ani = (AnimationClip)GameObject.Instantiate(animarr);
                                    ani.name = ani.name.Replace("(Clone)", string.Empty);
                                    base_.animation.AddClip(ani, "Run");
                                }
                            }
                        }
                    }
                    break;
                case eWorldType.DUNGEON:
                    if (MemCharacterAssetList[charbase_].Clip.Count > 0)
                    {
                        foreach (AnimationClip animarr in MemCharacterAssetList[charbase_].Clip)
                        {
                            AnimationClip tempclip = (AnimationClip)Object.Instantiate(animarr);
                            tempclip.name = tempclip.name.Replace("(Clone)", string.Empty);
                            base_.animation.AddClip(tempclip, tempclip.name);
                        }
                    }
                    break;
            }
            switch (type_)
            {
                case eWorldType.LIST:
                case eWorldType.TOWN:
                    if (weapon_ != "make")
                    {
                        weapon_dummy = (GameObject)GameObject.Instantiate(weapondummy);
                        if (charbase_.Contains("th"))
                        {
                            GameObject dummy = (GameObject)GameObject.Instantiate(weapondummy);
                            foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                            {
                                if (tempQ.name == "Dummy_LWeapon02")
                                {
                                    weapon_dummy.transform.parent = tempQ;
                                    weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                    weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                                }
                                else if (tempQ.name == "Dummy_RWeapon02")
                                {
                                    dummy.transform.parent = tempQ;
                                    dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                    dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                                }
                            }
                        }
                        else if (charbase_.Contains("wa"))
                        {
                            foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                            {
                                if (tempQ.name == "Dummy_RWeapon02")
                                {
                                    weapon_dummy.transform.parent = tempQ;
                                    weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                    weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                                }
                            }
                            // A second pass puts a clone of the extra object on Dummy_LWeapon02
                            // and sets it to LoadObj, while the main weapon goes to the right
                            // hand.
                            foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                            {
                                if (tempQ.name == "Dummy_LWeapon02")
                                {
                                    // Cloned inside the loop, so a hierarchy with several nodes
                                    // named Dummy_LWeapon02 gets one copy per node.
                                    weapon_dummy2 = (GameObject)GameObject.Instantiate(shielddummy_);
                                    weapon_dummy2.transform.parent = tempQ;
                                    weapon_dummy2.transform.localPosition = new Vector3(0f, 0f, 0f);
                                    weapon_dummy2.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                                    weapon_dummy2.layer = LayerMask.NameToLayer("LoadObj");
                                }
                            }
                        }
                        else
                        {
                            foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                            {
                                if (tempQ.name == "Dummy_Weapon02")
                                {
                                    weapon_dummy.transform.parent = tempQ;
                                    weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                    weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                                }
                            }
                        }
                    }
                    break;
                case eWorldType.DUNGEON:
                    weapon_dummy = (GameObject)GameObject.Instantiate(weapondummy);
                    if (charbase_.Contains("th"))
                    {
                        GameObject dummy = (GameObject)GameObject.Instantiate(weapon_dummy);
                        foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                        {
                            if (tempQ.name == "Dummy_LWeapon01")
                            {
                                weapon_dummy.transform.parent = tempQ;
                                weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                            }
                            else if (tempQ.name == "Dummy_RWeapon01")
                            {
                                dummy.transform.parent = tempQ;
                                dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                            }
                        }
                    }
                    else if (charbase_.Contains("wa"))
                    {
                        foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                        {
                            if (tempQ.name == "Dummy_RWeapon01")
                            {
                                weapon_dummy.transform.parent = tempQ;
                                weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                            }
                        }
                        // The dungeon variant uses the "01" dummies, matching the main weapon's
                        // placement above.
                        foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                        {
                            if (tempQ.name == "Dummy_LWeapon01")
                            {
                                weapon_dummy2 = (GameObject)GameObject.Instantiate(shielddummy_);
                                weapon_dummy2.transform.parent = tempQ;
                                weapon_dummy2.transform.localPosition = new Vector3(0f, 0f, 0f);
                                weapon_dummy2.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                                weapon_dummy2.layer = LayerMask.NameToLayer("LoadObj");
                            }
                        }
                    }
                    else
                    {
                        foreach (Transform tempQ in base_.GetComponentsInChildren<Transform>(true))
                        {
                            if (tempQ.name == "Dummy_Weapon01")
                            {
                                weapon_dummy.transform.parent = tempQ;
                                weapon_dummy.transform.localPosition = new Vector3(0f, 0f, 0f);
                                weapon_dummy.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                            }
                        }
                    }
                    break;
            }


            base_.SetActive(true);
            base_.AddComponent<AnimationSupport>();
            base_.animation.cullingType = AnimationCullingType.AlwaysAnimate;
            base_.GetComponent<AnimationSupport>().SetWaitOnePlay();
            if (type_ == eWorldType.TOWN)
            {
                foreach (Transform trans in base_.GetComponentsInChildren<Transform>(true))
                {
                    trans.gameObject.layer = LayerMask.NameToLayer("LoadObj");
                }
            }
            return base_;
        }

        #region [ 장비 교체 ]
        /// <summary>
        /// Queues a player id whose equipment changed and starts Main's EquipChangePlayer coroutine
        /// by name; each call starts another instance of that coroutine.
        /// </summary>
        public void PlayerEquipChangeAdd(ulong id_)
        {
            this.MemEquipChangeList.Add(id_);
            this.MemMain.StartCoroutine("EquipChangePlayer");
        }
        #endregion
        #region [ 캐릭터 생성 리스트 ]
        /// <summary>
        /// Queues a player received from the server and starts Main's CreatePlayer coroutine by
        /// name, once per call.
        /// </summary>
        public void PlayerAdd(CZonePlayer player_)
        {
            this.MemPlayerList.Add(player_);
            this.MemMain.StartCoroutine("CreatePlayer");
        }
        #endregion


        /// <summary>
        /// Frees every cached entry that is neither an NPC key nor one of the four job bases,
        /// destroying its assets through CharacterAsset.Clear and removing it from the cache.
        /// </summary>
        public void MercenaryAssetClear()
        {
            List<string> templist = new List<string>();
            foreach (KeyValuePair<string, CharacterAsset> temp in this.MemCharacterAssetList)
            {
                // Keys containing "npc" are kept; this relies on NPC keys being built from names
                // such as "npc-cloe".
                if (temp.Key.Contains("npc"))
                {

                }
                else if (temp.Key.Contains("wa_charbase") || temp.Key.Contains("ma_charbase") || temp.Key.Contains("ar_charbase") || temp.Key.Contains("th_charbase"))
                {
                }
                else
                {
                    templist.Add(temp.Key);
                    temp.Value.Clear();
                }

            }
            // Removal happens after the enumeration ends, because changing a Dictionary while
            // iterating it throws InvalidOperationException.
            foreach(string temp in templist)
            {
                this.MemCharacterAssetList.Remove(temp);
            }
        }
        #region class
        /// <summary>
        /// Per-key bundle of loaded assets; every list starts empty and only Base may be null, for
        /// example when its bundle load failed.
        /// </summary>
        public class CharacterAsset
        {
            public GameObject Base;
            public List<GameObject> Weapon;
            public List<Material> Material;
            public List<Mesh> Mesh;
            public List<AnimationClip> Clip;

            public CharacterAsset()
            {
                Base = null;
                Weapon = new List<GameObject>();
                Material = new List<Material>();
                Mesh = new List<Mesh>();
                Clip = new List<AnimationClip>();
            }

            /// <summary>
            /// Passes each weapon, material, mesh and clip, then the base, to DestroyAsset and
            /// empties the lists; the object can be reused afterwards with Base still holding the
            /// destroyed reference.
            /// </summary>
            public void Clear()
            {
                foreach (GameObject tempg in this.Weapon)
                {
                    CLoadAssetBundle.GetInstance.DestroyAsset(tempg);
                }
                this.Weapon.Clear();

                foreach (Material tempg in this.Material)
                {
                    CLoadAssetBundle.GetInstance.DestroyAsset(tempg);
                }
                this.Material.Clear();

                foreach (Mesh tempg in this.Mesh)
                {
                    CLoadAssetBundle.GetInstance.DestroyAsset(tempg);
                }
                this.Mesh.Clear();

                foreach (AnimationClip tempg in this.Clip)
                {
                    CLoadAssetBundle.GetInstance.DestroyAsset(tempg);
                }
                this.Clip.Clear();

                // Base is handed over last and is not set to null.
                CLoadAssetBundle.GetInstance.DestroyAsset(this.Base);
            }
        }
        /// <summary>
        /// Name list for one monster or mercenary request; SetInfo fills Names and issues the
        /// bundle loads, Clear empties the list after registration.
        /// </summary>
        private struct AnotherAssetName
        {
            public string[] Names;

            //몬스터
            public bool SetInfo(CMonsterData base_)
            {
                // Monsters always request four bundles: base, material, mesh and animations, in
                // this order, so the base is registered before the parts that depend on its key.
                this.Names = new string[4];
                Names[0] = base_.MemCreateName + "_charbase";
                // For create name "cre" and material 12345 the names are "cre_charbase",
                // "cre_12345_charmat", "cre_12341_mesh" and "cre_animations".
                Names[1] = base_.MemCreateName + "_" + base_.MemMaterial + "_charmat";
                string mesh = base_.MemMaterial.ToString().Substring(0, base_.MemMaterial.ToString().Length - 1) + "1";
                Names[2] = base_.MemCreateName + "_" + mesh + "_mesh";
                Names[3] = Names[0].Replace("_charbase", "_animations");
                bool LoadFlag = true;
                for (int i = 0; i < Names.Length; i++)
                {
                    if (null != Names[i])
                    {
                        // Success requires every bundle to report DOEND; any other result turns
                        // the whole request into a failure.
                        if (CLoadAssetBundle.GetInstance.Load(Names[i], "AnotherCharacter") != CLoadAssetBundle.LOAD_RETURN_TYPE.DOEND)
                        {
                            LoadFlag = false;
                        }
                    }
                }
                return LoadFlag;
            }

            //다른캐릭터
            public bool SetInfo(CMercenaryBase base_,eWorldType type_)
            {
                // Mercenaries request three bundles, growing to four only in DUNGEON, so town
                // builds never load their animations.
                this.Names = new string[3];
                Names[0] = base_.MemCreateName + "_charbase";
                Names[1] = base_.MemCreateName + "_" + base_.MemMaterial + "_charmat";
                string mesh = base_.MemMaterial.ToString().Substring(0, base_.MemMaterial.ToString().Length - 1) + "1";
                Names[2] = base_.MemCreateName + "_" + mesh + "_mesh";
                if(type_ == eWorldType.DUNGEON)
                {
                    // Array.Resize copies the three existing names into a new four-slot array
                    // before the animations entry is added.
                    System.Array.Resize(ref this.Names, 4);
                    Names[3] = Names[0].Replace("_charbase", "_animations");
                }
                bool LoadFlag = true;
                for (int i = 0; i < Names.Length; i++)
                {
                    if (null != Names[i])
                    {
                        CDebug.GetInstance.Sm("Names: " + Names[i]);
                        if (CLoadAssetBundle.GetInstance.Load(Names[i], "AnotherCharacter") != CLoadAssetBundle.LOAD_RETURN_TYPE.DOEND)
                        {
                            LoadFlag = false;
                        }
                    }
                }
                return LoadFlag;
            }

            /// <summary>
            /// Resizing to zero leaves an empty array, not null, so Names.Length stays readable
            /// after the request ends.
            /// </summary>
            public void Clear()
            {
                System.Array.Resize(ref this.Names, 0);
            }
        }
        /// <summary>
        /// Name list for a player-job request, built in a fixed order: base, armor material, armor
        /// mesh, optional weapons, then one animation entry per world type.
        /// </summary>
        private struct CharacterAssetName
        {
            public string[] Names;

            /// <summary>
            /// For jobcode 1, armor "wa1200", weapon "" and TOWN this yields "wa_charbase",
            /// "wa1200_charmat", "wa1200_charmesh", "it1200", "it1250" and "wa_Run02". Returns
            /// false if any request reports NODONE or ERROR.
            /// </summary>
            public bool SetInfo(int jobcode_, string armor_, string weapon_,eWorldType type_)
            {
                int ArraySize = 3;
                this.Names = new string[3];
                switch (jobcode_)
                {
                    case 1:
                        Names[0] = "wa_charbase";
                        break;
                    case 2:
                        Names[0] = "ma_charbase";
                        break;
                    case 3:
                        Names[0] = "ar_charbase";
                        break;
                    case 4:
                        Names[0] = "th_charbase";
                        break;
                }
                // The material bundle carries the full armor name, while the mesh bundle uses the
                // armor name with its last character forced to "0".
                Names[1] = armor_ + "_charmat";
                string meshname = armor_.Substring(2, 3);
                meshname = armor_.Substring(0, 2) + meshname + "0";
                Names[2] = meshname + "_charmesh";
                if (weapon_ != "make")
                {
                    ArraySize++;
                    System.Array.Resize(ref this.Names, ArraySize);
                    // The weapon always lands in slot 3, because the array has exactly four slots
                    // at this point.
                    Names[ArraySize - 1] = this.SetWeaponName(jobcode_, weapon_);
                    if (Names[0].Contains("wa"))
                    {
                        ArraySize++;
                        System.Array.Resize(ref this.Names, ArraySize);
                        // The "wa" base also requests the +50 object, derived from slot 3 the same
                        // way GetUserCharacter derives weaname.
                        int inttemp = int.Parse(Names[3].Substring(2, 4));
                        inttemp += 50;
                        Names[ArraySize - 1] = Names[3].Substring(0, 2) + inttemp.ToString();

                    }
                }
                // TOWN adds the single run clip and DUNGEON the full animations bundle; LIST adds
                // no animation entry.
                switch (type_)
                {
                    case eWorldType.TOWN:
                        {
                            ArraySize++;
                            System.Array.Resize(ref this.Names, ArraySize);
                            string animname = Names[0].Replace("_charbase", string.Empty);
                            Names[ArraySize - 1] = animname + "_Run02";
                        }
                        break;
                    case eWorldType.DUNGEON:
                        {
                            ArraySize++;
                            System.Array.Resize(ref this.Names, ArraySize);
                            string animname = Names[0].Replace("_charbase", "_animations");
                            Names[ArraySize - 1] = animname;
                        }
                        break;
                }
                bool LoadFlag = true;
                for (int i = 0; i < Names.Length; i++)
                {
                    if (null != Names[i])
                    {
                        // Names starting with "it" are requested from the "Weapon" category and
                        // all others from "Character".
                        if (Names[i].Substring(0, 2) == "it")
                        {
                            CLoadAssetBundle.LOAD_RETURN_TYPE temp = CLoadAssetBundle.GetInstance.Load(Names[i], "Weapon");
                            // Only NODONE and ERROR count as failure here; every other load result
                            // is accepted, unlike the other name sets, which require DOEND.
                            if (temp == CLoadAssetBundle.LOAD_RETURN_TYPE.NODONE || temp == CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR)
                            {
                                LoadFlag = false;
                            }
                        }
                        else
                        {
                            CLoadAssetBundle.LOAD_RETURN_TYPE temp = CLoadAssetBundle.GetInstance.Load(Names[i], "Character");
                            if (temp == CLoadAssetBundle.LOAD_RETURN_TYPE.NODONE || temp == CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR)
                            {
                                LoadFlag = false;
                            }
                        }
                    }
                }
                return LoadFlag;
            }

            /// <summary>
            /// Same defaulting as the outer SetWeaponName: an empty name becomes "itN200" for job
            /// codes 1 to 4 and stays empty for any other code.
            /// </summary>
            private string SetWeaponName(int jobcode_, string str_)
            {
                string weaponname = string.Empty;
                if (str_ == string.Empty)
                {
                    switch (jobcode_)
                    {
                        case 1:
                            weaponname = "it1200";
                            break;
                        case 2:
                            weaponname = "it2200";
                            break;
                        case 3:
                            weaponname = "it3200";
                            break;
                        case 4:
                            weaponname = "it4200";
                            break;
                    }
                }
                else
                {
                    weaponname = str_;
                }
                return weaponname;
            }

            /// <summary>
            /// Empties the list so the load loop's index-below-length test fails once the assets
            /// have been registered.
            /// </summary>
            public void Clear()
            {
                System.Array.Resize(ref this.Names, 0);
            }
        }
        /// <summary>
        /// Name list for one NPC request, taken from the fixed table in TempNpcAssetName.
        /// </summary>
        public struct NpcAssetName
        {
            public string[] Names;

            static Dictionary<string, int> aam;

            /// <summary>
            /// Requests each of the three bundles from the "Npc" category and reports success only
            /// if every request returned DOEND; null slots for unknown names are skipped.
            /// </summary>
            public bool SetInfo(string npcname_)
            {
                this.Names = this.TempNpcAssetName(npcname_);
                bool LoadFlag = true;
                for (int i = 0; i < Names.Length; i++)
                {
                    if (null != Names[i])
                    {
                        if (CLoadAssetBundle.GetInstance.Load(Names[i], "Npc") != CLoadAssetBundle.LOAD_RETURN_TYPE.DOEND)
                        {
                            LoadFlag = false;
                        }
                    }
                }
                return LoadFlag;
            }

            public void Clear()
            {
                System.Array.Resize(ref this.Names, 0);
            }

            /// <summary>
            /// Returns a new three-slot array of base, material and mesh bundle names for the
            /// listed NPCs; for any other name all three slots stay null.
            /// </summary>
            public string[] TempNpcAssetName(string npcname_)
            {
                string[] tempNames = new string[3];
                switch (npcname_)
                {
                    case "npc-cloe":
                        tempNames[0] = "npc-cloe_charbase";
                        tempNames[1] = "npc-cloe_5002101_charmat";
                        tempNames[2] = "npc-cloe_5002101_mesh";

                        break;
                    case "npc-elian":
                        tempNames[0] = "npc-elian_charbase";
                        tempNames[1] = "npc-elian_5003101_charmat";
                        tempNames[2] = "npc-elian_5003101_mesh";
                        break;
                    case "npc-grian":
                        tempNames[0] = "npc-grian_charbase";
                        tempNames[1] = "npc-grian_5004101_charmat";
                        tempNames[2] = "npc-grian_5004101_mesh";
                        break;
                    case "npc-jack":
                        tempNames[0] = "npc-jack_charbase";
                        tempNames[1] = "npc-jack_5001101_charmat";
                        tempNames[2] = "npc-jack_5001101_mesh";
                        break;
                    case "npc-john":
                        tempNames[0] = "npc-john_charbase";
                        tempNames[1] = "npc-john_5005101_charmat";
                        tempNames[2] = "npc-john_5005101_mesh";
                        break;
                    case "npc-tony":
                        tempNames[0] = "npc-tony_charbase";
                        tempNames[1] = "npc-tony_5006101_charmat";
                        tempNames[2] = "npc-tony_5006101_mesh";
                        break;

                }
                return tempNames;
            }

        }

        #region [ 에셋 타입 ]
        /// <summary>
        /// Kind of asset a bundle name refers to, chosen by the substring tests in the Set*Asset
        /// methods; NONE means the name is ignored.
        /// </summary>
        public enum ObjType
        {
            NONE,
            GAMEOBJECT,
            MATERIAL,
            MESH,
            ANIMATION,
            ANIMATIONS,
            WEAPON
        }
        #endregion


        #region [ 로드 에셋 종류 ]
        /// <summary>
        /// Which registration routine and which name list AddAssetList uses.
        /// </summary>
        public enum eAssetType
        {
            ANOTHERCHARACTER,
            CHARACTER,
            NPC
        }
        #endregion


        /// <summary>
        /// One skinning record as read by SettingByte, keyed by mesh name. The quality byte is cast
        /// directly to SkinQuality, and bones lists bone names in the order they are bound to the
        /// mesh.
        /// </summary>
        public struct SkinInfo
        {
            public string name;
            public byte qulity;
            public float boundscenterx;
            public float boundscentery;
            public float boundscenterz;
            public float boundsextendsx;
            public float boundsextendsy;
            public float boundsextendsz;
            public string rootbonename;
            public List<string> bones;
        }
        #endregion
    }

}
