/*
 * Downloads one file from GetPath() into memory through a single WWW that the caller polls with
 * Load, then keeps its bytes in MemStrame until CloseFile releases them.
 */
using System.IO;
using UnityEngine;

public class CLoadZipAssetBundle
{
    private static CLoadZipAssetBundle Instance;
    public MemoryStream MemStrame;
    public WWW MemWWW = null;
    /// <summary>
    /// Counts polls made at or past 0.9 progress, capped at 1000; it resets whenever a new request
    /// starts.
    /// </summary>
    public int MemDoneCnt = 0;


    public static CLoadZipAssetBundle GetInstance
    {
        get
        {
            if( Instance == null )
            {
                Instance       = new CLoadZipAssetBundle();
            }

            return Instance;
        }
    }


    public void ReSetWWW()
    {
        MemWWW = null;
    }

    public float Load( string fileName_ )
    {
        if( null == MemWWW )
        {
            MemWWW = new WWW( CAssetbundleUtil.GetPath() + fileName_ );
            MemDoneCnt = 0;
        }
            
        //완료되지 않았다면.
        if( false == MemWWW.isDone )
        {
            if( 0.9f <= MemWWW.progress )
            {
                if( 1000 > MemDoneCnt )
                {
                    ++MemDoneCnt;
                }
                return  0.9f;
            }
            return MemWWW.progress;
        }

        //에러가 있었다면
        if( false == string.IsNullOrEmpty( MemWWW.error ) )
        {
            // A failed request is kept, so later calls return -1 again until ReSetWWW clears it.
            return  -1.0f;
        }

        // Bytes are copied into the stream, then the request is disposed and cleared, so the next
        // Load starts a new download.
        MemStrame = new MemoryStream( MemWWW.bytes );
        MemWWW.Dispose();
        MemWWW        = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        return 1.0f;
    }

	public void CloseFile()
	{
		if( null != MemStrame )
		{
			MemStrame.Dispose();
			MemStrame.Close();
			MemStrame = null;

			System.GC.Collect();
			Resources.UnloadUnusedAssets();
		}
	}
}
