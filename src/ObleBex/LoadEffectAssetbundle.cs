/*
 * Loads effect assets through CLoadAssetBundle and caches each finished asset in MemAssetDB by
 * name. LoadAssetBundle is polled with a list of names: it skips names already cached, calls
 * NewLoad on the rest in order, stops at the first unfinished one, and returns the average
 * progress. When a bundle's progress is negative, NewLoad opens a popup whose callback resets that
 * download. AssetClean destroys every cached asset and cleans the bundle loader.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// Pairs a 64-bit game object ID with an int management ID. Both start at zero.
    /// </summary>
    public class CEffectKeyData
    {
        public UInt64 MemGameObjectID;
        public int    MemManagementID;

        public CEffectKeyData()
        {
            MemGameObjectID = 0;
            MemManagementID = 0;
        }

    };

    public class CLoadEffectAssetbundle
    {
        public string LoadType = string.Empty;

        public Dictionary<string, List<AssetFileVerInfo>> MemAssetList = new Dictionary<string, List<AssetFileVerInfo>>();
        public Dictionary<string, UnityEngine.Object> MemAssetDB = new Dictionary<string, UnityEngine.Object>();
        
        /// <summary>
        /// Name of the bundle waiting for a retry. While it is set, no further failure popup opens.
        /// </summary>
        private string MemReLoadName = null;

        /// <summary>게임에서 사용할 이펙트 번들을 로드합니다.</summary>
        public float LoadAssetBundle(string name_, List<string> AssetLoadList_)
        {
            float AllSize = 0.0f;

            foreach (string Checkname in AssetLoadList_)
            {                
                // Names already in MemAssetDB count as fully loaded, adding 1 without a call to
                // NewLoad.
                if (MemAssetDB.ContainsKey(Checkname) == false)
                {          
                    // 하나라도 끝이 안났으면 나간다.
                    float fSize = NewLoad(Checkname, name_, 5, true );

                    AllSize += fSize;

                    // Returning at the first unfinished name keeps the loads sequential. For
                    // example, with 4 names where the first is cached and the second is at 0.5,
                    // the result is (1 + 0.5) / 4 = 0.375. A -1 error also returns here and lowers
                    // the total.
                    if (1.0f > fSize)
                    {
                        return AllSize / AssetLoadList_.Count;
                    }
                }
                else
                {
                    AllSize += 1;
                }
            }

            // An empty list gives 0 / 0, which is NaN for float division.
            return AllSize / AssetLoadList_.Count;
        }

        public float NewLoad(string name_, string path_, int tyep_ , bool deletetype)
        {
            // 이미 있다면.
            CLoadAssetBundle.LOAD_RETURN_TYPE Return = CLoadAssetBundle.GetInstance.Load(name_, path_, deletetype, false );
            if (CLoadAssetBundle.LOAD_RETURN_TYPE.LOAD_ERROR == Return)
            {
                return -1.0f;
            }

            // LOAD_INGROUP is treated as already loaded: the asset is fetched and cached at once,
            // and full progress is reported.
            if (CLoadAssetBundle.LOAD_RETURN_TYPE.LOAD_INGROUP == Return)
            {
                UnityEngine.Object o = CLoadAssetBundle.GetInstance.GetAsset(name_, name_);
                MemAssetDB[name_] = o;

                return 1.0f;
            }

            float Size = 0.0f;

            if (CLoadAssetBundle.LOAD_RETURN_TYPE.LOAD_START == Return)
            {
                float fAsset = CLoadAssetBundle.GetInstance.Progress(name_);

                // Bundle progress weighs 80% and asset extraction 20%. For example, a finished
                // bundle with asset progress 0.5 gives 0.8 + 0.1 = 0.9.
                Size = (fAsset * 0.8f);

                if (fAsset == 1.0f)
                {
                    UnityEngine.Object o = null;
                    Type type = typeof(UnityEngine.GameObject);

                    // Values 0 to 3 select animation clip, material, text asset or mesh. Any other
                    // value, such as the 5 passed by LoadAssetBundle, keeps GameObject.
                    switch (tyep_)
                    {
                        case 0: type = typeof(UnityEngine.AnimationClip); break;
                        case 1: type = typeof(UnityEngine.Material); break;
                        case 2: type = typeof(UnityEngine.TextAsset); break;
                        case 3: type = typeof(UnityEngine.Mesh); break;
                    }
                                       
                    float fObject = 0.0f;

                    fObject = CLoadAssetBundle.GetInstance.LoadAsset(name_, name_, type, out o);

                    Size += (fObject * 0.2f);

                    // The asset is cached whenever it is non-null, whatever fObject reports.
                    if ( null != o )
                    {
                        MemAssetDB[name_] = o;
                    }
                }
                else if (fAsset < 0.0f && null == MemReLoadName )
                {
                    // A negative progress is handled as a failed download, and the name is kept
                    // for ReStartLoad.
                    MemReLoadName = name_;

                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583)
                                                        , COtherGameTextXml.GetInstance.GetGameTextData(709)
                                                        , COtherGameTextXml.GetInstance.GetGameTextData(1651)
                                                        , ""
                                                        , ePopUpWhere.NONE
                                                        , null
                                                        , this.ReStartLoad
                                                        , null);
                }
            }

            return Size;
        }

        /// <summary>
        /// Popup callback: closes the popup, resets the failed download so later polls retry it,
        /// and clears MemReLoadName so a new failure can prompt again.
        /// </summary>
        void ReStartLoad(GameObject obj, object data_)
        {
            CPopupManager.GetInstance.PopupClose();

            CLoadAssetBundle.GetInstance.ResetWWW(MemReLoadName);

            MemReLoadName = null;
        }

        /// <summary>로드된 번들에서 필요한 에셋을 찾습니다.</summary>
        public static string SearchFileDirectory(string[] Files_, string SearchFile_)
        {
            // Returns the first path that contains SearchFile_ followed by ".assetbundle". This is
            // a substring test, so "a" also matches "ba.assetbundle".
            if ( Files_.Length == 0  )
            {
                return string.Empty;
            }

            foreach (string File in Files_)
            {
                string FilePath = File.ToString();
               
                string Ext = ".assetbundle";
                if ( FilePath.Contains(SearchFile_ + Ext) )
                {
                    return FilePath;
                }
            }

            return string.Empty;
        }

        public void AssetClean() 
		{
			// Passing true to DestroyImmediate also destroys the asset objects themselves, so any
			// other references to them stop working.
			foreach(KeyValuePair<string, UnityEngine.Object> kvp in MemAssetDB) 
			{
				UnityEngine.Object.DestroyImmediate(kvp.Value, true);
			}
		
			MemAssetDB.Clear();
			
            CLoadAssetBundle.GetInstance.Clean(true);
		}
    };
}
