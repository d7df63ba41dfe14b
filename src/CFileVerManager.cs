using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using ObleBex;

/// <summary>
/// Version lists of the bundle files. "FileVer.dat" holds one line per bundle, "folder,name,version":
/// the patch server's copy (GetPath) says what the server offers, the client's copy (GetSavePath)
/// what was saved on this device. The server's list is read before the first bundle loads (a patch
/// folder without one lists nothing); a bundle loads once its client version is 1 or more.
/// </summary>
public class CFileVerManager
{
    public const string FILE_LIST_NAME = "FileVer.dat";

    private static CFileVerManager MyInstance;

    /// <summary>
    /// The server's list, by folder.
    /// </summary>
    public Dictionary<string, List<AssetFileVerInfo>> MemAssetList = new Dictionary<string, List<AssetFileVerInfo>>();

    /// <summary>
    /// Versions saved on this device, by "folder/name".
    /// </summary>
    private Dictionary<string, float> MemClientVer = null;

    private WWW MemWWW = null;

    /// <summary>
    /// Set once the server's list was read, or found missing, so bundles stop waiting for it.
    /// </summary>
    private bool MemListRead = false;

    public static CFileVerManager GetInstance
    {
        get
        {
            if (null == MyInstance)
            {
                MyInstance = new CFileVerManager();
            }
            return MyInstance;
        }
    }

    /// <summary>
    /// Reads the server's list. Returns progress from 0 to 1, or -1 when the list cannot be read.
    /// </summary>
    public float ALLLoadFileList()
    {
        if (null == MemWWW)
        {
            MemWWW = new WWW(CAssetbundleUtil.GetPath() + FILE_LIST_NAME);
        }

        if (false == MemWWW.isDone)
        {
            return 0.9f <= MemWWW.progress ? 0.9f : MemWWW.progress;
        }

        if (false == string.IsNullOrEmpty(MemWWW.error))
        {
            MemWWW.Dispose();
            MemWWW = null;
            MemListRead = true;
            return -1.0f;
        }

        MemAssetList.Clear();
        foreach (KeyValuePair<string, float> row in Parse(MemWWW.text))
        {
            int cut = row.Key.LastIndexOf('/');
            string folder = row.Key.Substring(0, cut);

            if (false == MemAssetList.ContainsKey(folder))
            {
                MemAssetList.Add(folder, new List<AssetFileVerInfo>());
            }
            MemAssetList[folder].Add(new AssetFileVerInfo(row.Key.Substring(cut + 1), row.Value));
        }

        MemWWW.Dispose();
        MemWWW = null;
        MemListRead = true;
        LoadClientList();
        return 1.0f;
    }

    /// <summary>
    /// The version of a bundle that this device can load: the one saved with it when it was
    /// downloaded, else the server's when the server lists it, else 1 for a bundle that came with the
    /// installed folders. 0 (not ready) while the server's list is still being read.
    /// </summary>
    public float LoadClientFileVer(string path_, string name_)
    {
        if (false == MemListRead)
        {
            float per = ALLLoadFileList();
            if (0.0f <= per && 1.0f > per)
            {
                return 0.0f;
            }
        }

        LoadClientList();

        float ver;
        if (MemClientVer.TryGetValue(Key(path_, name_), out ver))
        {
            return ver;
        }

        AssetFileVerInfo info = FindServerFile(path_, name_);
        if (null != info)
        {
            return info.Ver;
        }

        return 1.0f;
    }

    /// <summary>
    /// Records that a bundle was downloaded into the save folder, with the server's version of it,
    /// and writes the client's list.
    /// </summary>
    public void SaveVersion(string path_, string name_)
    {
        LoadClientList();

        AssetFileVerInfo info = FindServerFile(path_, name_);
        float ver = (null != info && 1.0f <= info.Ver) ? info.Ver : 1.0f;

        MemClientVer[Key(path_, name_)] = ver;

        StringBuilder text = new StringBuilder();
        foreach (KeyValuePair<string, float> row in MemClientVer)
        {
            int cut = row.Key.LastIndexOf('/');
            text.Append(row.Key.Substring(0, cut)).Append(',').Append(row.Key.Substring(cut + 1)).Append(',')
                .Append(row.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append('\n');
        }

        if (false == Directory.Exists(CAssetbundleUtil.GetSavePath()))
        {
            Directory.CreateDirectory(CAssetbundleUtil.GetSavePath());
        }
        File.WriteAllText(CAssetbundleUtil.GetSavePath() + FILE_LIST_NAME, text.ToString());
    }

    private AssetFileVerInfo FindServerFile(string path_, string name_)
    {
        List<AssetFileVerInfo> list;
        if (false == MemAssetList.TryGetValue(path_.Trim('/'), out list))
        {
            return null;
        }
        return list.Find(p => p.Name == name_);
    }

    /// <summary>
    /// Reads the client's list once; a device that saved nothing yet has an empty one.
    /// </summary>
    private void LoadClientList()
    {
        if (null != MemClientVer)
        {
            return;
        }

        MemClientVer = new Dictionary<string, float>();

        string file = CAssetbundleUtil.GetSavePath() + FILE_LIST_NAME;
        if (false == File.Exists(file))
        {
            return;
        }

        foreach (KeyValuePair<string, float> row in Parse(File.ReadAllText(file)))
        {
            MemClientVer[row.Key] = row.Value;
        }
    }

    /// <summary>
    /// Rows of a list as ("folder/name", version). Lines that are not "folder,name,version" are
    /// skipped.
    /// </summary>
    private static List<KeyValuePair<string, float>> Parse(string text_)
    {
        List<KeyValuePair<string, float>> rows = new List<KeyValuePair<string, float>>();
        if (null == text_)
        {
            return rows;
        }

        foreach (string line in text_.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = line.Trim().Split(',');
            float ver;
            if (3 != parts.Length || 0 == parts[1].Trim().Length
                || false == float.TryParse(parts[2].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ver))
            {
                continue;
            }
            rows.Add(new KeyValuePair<string, float>(Key(parts[0], parts[1]), ver));
        }
        return rows;
    }

    private static string Key(string path_, string name_)
    {
        return path_.Trim().Trim('/') + "/" + name_.Trim();
    }
}
