/*
 * Loads the bundle Name_ from folder_ and saves its TextAsset of the same name as Name_.bytes
 * under SavePath_. Load returns progress weighted half download and half asset, and DestroyAsset
 * frees the bundle.
 */
using UnityEngine;
using System.IO;

public class CLoadAssetbundleUIData
{
	public CLoadAssetbundleUIData()
	{
		
	}
	

	public float Load(string Name_ , string SavePath_ , string folder_ )
	{
		CLoadAssetBundle.LOAD_RETURN_TYPE trm = CLoadAssetBundle.GetInstance.Load(Name_ , folder_ );
		if(trm == CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR )
		{
			return -1.0f;
		}else if( trm == CLoadAssetBundle.LOAD_RETURN_TYPE.FAIL )
		{
			return 0.0f;
		}else if( trm == CLoadAssetBundle.LOAD_RETURN_TYPE.Exist_Data )
		{
			// Exist_Data returns 1 at once without writing any file.
			return 1.0f;
		}

		float fValue = 0.0f;
		if( trm == CLoadAssetBundle.LOAD_RETURN_TYPE.Success )
		{
			var loadvalue = CLoadAssetBundle.GetInstance.Progress( Name_ );
			// Download progress 0.6 reports 0.3; the asset half is added only once progress is
			// exactly 1.
			fValue = loadvalue*0.5f;
			if( loadvalue == 1 )
			{
				if(!Directory.Exists(SavePath_))
				{
					Directory.CreateDirectory(SavePath_);
				}
				Object TextFile = null;
				float bValue = CLoadAssetBundle.GetInstance.LoadAsset(Name_ , Name_ , typeof(TextAsset) , out TextFile );
				
				fValue+=bValue*0.5f;
				if(bValue == 1 )
				{
					if( null != TextFile )
					{
						File.WriteAllBytes(SavePath_+Name_+".bytes" , ((TextAsset)TextFile).bytes );
					}
				}
			}
		}
		return fValue;
	}

	public void DestroyAsset(string Name_)
	{
		CLoadAssetBundle.GetInstance.DestroyAsset(Name_);
	}
}
