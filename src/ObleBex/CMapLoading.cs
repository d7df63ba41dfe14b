/*
 * Drives zone loading step by step through the CLoadAssetBundle singleton: the zone prefab, skybox
 * material, lightmaps, navigation scene and map scene. Each Load method is meant to be polled
 * until it finishes. It calls Load to start or check its bundle and returns -1 when Load reports
 * ERR. Otherwise it returns a progress ratio, which is 0 for any return type other than
 * NEW_LOADING or OTHER_LOADING. Once the bundle's progress reaches exactly 1.0, the method pulls
 * out the asset and hands it to the map managers, RenderSettings or LightmapSettings, or loads a
 * scene. MemReLoadName links LoadMapScene and ReStartLoad across a failed download.
 */
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// 맵로딩 관련 자원 처리 , 정보 , 스카이박스 , 라이트맵 , 네비메쉬
	/// </summary>
	public class CMapLoading
	{
		/// <summary>
		/// Name of a map bundle whose progress came back negative. While it is non-null, a retry
		/// popup is already open, so repeated LoadMapScene polls do not open more. ReStartLoad
		/// clears it.
		/// </summary>
		private string MemReLoadName ;

		public CMapLoading ()
		{
		}
		
		/// <summary>
		/// The bundle download counts for 60% and asset extraction for 40%. For example, a finished
		/// download (1.0) with extraction at 0.5 gives 0.6 + 0.2 = 0.8.
		/// </summary>
		public float LoadZone(string ZoneName_)
		{
			CLoadAssetBundle.LOAD_RETURN_TYPE Ret_ = CLoadAssetBundle.GetInstance.Load(ZoneName_ , "Zone" ) ;

			if( Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.ERR )
			{
				return -1.0f ;
			}

			float Ratio = 0.0f ;

			if( Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.NEW_LOADING
			||	Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.OTHER_LOADING	)
			{
				float InRatio = CLoadAssetBundle.GetInstance.Progress( ZoneName_ ) ;

				Ratio = InRatio * 0.6f ;

				// This is an exact float comparison, so extraction starts only once Progress
				// returns exactly 1.0.
				if( InRatio == 1.0f )
				{
					Object LoadObject = null ;

					float InRatio2 = CLoadAssetBundle.GetInstance.LoadAsset( ZoneName_ , ZoneName_ , typeof(GameObject) , out LoadObject ) ;

					Ratio += InRatio2 * 0.4f ;

					if( InRatio2 == 1.0f && null != LoadObject )
					{
						CMapLoadManager.GetInstance.MemMapData = LoadObject ;

						// Floors are queued only after the zone prefab has been stored, in the
						// same poll.
						CLoadMapScene.GetInstance.WaitFloors.Set( CDataMap.GetInstance.GetMemBuildingTable() ) ;
					}
				}
			}

			return Ratio ;
		}

		/// <summary>
		/// 스카이박스 로딩
		/// </summary>
		/// <param name="ZoneName_">Zone name.</param>
		public float LoadSkyBox(string ZoneName_)
		{
			// Uses the same bundle name and "Zone" category as LoadZone but extracts a Material.
			// It uses the same 60/40 progress weighting.
			CLoadAssetBundle.LOAD_RETURN_TYPE Ret_ = CLoadAssetBundle.GetInstance.Load(ZoneName_ , "Zone" ) ;
			
			if( Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.ERR )
			{
				return -1.0f ;
			}
			
			float Ratio = 0.0f ;
			
			if( Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.NEW_LOADING
			   ||	Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.OTHER_LOADING	)
			{
				float InRatio = CLoadAssetBundle.GetInstance.Progress( ZoneName_ ) ;
				
				Ratio = InRatio * 0.6f ;
				
				if( InRatio == 1.0f )
				{
					Object LoadObject = null ;
					
					float InRatio2 = CLoadAssetBundle.GetInstance.LoadAsset( ZoneName_ , ZoneName_ , typeof(Material) , out LoadObject ) ;
					
					Ratio += InRatio2 * 0.4f ;
					
					if( InRatio2 == 1.0f && null != LoadObject )
					{
						CMapDataManager.GetInstance.MemZone.SkyBox = LoadObject as Material ;
						// Stores the material in MemZone and also applies it to the scene at once.
						RenderSettings.skybox = CMapDataManager.GetInstance.MemZone.SkyBox ;
					}
				}
			}
			
			return Ratio ;
		}

		/// <summary>
		/// Load the light map.
		/// </summary>
		/// <returns>The light map.</returns>
		/// <param name="ZoneName_">Zone Name</param>
		public float LoadLightMap(string ZoneName_)
		{
			// The ratio returned here is the raw download progress, with no extraction share.
			CLoadAssetBundle.LOAD_RETURN_TYPE Ret_ = CLoadAssetBundle.GetInstance.Load( ZoneName_ + "_lightmap" , "Zone" ) ;
			
			float Ratio = 0.0f ;

			if( Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.ERR )
			{
				return -1.0f ;
			}
			
			if( Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.NEW_LOADING
			    ||	Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.OTHER_LOADING	)
			{
				Ratio = CLoadAssetBundle.GetInstance.Progress( ZoneName_ + "_lightmap" ) ;
				
				if( Ratio == 1.0f )
				{
					Object[] LightMaps = CLoadAssetBundle.GetInstance.LoadAssetALL( ZoneName_ + "_lightmap" ) ;

					if( LightMaps != null && 0 < LightMaps.Length )
					{
						CMapDataManager.GetInstance.MemZone.Lightmap = new Texture2D[LightMaps.Length] ;
						LightmapData[] lightmaps = LightmapSettings.lightmaps ;
						
						//이걸 해주지 않으면 유니티 이전에 걸었던 Lighting 설정이 적용되서 라이트 맵이 제대로 적용되어있지 않는 문제가 발생한다.
						LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional ;
						
						// A fresh array sized by the number of loaded objects replaces the current
						// settings. Each slot's index comes from the texture's name.
						lightmaps = new LightmapData[LightMaps.Length];
						
						foreach( Object LightMap in LightMaps )
						{
							if( LightMap is Texture2D )
							{
								// The name must contain '-' with an integer after it. For example,
								// "Zone-2" goes to slot 2. A missing part, a non-numeric part or
								// an index at or beyond the count throws. Objects that are not
								// Texture2D leave their slots empty.
								string[] Strs = LightMap.name.Split('-') ;

								int Index = int.Parse( Strs[1] ) ;

								LightmapData InLightmap = new LightmapData();
			
								InLightmap.lightmapFar = LightMap as Texture2D ;

								lightmaps[Index] = InLightmap ;
							}
						}
						
						// Unity uses the new lightmaps only once the whole array is assigned back.
						LightmapSettings.lightmaps = lightmaps;
					}
				}
			}
			
			return Ratio ;
		}

		/// <summary>
		/// Loads the nav mesh.
		/// </summary>
		/// <returns>The nav mesh.</returns>
		/// <param name="ZoneName_">Zone name.</param>
		public float LoadNavMesh(string ZoneName_)
		{
			// Once the "Nav_" bundle is fully downloaded and its assetBundle is present, the scene
			// with the same name is loaded with Application.LoadLevel.
			CLoadAssetBundle.LOAD_RETURN_TYPE Ret_ = CLoadAssetBundle.GetInstance.Load( "Nav_" + ZoneName_, "Nav" ) ;
			
			float Ratio = 0.0f ;
			
			if( Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.ERR )
			{
				return -1.0f ;
			}
			
			if( Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.NEW_LOADING
			    ||	Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.OTHER_LOADING	)
			{
				Ratio = CLoadAssetBundle.GetInstance.Progress( "Nav_" + ZoneName_ ) ;
				
				if( Ratio == 1.0f )
				{
					AssetBundle assetbundle = CLoadAssetBundle.GetInstance.MemDB["Nav_" + ZoneName_].www.assetBundle;
					
					if( null != assetbundle )
					{
						Application.LoadLevel("Nav_" + ZoneName_);
					}
				}
			}
			
			return Ratio ;
		}

		/// <summary>
		/// Load the map scene.
		/// </summary>
		/// <returns>The map scene.</returns>
		/// <param name="ZoneName_">Zone name.</param>
		public float LoadMapScene( string ZoneName_ )
		{
			// Chooses the bundle path from the zone name. If the first '_' segment is "Town", for
			// example "Town_01", the path is "Map/Town". Otherwise the text before the first '0'
			// names the dungeon folder, so "Cave01" gives "Map/Dungeon/Cave".
			string[] Strs = ZoneName_.Split('_') ;
			string MapPath_ = string.Empty ;

			if( Strs[0] == "Town" )
			{
				MapPath_ = "Map/Town" ;
			}
			else
			{
				string[] DungeonMap = ZoneName_.Split ('0');

				MapPath_ = "Map/Dungeon/" + DungeonMap[0];
			}

			CLoadAssetBundle.LOAD_RETURN_TYPE Ret_ = CLoadAssetBundle.GetInstance.Load( ZoneName_ , MapPath_ ) ;

			float Ratio = 0.0f ;
			
			if( Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.ERR )
			{
				return -1.0f ;
			}

			if( Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.NEW_LOADING
			||	Ret_ == CLoadAssetBundle.LOAD_RETURN_TYPE.OTHER_LOADING	)
			{
				Ratio = CLoadAssetBundle.GetInstance.Progress( ZoneName_ ) ;
				
				if( Ratio == 1.0f )
				{
					AssetBundle assetbundle = CLoadAssetBundle.GetInstance.MemDB[ ZoneName_ ].www.assetBundle ;
					
					if( null != assetbundle )
					{
						Application.LoadLevel( ZoneName_ ) ;
					}
				}
				else if( Ratio < 0.0f && null == MemReLoadName )
				{
					// Negative progress is treated as a failed download. The name is remembered
					// and a single OK popup is opened with ReStartLoad as its callback. The
					// negative ratio is still returned to the caller.
					MemReLoadName = ZoneName_ ;

					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK , COtherGameTextXml.GetInstance.GetGameTextData( 1583 ) , COtherGameTextXml.GetInstance.GetGameTextData(709) , COtherGameTextXml.GetInstance.GetGameTextData( 1651 ) ,
					                                    string.Empty , ePopUpWhere.NONE , null , new UIEventListener.VoidDelegate( ReStartLoad ) , null );
				}
			}
			
			return Ratio ;
		}

		/// <summary>
		/// Closes the popup, resets the remembered bundle's download so the next LoadMapScene poll
		/// can start it again, and clears the name so a later failure can open a new popup.
		/// </summary>
		private	void ReStartLoad( GameObject obj , object data_ )
		{
			CPopupManager.GetInstance.PopupClose() ;

			CLoadAssetBundle.GetInstance.ResetWWW( MemReLoadName ) ;

			MemReLoadName = null ;
		}

		public void SetGameObject( string name_ , GameObject obj_ )
		{
			CLoadAssetBundle.GetInstance.SetGameObject( name_ , obj_ ) ;
		}
		
		public void Unload( string name_ )
		{
			CLoadAssetBundle.GetInstance.UnLoadAll( name_ ) ;
		}

		/// <summary>
		/// Passes true to Clean and returns its result unchanged.
		/// </summary>
		public bool AssetClean()
		{
			return CLoadAssetBundle.GetInstance.Clean( true ) ;
		}
	}
}
