/*
 * Loads Texture2D assets from bundles under Texture by lowercased name, reporting combined
 * progress and caching finished textures in MemLoadList. It also forwards registration, cleaning
 * and release to CLoadAssetBundle under the same lowercased key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CTextureLoading
{
    static CTextureLoading Instance;
    public Dictionary<string,Texture2D> MemLoadList = new Dictionary<string, Texture2D>();

    public static CTextureLoading GetInstance
    {
        get
        {
            if( null == Instance )
            {
                Instance = new CTextureLoading();
            }
            return Instance;
        }
    }


    /// <summary>
    ///      스프라이트 읽기.
    /// </summary>
    public float Load( string Name_ )
    {
        // Names are lowercased here and in SetGameObject and DestroyAsset, so all three reach the
        // same MemDB key.
        string StringLoad        = Name_.ToLower();
        CLoadAssetBundle.LOAD_RETURN_TYPE retInfo  = CLoadAssetBundle.GetInstance.Load( StringLoad, "Texture", false, false );
        if( retInfo == CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR )
        {
            return -1.0f;
        }
        
        float LoadingPer = 0;
        if( retInfo == CLoadAssetBundle.LOAD_RETURN_TYPE.Success || retInfo == CLoadAssetBundle.LOAD_RETURN_TYPE.Exist_Data )
        {
            float result = CLoadAssetBundle.GetInstance.Progress( StringLoad );        
            // The download counts for 60% of the result. For example, Progress 0.5 gives 0.3 and a
            // download error gives -0.6; a not-ready version leaves 0.
            LoadingPer = result * 0.6f;

            if( result == 1.0f )
            {
                UnityEngine.Object Obj = null;
                float LoadResult = CLoadAssetBundle.GetInstance.LoadAsset( StringLoad, StringLoad, typeof( Texture2D ), out Obj );
                if( LoadResult < 0.0f )
                {
                    return -1.0f;
                }
                // Asset loading adds 40%: 0.6 + 0.4 = 1.0 on success; a LoadAsset failure
                // returns -1.
                LoadingPer += LoadResult * 0.4f;
                if( 1.0f == LoadResult && null != Obj )
                {
                    MemLoadList[StringLoad] = Obj as Texture2D;
                }
            }
        }

        return LoadingPer;
    }

    public void SetGameObject( string name_, GameObject obj_ )
    {
        string name = name_.ToLower();
        CLoadAssetBundle.GetInstance.SetGameObject( name, obj_ );
    }

    public void AssetClean()
    {
        // Releases auto-delete bundles with no live registered objects. Texture bundles are opened
        // with auto-delete off, so Clean skips them unless SetAutoDelete turns it on.
        CLoadAssetBundle.GetInstance.Clean( true );
    }

    public void DestroyAsset( string name_ )
    {
        string name = name_.ToLower();

        //옛날 데이터에 잡혀있는 텍스쳐를 해제.
        if( MemLoadList.ContainsKey( name ) )
        {
            // The texture is destroyed first, with true allowing an asset to be destroyed, and
            // then the whole bundle entry is released. A name not in MemLoadList is ignored even
            // if its bundle is open.
            UnityEngine.Object.DestroyImmediate( MemLoadList[ name ], true );
            //데이터는 해제
            CLoadAssetBundle.GetInstance.DestroyAsset( name );

            MemLoadList[ name ] = null;
            MemLoadList.Remove( name );
            Resources.UnloadUnusedAssets();
        }
    }
}
