/*
 * Loads the Name_ plus "_Data" bundle, then saves its Name_ text asset as .bytes and its
 * Name_+"_W" asset as .way under SavePath_. Load returns weighted progress (0.4 download, 0.3 for
 * each asset) or -1 on error, and DestroyAsset frees that same bundle.
 */
using UnityEngine;
using System.IO;

public class CLoadAssetbundleBYTE
{

	public CLoadAssetbundleBYTE()
	{

	}

	public float Load(string Name_ , string path_ , string SavePath_)
	{
		CLoadAssetBundle.LOAD_RETURN_TYPE trm = CLoadAssetBundle.GetInstance.Load(Name_ + "_Data" , path_ );
		if(trm == CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR )
		{
			return -1.0f;
		}

		// Results other than Success and ERROR leave this at 0.
		float fValue = 0.0f;
		if( trm == CLoadAssetBundle.LOAD_RETURN_TYPE.Success )
		{
			var loadvalue = CLoadAssetBundle.GetInstance.Progress( Name_ + "_Data" );
			fValue = loadvalue*0.4f;
			if( loadvalue == 1 )
			{
				if(!Directory.Exists(SavePath_))
				{
					Directory.CreateDirectory(SavePath_);
				}
				Object TextFile = null;
				float bValue = CLoadAssetBundle.GetInstance.LoadAsset(Name_ + "_Data" , Name_ , typeof(TextAsset) , out TextFile );

				fValue+=bValue*0.3f;
				if(bValue == 1 )
				{
					if( null != TextFile )
					{
						// The path is plain concatenation, so SavePath_ must end with a separator.
						File.WriteAllBytes(SavePath_+Name_+".bytes" , ((TextAsset)TextFile).bytes );
					}

					Object WayFile = null;
					float cValue = CLoadAssetBundle.GetInstance.LoadAsset(Name_ + "_Data" , Name_+"_W" , typeof(TextAsset) , out WayFile );
					// A -1 here is counted as done, so bundle 1, text 1 and way -1 still total
					// 0.4+0.3+0.3 = 1.0.
					if( cValue == -1 )
						cValue =1;

					fValue+=cValue*0.3f;
					if(cValue == 1 )
					{
						if( null != WayFile )
						{
							File.WriteAllBytes(SavePath_+Name_+".way" , ((TextAsset)WayFile).bytes );
						}
					}
				}
			}
		}
		return fValue;
	}

	public void DestroyAsset(string Name_)
	{
		CLoadAssetBundle.GetInstance.DestroyAsset(Name_+"_Data");
	}
}
