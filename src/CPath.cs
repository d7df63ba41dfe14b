/*
 * Reads two text files from GetPath() through WWW requests that the caller polls. MemoryLoad takes
 * the expected asset size from Memory.dir and sums the sizes of files already saved under
 * GetSavePath(). Load fills MemPath from the comma-separated list in Path.dir. Each method returns
 * progress, -1 on error and 1.0 when done, then disposes its request so the next call reads the
 * file again.
 */
using System;
using System.IO;
using System.Collections.Generic;



using UnityEngine;





/// <summary>
///  내부패스를 읽어오기 위한 함수.
/// </summary>
public class CPath
{
    static CPath MyInstance;
    WWW          MemWWW     = null;
    public long MemMyAssetSize = 0;
    public long MemLoadAssetSize = 0;
    public long MemAndroidMemorySize = 0;
    private WWW  MemMemoryWWW = null;
    //액세스 할 수 있는 카운트를 늘림.
    public int  MemCnt          = 30;
    public List<string> MemPath = new List<string>();


    public static CPath GetInstance
    {
        get
        {
            if( null == MyInstance )
            {
                MyInstance = new CPath();
            }
            return MyInstance;
        }
    }

    public void ResetWWW()
    {
        MemWWW = null;
    }

    public float MemoryLoad()
    {
        if( null == MemMemoryWWW )
        {
            MemMemoryWWW = new WWW( CAssetbundleUtil.GetPath() + "Memory.dir" );
        }

        //완료되지 않았다면.
        if( false == MemMemoryWWW.isDone )
        {
            float result = MemMemoryWWW.progress;
            // Progress above 0.9 is reported as 0.5, so 0.95 shows 0.5 while 0.8 shows 0.8.
            if( 0.9f < result )
            {
                result = 0.5f;
            }
            return result;
        }

        //에러가 있었다면
        if( false == string.IsNullOrEmpty( MemMemoryWWW.error ) )
        {
            return -1.0f;
        }

        MemMyAssetSize = 0;
        MemLoadAssetSize = 0;
        // The file must hold a single integer, since long.Parse throws FormatException on anything
        // else.
        MemLoadAssetSize = long.Parse(MemMemoryWWW.text);

        if(!Directory.Exists(CAssetbundleUtil.GetSavePath()))
        {
        }
        else
        {
            // Every file in every subfolder counts, so MemMyAssetSize is the total bytes stored; a
            // missing folder leaves it at 0.
            string[] fileList = Directory.GetFiles(CAssetbundleUtil.GetSavePath(), "*.*", SearchOption.AllDirectories);
            for(int i=0; i<fileList.Length; ++i)
            {
                FileInfo f = new FileInfo(fileList[i]);
                MemMyAssetSize += f.Length;
            }
        }
        MemMemoryWWW.Dispose();
        MemMemoryWWW = null;
        return 1.0f;
    }

    public void ResetMemoryWWW()
    {
        if( null != MemMemoryWWW )
        {
            MemMemoryWWW.Dispose();
            MemMemoryWWW = null;
        }
    }


    public float Load()
    {
        if( null == MemWWW )
        {
            MemWWW = new WWW( CAssetbundleUtil.GetPath() + "Path.dir" );
        }

        //완료되지 않았다면.
        if( false == MemWWW.isDone )
        {
            float result = MemWWW.progress;
            if( 0.9f < result )
            {
                result = 0.9f;
            }
            return result;
        }

        //에러가 있었다면
        if( false == string.IsNullOrEmpty( MemWWW.error ) )
        {
            return -1.0f;
        }

        // Cleared before parsing so that a reload replaces the list instead of appending to it.
        MemPath.Clear();

        //데이터를 파싱.
        ParsingFileVerList( MemWWW.text );

        MemWWW.Dispose();
        MemWWW = null;
        return 1.0f;
    }

    private void ParsingFileVerList( string text_ )
    {
        if( null == text_ )
        {
            return ;
        }

        string[] separators      = { "," };
        string   VerText         = text_.Trim();

        // Only the whole text is trimmed, so entries keep their inner spaces and empty entries
        // stay. For example, "a,b," gives "a", "b" and "".
        string[] arrString       = VerText.Split( separators, StringSplitOptions.None );
		
        for( int i=0; i < arrString.Length ; ++i )
        {
            MemPath.Add( arrString[ i ] );
        }
    }
}
