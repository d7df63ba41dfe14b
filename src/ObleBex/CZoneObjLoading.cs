/*
 * Drives the loading of one zone object from an asset bundle and returns combined progress on each
 * call, so callers poll it. The finished object is stored in CMapLoadManager's MemObjData under
 * its name.
 */
using System;

using UnityEngine;

namespace ObleBex
{
    public class CZoneObjLoading
    {
        public CZoneObjLoading()
        {

        }

        public float LoadObject(string name_, string path_, Type type_)
        {
            // 번들 로드
            CLoadAssetBundle.LOAD_RETURN_TYPE Return = CLoadAssetBundle.GetInstance.Load(name_, path_);

            if (Return == CLoadAssetBundle.LOAD_RETURN_TYPE.LOAD_ERROR)
            {
                // -1 signals a load error and is distinct from any progress value in the 0 to 1
                // range.
                return -1.0f;
            }

            float Size = 0.0f;

            if (CLoadAssetBundle.LOAD_RETURN_TYPE.LOAD_START == Return || CLoadAssetBundle.LOAD_RETURN_TYPE.LOAD_INGROUP == Return)
            {
                float fAsset = CLoadAssetBundle.GetInstance.Progress(name_);

                // The bundle download counts for 60% and asset extraction for 40%. For example, a
                // bundle at 0.5 gives 0.3, and a finished bundle plus a finished asset gives 0.6 +
                // 0.4 = 1.
                Size = (fAsset * 0.6f) ;
               
                if (fAsset == 1.0f)
                {
                    UnityEngine.Object o = null;
                    float fObject = CLoadAssetBundle.GetInstance.LoadAsset(name_, name_, type_, out o);

                    Size += (fObject * 0.4f);

                    // The object is stored only once extraction reports 1 and returns a non-null
                    // object.
                    if (fObject == 1.0f && null != o)
                    {
                        CMapLoadManager.GetInstance.MemObjData[name_] = o;
                    }
                }

            }

            return Size;
        }

        public void Unload(string name_)
        {
             CLoadAssetBundle.GetInstance.UnLoadAll(name_);
        }
        
    };
}
