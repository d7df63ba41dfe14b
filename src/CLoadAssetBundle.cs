/*
 * Keeps one shared registry, MemDB, of asset bundles opened through WWW and keyed by bundle name.
 * Callers poll it in order: Load starts the request, or reports that the version is not ready or
 * that the bundle is already there. Progress is then polled until it returns 1.0. LoadAsset or
 * LoadAssetALL then pulls objects out of the finished bundle, and LoadAsset caches each one by ID
 * in that entry's ABReq. Objects created elsewhere can be tied to an entry with SetGameObject so
 * that Clean keeps the bundle while they live. DestroyAsset, WWWDispose, Clean, CleanALL and
 * CleanPath unload bundles, dispose their WWW and drop entries.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

/// <summary>
/// 에셋번들 다운로드 관련
/// </summary>
public class CLoadAssetBundle
{
    /// <summary>
    /// Created on the first read of GetInstance; every loader class reaches MemDB through this one
    /// object. An entry whose www is null, such as one left by UnLoadAll, fails the duplicate check
    /// in Load, so Load opens a new request for it.
    /// </summary>
    static CLoadAssetBundle  Instance;
    int memcount;

    public bool DungeonMoveFlag = false;
    /// <summary>
    /// 로드된 데이터 저장.
    /// </summary>
    public Dictionary<string, assetDB> MemDB = new Dictionary<string, assetDB>();


    /// <summary>
    /// 초기화 함수.
    /// </summary>
    public CLoadAssetBundle() {}
    public static CLoadAssetBundle GetInstance
    {
        get
        {
            if( Instance == null )
            {
                Instance  = new CLoadAssetBundle();
            }
            return  Instance;
        }
    }

    /// <summary>
    /// 다운로드 파일을 로드함.
    /// </summary>
    /// <param name="name_"></param>
    public LOAD_RETURN_TYPE Load( string name_, string path_ )
    {
        // Uses auto-delete on and modeALL_ false, so it never takes the early return that skips
        // opening the download.
        return Load( name_, path_, true, false );
    }

    /// <summary>
    /// 다운로드 파일을 로드함.
    /// </summary>
    public LOAD_RETURN_TYPE Load( string name_, string path_, bool autoDel_, bool modeALL_ = false )
    {
        // A version below 1.0 means the bundle is not ready to open, and the caller gets Loading
        // and must call again. For example, 0.5 returns Loading and adds nothing to MemDB.
        float Ver = CFileVerManager.GetInstance.LoadClientFileVer( path_, name_ );
        if( 1.0f > Ver )
        {
            return LOAD_RETURN_TYPE.Loading;
        }

        //중복 로드 방지 .
        if( MemDB.ContainsKey( name_ ) && null != MemDB[ name_ ].www )
        {
            // A live entry is never reopened. ABReq is keyed by asset ID, so Exist_Data comes back
            // only after an asset whose ID equals the bundle name has loaded, which is how
            // CSoundLoading and CTextureLoading request theirs. Any other live entry gives
            // Success, so the caller keeps polling Progress.
            if( MemDB[ name_ ].ABReq.ContainsKey( name_ ) == true )
            {
                if( MemDB[ name_ ].ABReq[ name_ ].Type == ABR_TYPE.Success )
                {
                    return LOAD_RETURN_TYPE.Exist_Data;
                }
            }
            return  LOAD_RETURN_TYPE.Success;
        }

        string      WWWString   = null;
        assetDB     LoadData    = new assetDB();
        // Windows player and editor read bundles from GetPath(); other platforms read from
        // GetSavePath(). For example, path_ "Texture" and name_ "hero" end in
        // "Texture/hero.assetbundle".
        if( Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor )
        {
            WWWString   = CAssetbundleUtil.GetPath() + path_ + "/" + name_ + ".assetbundle";
        }
        else
        {
            WWWString =  CAssetbundleUtil.GetSavePath() + path_ + "/" + name_ + ".assetbundle";
        }

        // DownPath is null here, so modeALL_ true returns Success at once without opening a WWW or
        // adding a MemDB entry.
        LoadData.DownPath   = null;
        if( modeALL_ == true && null == LoadData.DownPath )
        {
            return  LOAD_RETURN_TYPE.Success;
        }

        // The request runs in the background and its state is read through Progress. Storing the
        // entry makes the duplicate check above catch the next call for this name.
        LoadData.www = new WWW( WWWString );
        LoadData.www.threadPriority = ThreadPriority.High;
        LoadData.AutoDel  = autoDel_;
        MemDB[ name_ ] = LoadData;
        return LOAD_RETURN_TYPE.Success;
    }

    /// <summary>
    /// 테스트용  .
    /// </summary>
    public float testProgress( string name_ )
    {
        //없는건 실패다.
        if( !MemDB.ContainsKey( name_ ) )
        {
            return -1.0f;
        }

        if ( null == MemDB[ name_ ].www)
        {
            return -1.0f;
        }

        //완료되지 않았다면.
        if( false == MemDB[ name_ ].www.isDone )
        {
            // Progress is held at 0.9 until isDone, so only a finished request reports 1.0. For
            // example, 0.95 while running reports 0.9, and 0.4 reports 0.4.
            return 0.9f <= MemDB[ name_ ].www.progress ? 0.9f : MemDB[ name_ ].www.progress;
        }

        //에러가 있었다면
        if( false == string.IsNullOrEmpty( MemDB[ name_ ].www.error ) )
        {
            return -1.0f;
        }

        //번들이 없다면.
        if( null == MemDB[ name_ ].www.assetBundle )
        {
            return -1.0f;
        }
        
        // When DownPath is set, the downloaded bytes are written once to
        // GetSavePath()+DownPath/name.assetbundle, creating the folder first. The version is then
        // recorded through CFileVerManager, and DownPath is cleared so later polls skip the write.
        if( null != MemDB[ name_ ].DownPath )
        {
            if( false == Directory.Exists( CAssetbundleUtil.GetSavePath() + MemDB[ name_ ].DownPath ) )
            {
                Directory.CreateDirectory( CAssetbundleUtil.GetSavePath() + MemDB[ name_ ].DownPath );
            }
            File.WriteAllBytes( CAssetbundleUtil.GetSavePath() + MemDB[ name_ ].DownPath + "/" + name_ + ".assetbundle", MemDB[ name_ ].www.bytes );
        
            assetDB data = new assetDB();
            // assetDB is a class, so TryGetValue returns the stored object itself and the new
            // assetDB above is replaced. The write-back stores that same object.
            MemDB.TryGetValue( name_, out data );
            if( null != MemDB[ name_ ].DownPath && 0 < MemDB[ name_ ].DownPath.Length )
            {
                CFileVerManager.GetInstance.SaveVersion( MemDB[ name_ ].DownPath, name_ );
            }
            data.DownPath = null;
            MemDB[ name_ ] = data;
            return 1.0f;
        }
        return 1.0f;
    }
    
    /// <summary>
    /// 로딩 진행률을 가져온다.
    /// </summary>
    public float Progress( string name_ )
    {
        //없는건 실패다.
        if( !MemDB.ContainsKey( name_ ) )
        {
            // Gives the same results as testProgress: -1 for a missing entry, a null www (for
            // example after UnLoadAll), a download error or a missing bundle. It gives at most 0.9
            // while running and 1.0 when done.
            return -1.0f;
        }

        if ( null == MemDB[ name_ ].www)
        {
            return -1.0f;
        }

        //완료되지 않았다면.
        if( false == MemDB[ name_ ].www.isDone )
        {
            return 0.9f <= MemDB[ name_ ].www.progress ? 0.9f : MemDB[ name_ ].www.progress;
        }

        //에러가 있었다면
        if( false == string.IsNullOrEmpty( MemDB[ name_ ].www.error ) )
        {
            return -1.0f;
        }

        //번들이 없다면.
        if( null == MemDB[ name_ ].www.assetBundle )
        {
            return -1.0f;
        }

        if( null != MemDB[ name_ ].DownPath )
        {
            // The DownPath folder must already exist here, because this method does not create it
            // as testProgress does.
            File.WriteAllBytes( CAssetbundleUtil.GetSavePath() + MemDB[ name_ ].DownPath + "/" + name_ + ".assetbundle", MemDB[ name_ ].www.bytes );

            assetDB data = new assetDB();
            MemDB.TryGetValue( name_, out data );
            if( null != MemDB[ name_ ].DownPath && 0 < MemDB[ name_ ].DownPath.Length )
            {
                CFileVerManager.GetInstance.SaveVersion( MemDB[ name_ ].DownPath, name_ );
            }            
            data.DownPath = null;
            MemDB[ name_ ] = data;
            return 1.0f;
        }
        return 1.0f;
    }

    /// <summary>
    /// Only reads the cache that LoadAsset fills and never loads from the bundle. An ID not yet
    /// requested through LoadAsset gives null, and one marked ERROR gives its null object.
    /// </summary>
    public UnityEngine.Object GetAsset( string name_, string ID )
    {
        if( false == MemDB.ContainsKey( name_ ) )
        {
            return null;
        }

        if( false == MemDB[ name_ ].ABReq.ContainsKey( ID ) )
        {
            return null;
        }

        return MemDB[ name_ ].ABReq[ ID ].ABR;
    }

    /// <summary>
    /// 있는 파일을 가져온다. 
    /// </summary>
    public float LoadAsset( string name_, string ID, Type type, out UnityEngine.Object LoadObj_ )
    {
        LoadObj_ = null;
        //없으면 실패다.
        if( false == MemDB.ContainsKey( name_ ) )
        {
            return -1.0f;
        }

        if( MemDB[ name_ ].ABReq.ContainsKey( ID ) == true )
        {
            // Any state but LOADING returns straight from the cache, so an ID already marked ERROR
            // returns 1.0 with a null object.
            if( MemDB[ name_ ].ABReq[ ID ].Type != ABR_TYPE.LOADING )
            {
                LoadObj_ = MemDB[ name_ ].ABReq[ ID ].ABR;
                return  1.0f;
            }
        }

        if( MemDB[ name_ ].ABReq.ContainsKey( ID ) == false )
        {
            ABRequest request  = new ABRequest();
            // Loads synchronously by ID and type. LoadData marks the bundle as having handed out
            // assets, which UnLoadPath checks before unloading it.
            request.ABR        = MemDB[ name_ ].www.assetBundle.Load( ID, type );
            MemDB[ name_ ].LoadData = true;
            request.Type   = ABR_TYPE.LOADING;
            MemDB[ name_ ].ABReq[ ID ] = request;
        }

        if( null == MemDB[ name_ ].ABReq[ ID ].ABR )
        {
            // ABRequest is a struct, so the dictionary hands back a copy, and the changed state
            // only takes effect once written back through the indexer.
            ABRequest data;
            MemDB[ name_ ].ABReq.TryGetValue( ID, out data );
            data.Type = ABR_TYPE.ERROR;
            MemDB[ name_ ].ABReq[ ID ] = data;
            return  -1.0f;
        }
       
        // The call that creates the request moves it from LOADING to Success and fills the out
        // object.
        if( MemDB[ name_ ].ABReq[ ID ].Type == ABR_TYPE.LOADING )
        {
            ABRequest data;
            MemDB[ name_ ].ABReq.TryGetValue( ID, out data );
            data.Type = ABR_TYPE.Success;
            MemDB[ name_ ].ABReq[ ID ] = data;
            LoadObj_ = MemDB[ name_ ].ABReq[ ID ].ABR;
        }
        return 1.0f;
    }

    /// <summary>
    /// 해당 에셋번들 파일에 모든 파일을 가져온다.
    /// </summary>
    public UnityEngine.Object[] LoadAssetALL( string name_ )
    {
        //없으면 실패다.
        if( false == MemDB.ContainsKey( name_ ) )
        {
            return null;
        }
        MemDB[ name_ ].LoadData = true;
        return  MemDB[ name_ ].www.assetBundle.LoadAll();
    }


    /// <summary>
    /// 파일의 오토삭제를 설정함.
    /// </summary>
    public void SetAutoDelete( string name_, bool autoDel_ )
    {
        // AutoDel decides whether Clean may release the bundle; a name not in MemDB is ignored.
        if( true == MemDB.ContainsKey( name_ ) )
        {
            assetDB data;
            MemDB.TryGetValue( name_, out data );
            data.AutoDel = autoDel_;
            MemDB[ name_ ] = data;
        }
    }

    
    /// <summary>
    /// 외부에서 관리되는 배열등의 데이타를 등록하고, 언로드할때 이것들을 해제시키도록 한다.
    /// </summary>
    public bool SetGameObject( string name_, UnityEngine.Object obj_ )
    {
        //오브젝트가 없다면.
        if( null == obj_ )
        {
            return false;
        }

        // Registered objects keep the bundle alive in Clean until they are destroyed, and
        // DestroyAsset destroys the ones still alive. Adding the same object twice registers it
        // twice.
        if ( MemDB.ContainsKey( name_ ) )
        {
            assetDB data;
            MemDB.TryGetValue( name_, out data );
            data.Objs.Add( obj_ );
            MemDB[ name_ ] = data;
            return true;
        }
        return false;
    }


    /// <summary>
    /// 데이터 해제.
    /// </summary>
    public bool WWWDispose( string name_ )
    {
        // Unloads the bundle together with every object loaded from it, disposes the request and
        // drops the entry. Returns true even when the name is unknown, and expects a live www with
        // a bundle.
        if( MemDB.ContainsKey( name_ ) )
        {
            MemDB[ name_ ].www.assetBundle.Unload( true );
            MemDB[ name_ ].www.Dispose();
            MemDB[ name_ ].www = null ;
            MemDB.Remove( name_ );
        }
        return true;
    }

    /// <summary>
    /// 필요없는 데이터 해제.
    /// </summary>
    public bool Clean( bool allDataDelete )
    {
        // Keys are collected here and removed after the loop, because removing from a Dictionary
        // during a foreach over it throws InvalidOperationException.
        List<string> nameList = new List<string>();
        foreach( KeyValuePair<string, assetDB> data in MemDB )
        {
            //오토 지정되어있고.
            if( data.Value.AutoDel == true )
            {
                //다 로드된 상황에서.
                if( null != data.Value.www &&  data.Value.www.isDone == true && allDataDelete == true )
                {
                    // An entry is considered only when it has AutoDel set, a finished www with a
                    // bundle, and allDataDelete is true. With allDataDelete false nothing is
                    // released.
                    if( null != data.Value.www.assetBundle )
                    {
                        for( int i=0 ; i < data.Value.Objs.Count ; ++i )
                        {
                            // Destroyed Unity objects compare equal to null, so registrations
                            // whose objects are gone are dropped. The --i re-checks the index that
                            // the next item shifted into.
                            if( null == data.Value.Objs[i] )
                            {
                                data.Value.Objs.Remove( data.Value.Objs[i] );
                                --i;
                            }
                        }

                        //사용되는 데이터가 없다면.
                        if( 0 == data.Value.Objs.Count )
                        {
                            // Bundle names containing any of these substrings are kept even when
                            // no live objects are registered for them.
                            if( data.Key.Contains( "wa" ) == true || data.Key.Contains( "ma" ) == true || data.Key.Contains( "th" ) == true || data.Key.Contains( "ar" ) == true || data.Key.Contains( "it" ) == true )
                            {
                                continue;
                            }

                            //언로드 해주고.
                            UnLoad( data.Value );

                            //라이브러리 해제 하고.
                            Dispose( data.Value.www );
                            
                            //해제되는 데이터를 남긴다.
                            nameList.Add( data.Key );
                        }
                    }
                }
            }
        }

        //삭제해야 하는데이터를 순차적으로 처리.
        foreach( string name in nameList )
        {
            MemDB.Remove( name );
        }
        return true;
    }

    /// <summary>
    /// 모든 데이터 해제
    /// </summary>
    public void CleanALL()
    {
        // Releases and removes every entry. Each removal invalidates the enumerator, so a fresh
        // one is taken and MoveNext restarts from the first remaining entry. The first pass reads
        // Current before any MoveNext, so it holds no key and the null-key check skips it. For
        // example, with A and B: skip, remove A, restart, remove B, restart, then MoveNext is
        // false and the loop ends.
        if( null != MemDB && 0 < MemDB.Count )
        {
            Dictionary< string, assetDB >.Enumerator it = MemDB.GetEnumerator();
            do
            {
                KeyValuePair< string, assetDB > data = it.Current;

                //해당파일이 없다면 아래의 알수없는 오류가 발생함.
                if( data.Key != null && true == MemDB.ContainsKey( data.Key ) && data.Value != null )
                {
                    UnLoad( data.Value );
                    Dispose( data.Value.www );

                    //지워준다.
                    if( true == MemDB.ContainsKey( data.Key ) )
                    {
                        MemDB.Remove( data.Key );
                        it = MemDB.GetEnumerator();
                    }
                }
            }
            while( it.MoveNext() );
        }
    }
    /// <summary>
    /// 경로 이외의 모든 데이터 해제
    /// </summary>
    public void CleanPath()
    {
        // Walks and removes entries the same way as CleanALL, but through UnLoadPath, which
        // unloads a bundle only when an asset was loaded from it.
        if( null != MemDB && 0 < MemDB.Count )
        {
            Dictionary< string, assetDB >.Enumerator it = MemDB.GetEnumerator();
            do
            {
                KeyValuePair< string, assetDB > data = it.Current;

                //해당파일이 없다면 아래의 알수없는 오류가 발생함.
                if( data.Key != null && true == MemDB.ContainsKey( data.Key ) && data.Value != null )
                {
                    UnLoadPath( data.Value );
                    Dispose( data.Value.www );

                    //지워준다.
                    if( true == MemDB.ContainsKey( data.Key ) )
                    {
                        MemDB.Remove( data.Key );
                        it = MemDB.GetEnumerator();
                    }
                }
            }
            while( it.MoveNext() );
        }
    }

    public void younha( string data_ )
    {

    }

    /// <summary>
    /// //게임오브젝트를 특정하여, 해당되는 리소스를 해제.
    /// </summary>
    public void DestroyAsset( UnityEngine.Object obj_ )
    {
        // Finds the first finished bundle whose mainAsset is obj_ and releases that whole entry
        // through DestroyAsset(string). An object that matches no mainAsset changes nothing.
        string name = string.Empty;
        foreach( KeyValuePair<string, assetDB> data in MemDB )
        {
            if( null != data.Value.www && data.Value.www.isDone && null != data.Value.www.assetBundle )
            {
                if( obj_ == data.Value.www.assetBundle.mainAsset )
                {
                    name = data.Key;
                    break;
                }
            }
        }

        if( string.Empty != name )
        {
            DestroyAsset( name );
        }
    }


    /// <summary>
    /// //게임오브젝트를 해제.
    /// </summary>
    public bool DestroyAsset( string name_ )
    {	
        // Releases one entry completely: destroys registered objects, unloads non-GameObject
        // assets taken from the bundle, unloads the bundle, disposes the request and removes the
        // key. Returns false when the name is absent or maps to null.
        if( MemDB.ContainsKey( name_ ) )
        {
            //최초 데이터를 날리고
            assetDB data;
            MemDB.TryGetValue( name_, out data );
            if( null == data )
            {
                return false;
            }

            //외부에서 관리되고 있는 오브젝트를 날려줌.
            foreach( UnityEngine.Object obj in data.Objs )
            {
                if( null != obj )
                {
                    UnityEngine.Object.Destroy( obj );
                }
            }
            
            bool AllUnloadOn = false;
            //번들이 잡은 asset을 해제
            foreach( KeyValuePair<string, ABRequest> ABReq in MemDB[name_].ABReq )
            {
                if( null != ABReq.Value.ABR )
                {                    
                    // GameObjects and any asset named bonenames are left to the bundle unload
                    // below, since Resources.UnloadAsset cannot take GameObjects.
                    if( !( ABReq.Value.ABR is GameObject ) && ABReq.Value.ABR.name != "bonenames" )
                    {
                        Resources.UnloadAsset( ABReq.Value.ABR );
                        AllUnloadOn = true;
                    }
                }
            }
            
            UnLoad( data );
            Dispose( data.www );

            MemDB[name_] = null;
            MemDB.Remove( name_ );
            GC.Collect();

            return true;
        }
        
        return false;
    }


    /// <summary>
    /// WWW를 해제하고 데이터를 지워서, 비동기 로딩을 다시 시작할 수 있게 함.
    /// </summary>
    public void ResetWWW( string name_ )
    {
        if( MemDB.ContainsKey( name_ ) )
        {
            if( null != MemDB[ name_ ].www )
            {
                MemDB[ name_ ].www.Dispose();
                MemDB[ name_ ].www = null;
            }
            MemDB.Remove( name_ );
        }
    }

    /// <summary>
    /// 데이터 해제.
    /// </summary>
    private void Dispose( WWW www_ )
    {
        // An entry emptied by UnLoadAll has no www left to dispose.
        if( null != www_ )
        {
            www_.Dispose();
        }
        www_ = null;
    }

    /// <summary>
    /// 언로드. true를 넣음으로써 객체 자체를 강하게 지워준다.
    /// </summary>
    private void UnLoadPath( assetDB data_ )
    {
        // Registered objects are forgotten, not destroyed. The bundle is unloaded with true, which
        // also unloads objects loaded from it, and only when LoadData shows that LoadAsset or
        // LoadAssetALL was used.
        data_.Objs.Clear();
        if( null != data_.www && data_.LoadData )
        {
            data_.www.assetBundle.Unload( true );
        }
        data_ = null;
    }
    
    /// <summary>
    /// An entry emptied by UnLoadAll or whose download failed has no bundle to unload.
    /// </summary>
    private void UnLoad( assetDB data_ )
    {
        // Registered objects are forgotten, not destroyed; Unload(true) also unloads every object
        // loaded from the bundle.
        data_.Objs.Clear();
        if( null != data_.www && null != data_.www.assetBundle )
        {
            data_.www.assetBundle.Unload( true );
        }
        data_ = null;
    }

    public void UnLoadAll( string name_ )
    {
        if( name_ == null )
        {
            return ;
        }

        if( null != MemDB )
        {
            if ( true == MemDB.ContainsKey( name_ ) )
            {
                MemDB[name_].www.assetBundle.Unload(true);
                MemDB[name_].www.Dispose();
                MemDB[name_].www = null;
            }
        }
    }

    /// <summary>
    /// 에셋번들의 정보를 가지고 있는 정보.
    /// </summary>
    public class assetDB
    {
        public WWW www;
        /// <summary>
        /// When not null, names the folder under GetSavePath() into which Progress writes the
        /// downloaded bytes once the download finishes.
        /// </summary>
        public string DownPath;
        /// <summary>
        /// Set once an asset has been loaded from the bundle; UnLoadPath unloads only such bundles.
        /// </summary>
        public bool LoadData = false;
        /// <summary>
        /// Cache of LoadAsset results keyed by asset ID.
        /// </summary>
        public Dictionary<string, ABRequest> ABReq = new Dictionary<string, ABRequest>();
        /// <summary>
        /// Objects registered through SetGameObject; Clean keeps the bundle while any of them are
        /// alive.
        /// </summary>
        public List<UnityEngine.Object> Objs = new List<UnityEngine.Object>();
        /// <summary>
        /// Defaults to true, so Clean may release the entry unless Load or SetAutoDelete turns it
        /// off.
        /// </summary>
        public bool AutoDel = true;
    };

    /// <summary>
    /// Gives the state of one cached LoadAsset request. ERROR means the bundle had no matching
    /// asset, LOADING lasts only during the LoadAsset call that creates it, and Success means the
    /// object was handed out.
    /// </summary>
    public enum ABR_TYPE
    {
        ERROR = -1,
        LOADING,
        Success,
    }

    /// <summary>
    /// WWW형태로 파일을 읽을때 로딩을 해서 가지고 있는 데이터.
    /// </summary>
    public struct ABRequest
    {
        public UnityEngine.Object ABR;
        public ABR_TYPE Type;
        public AssetBundle asset;
    }

    /// <summary>
    /// Loading means the version check is not ready, Success means a request was started or is
    /// still running, and Exist_Data means the asset named like the bundle has already loaded. Load
    /// itself never returns ERROR.
    /// </summary>
    public enum LOAD_RETURN_TYPE
    {
        ERROR = -1,
        Loading,
        Success,
		Exist_Data,
        // The names other callers use for the same results.
        ERR = ERROR,
        LOAD_ERROR = ERROR,
        FAIL = Loading,
        NEW_LOADING = Success,
        LOAD_START = Success,
        NODONE = Loading,
        OTHER_LOADING = Exist_Data,
        LOAD_INGROUP = Exist_Data,
        DOEND = Success,
    }
}
