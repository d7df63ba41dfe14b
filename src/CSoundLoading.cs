/*
 * Supplies AudioClips from bundles under GameSound, caching each clip by name after its first
 * successful load; callers poll Load until it returns a clip.
 */
using System;
using System.Collections.Generic;


using UnityEngine;


public class CSoundLoading
{
    static CSoundLoading Instance;
    public Dictionary<string,AudioClip> MemLoadList = new Dictionary<string, AudioClip>();

    public static CSoundLoading GetInstance
    {
        get
        {
            if( null == Instance )
            {
                Instance = new CSoundLoading();
            }
            return Instance;
        }
    }


    /// <summary>
    ///      사운드를 요청
    /// </summary>
    public AudioClip Load( string name_ )
    {
        if( MemLoadList.ContainsKey( name_ ) )
        {
            return MemLoadList[name_];
        }
        // Auto-delete is off, so Clean leaves sound bundles alone. Null comes back while the
        // version or download is not ready, on error, or when the bundle holds no clip named like
        // itself.
        CLoadAssetBundle.LOAD_RETURN_TYPE retInfo = CLoadAssetBundle.GetInstance.Load( name_, "GameSound", false, false );
        if( retInfo == CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR )
        {
            return   null;
        }

        if( retInfo == CLoadAssetBundle.LOAD_RETURN_TYPE.Success || retInfo == CLoadAssetBundle.LOAD_RETURN_TYPE.Exist_Data )
        {
            //로딩된 파일의 %를 가져옴
            float result = CLoadAssetBundle.GetInstance.Progress( name_ );
            if( result == 1.0f )
            {
                //로딩된 파일의 asset를 가져옴.  
                UnityEngine.Object Obj = null;
                // The clip is looked up with the bundle name as its asset ID.
                CLoadAssetBundle.GetInstance.LoadAsset( name_, name_, typeof( AudioClip ), out Obj );
                if( null != Obj )
                {
                    MemLoadList[name_] = Obj as AudioClip;
                    return MemLoadList[name_];
                }
            }
        }
        return null;
    }
        
    public void Release()
    {
    }
}
