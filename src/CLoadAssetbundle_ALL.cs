using System;

using UnityEngine;


/// <summary>
/// 에셋번들 다운로드 관련
/// </summary>
public class CLoadAssetbundle_ALL
{
    /// <summary>
    /// 초기화 함수.
    /// </summary>
    public CLoadAssetbundle_ALL() {}

    /// <summary>
    /// 다운로드 파일을 모두 가져옴.
    /// </summary>
    /// <param name="name_"></param>
    /// <returns></returns>
    public float Load( string name_, string path_ )
    {
        // modeALL_ true returns Success without creating an entry.
        CLoadAssetBundle.LOAD_RETURN_TYPE rt = CLoadAssetBundle.GetInstance.Load( name_, path_, true, true );
        if( rt == CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR )
        {
            return    -1.0f;
        }

		if( rt == CLoadAssetBundle.LOAD_RETURN_TYPE.Exist_Data )
		{
			return 1.0f;
		}

        float        LoadingPer  = 0;
        if( rt == CLoadAssetBundle.LOAD_RETURN_TYPE.Success )
        {
            if( CLoadAssetBundle.GetInstance.MemDB.ContainsKey( name_ ) == true )
            {
                LoadingPer         = CLoadAssetBundle.GetInstance.Progress( name_ );
            }
            else
            {
                // Success with no MemDB entry gives this distinct value instead of a progress.
                return -11111.0f;
            }
        }

        // Loading gives 0, so the caller keeps polling.
        return LoadingPer;
    }

    /// <summary>
    /// 특정 에셋번들 데이터를 지움.
    /// </summary>
    /// <param name="name_"></param>
    public void DestroyAsset( string name_ )
    {
        CLoadAssetBundle.GetInstance.DestroyAsset( name_ );
    }

}
