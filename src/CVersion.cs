/*
 * Downloads a version list and compares its entry with the version saved in PlayerPrefs, recording
 * a newer entry and adding its sizes to running totals. Market addresses and server entries from
 * the same file go to ObleBex.CUI_ConnectManager. Load is polled until it returns 1 or -1, and
 * keeps the request in MemWWW between calls. ConvertVersion saves MemVer, CheckVersion compares
 * MemVer with the saved values, and InitVersion seeds missing keys with 0.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CVersion
{
    private static CVersion MyInstance;

    public long MemZipMaxSize;
    public long MemZipSize;
    /// <summary>
    /// Running total of the second field of each accepted entry. ParsingFileVerList both adds to it
    /// and compares against it, and nothing in this class resets it.
    /// </summary>
    public long MemMaxByte;
    public long MemNowByte;
    /// <summary>
    /// Running total of the third field of each accepted entry.
    /// </summary>
    public long MemFullByte;

    private WWW MemWWW;

    public string MemZipFileName = string.Empty;
    public int[] MemVer = new int[3];
    public List<PathFileData> MemPathFile = new List<PathFileData>();

    public static CVersion GetInstance
    {
        get
        {
            if (MyInstance == null)
            {
                MyInstance = new CVersion();
            }
            return MyInstance;
        }
    }

    /// <summary>
    /// Clears the pending request so the next Load starts a new download. This is needed after a
    /// failure, because a finished request with an error stays in MemWWW and makes every later Load
    /// return -1.
    /// </summary>
    public void ResetWWW()
    {
        MemWWW = null;
    }

    /// <summary>
    /// 读取服务器版本文件，返回进度（-1 为失败，1 为完成）
    /// </summary>
    public float Load()
    {
        // The first call creates the request, and later calls poll the same one.
        if (MemWWW == null)
        {
            MemWWW = new WWW(CAssetbundleUtil.GetPath() + "VerDir.dat");
        }

        if (!MemWWW.isDone)
        {
            float progress = MemWWW.progress;
            // Progress is capped at 0.9 while loading, so only a finished and parsed download
            // reports 1.
            if (0.9f < progress)
            {
                progress = 0.9f;
            }
            return progress;
        }

        if (!string.IsNullOrEmpty(MemWWW.error))
        {
            return -1f;
        }

        MemPathFile.Clear();
        // The saved version is loaded into MemVer before parsing, so the entry is compared with
        // the saved version and not with an earlier parsed one.
        GetVersion();
        // Decodes the bytes as UTF-16 little-endian, which is the encoding named "unicode".
        string text = Encoding.GetEncoding("unicode").GetString(MemWWW.bytes);
        ParsingFileVerList(text);
        ParingAddress(text);
        MemWWW.Dispose();
        MemWWW = null;
        return 1f;
    }

    private void ParingAddress(string text_)
    {
        if (text_ == null)
        {
            return;
        }

        // Splits on carriage returns and trims each line, which also removes the line feeds of
        // CRLF text. The code reads lines[1] to lines[3] as market entries and lines[4] as a count
        // of server entries that follow, so the text needs at least five lines.
        string[] lines = text_.Trim().Split('\r');
        if (lines.Length < 2)
        {
            return;
        }

        var markets = new Dictionary<ObleBex.eStoreState, ObleBex.CUI_ConnectManager.stMarketInfo>();
        // Each market entry is split on '@'. Entries with fewer than three fields or an unknown
        // first field are skipped, and a name given twice makes Dictionary.Add throw
        // ArgumentException.
        for (int i = 1; i < 4; i++)
        {
            string[] parts = lines[i].Trim().Split('@');
            if (parts.Length < 3)
            {
                continue;
            }

            switch (parts[0])
            {
                case "google":
                    markets.Add(ObleBex.eStoreState.GOOGLE, new ObleBex.CUI_ConnectManager.stMarketInfo(parts[1], parts[2]));
                    break;
                case "tstore":
                    markets.Add(ObleBex.eStoreState.TSTORE, new ObleBex.CUI_ConnectManager.stMarketInfo(parts[1], parts[2]));
                    break;
                case "naver":
                    markets.Add(ObleBex.eStoreState.NAVER, new ObleBex.CUI_ConnectManager.stMarketInfo(parts[1], parts[2]));
                    break;
            }
        }
        ObleBex.CUI_ConnectManager.Getinstance.SetMarketAddressList(markets);

        // Example: if lines[4] is "2", end is 7, and lines[5] and lines[6] are read as
        // comma-separated entries that need at least four fields. A non-numeric count makes
        // short.Parse throw.
        int end = 5 + short.Parse(lines[4]);
        ObleBex.CUI_ConnectManager.Getinstance.MemConnet.Clear();
        for (int i = 5; i < end; i++)
        {
            string[] parts = lines[i].Trim().Split(',');
            if (parts.Length < 4)
            {
                continue;
            }
            ObleBex.CUI_ConnectManager.Getinstance.MemConnet.Add(new ObleBex.CUI_ConnectManager.IpPortMport(parts));
        }
    }

    /// <summary>
    /// Only lines[0] is examined. It holds a dotted three-part version and then two comma-separated
    /// numbers, which are added to MemMaxByte and MemFullByte.
    /// </summary>
    private void ParsingFileVerList(string text_)
    {
        if (text_ == null)
        {
            return;
        }

        int[] ver = new int[3];
        string[] lines = text_.Trim().Split('\r');
        for (int i = 0; i < lines.Length; i++)
        {
            if (i >= 1)
            {
                break;
            }

            string line = lines[i].Replace("\n", string.Empty);
            string[] parts = line.Split(',');
            string[] numbers = parts[0].Split('.');
            ver[0] = int.Parse(numbers[0]);
            ver[1] = int.Parse(numbers[1]);
            ver[2] = int.Parse(numbers[2]);

            // A version with a major part above 2 and minor and patch parts of 0 is kept only when
            // its size exceeds MemMaxByte, and then the file list is emptied first. Otherwise it
            // is skipped, and SetVersion still stores the parsed version.
            if (2 < ver[0] && ver[1] == 0 && ver[2] == 0)
            {
                long size = long.Parse(parts[1]);
                if (size > MemMaxByte)
                {
                    MemPathFile.Clear();
                }
                else
                {
                    continue;
                }
            }

            // Compares the parts in order: with MemVer 1.2.3, an entry 1.3.0 is newer because the
            // major parts match and its minor part is larger, while 1.2.3 and 1.1.9 are not.
            if (MemVer[0] < ver[0]
                || (MemVer[0] == ver[0] && MemVer[1] < ver[1])
                || (MemVer[0] == ver[0] && MemVer[1] == ver[1] && MemVer[2] < ver[2]))
            {
                PathFileData data = new PathFileData();
                data.Ver = new int[3];
                data.Ver[0] = ver[0];
                data.Ver[1] = ver[1];
                data.Ver[2] = ver[2];
                data.fName = parts[0];
                data.LByte = long.Parse(parts[1]);
                MemMaxByte += data.LByte;
                MemFullByte += long.Parse(parts[2]);
                MemPathFile.Add(data);
            }
        }
        // MemVer now holds the downloaded version whether or not an entry was added, and it stays
        // unsaved until ConvertVersion runs.
        SetVersion(ver[0], ver[1], ver[2]);
    }

    private void GetVersion()
    {
        MemVer[0] = PlayerPrefs.GetInt("Ver0");
        MemVer[1] = PlayerPrefs.GetInt("Ver1");
        MemVer[2] = PlayerPrefs.GetInt("Ver2");
    }

    public void SetVersion(int a, int b, int c)
    {
        MemVer[0] = a;
        MemVer[1] = b;
        MemVer[2] = c;
    }

    /// <summary>
    /// Returns true only when all three parts of MemVer equal the saved ones, and a missing key
    /// reads as 0.
    /// </summary>
    public bool CheckVersion()
    {
        if (PlayerPrefs.GetInt("Ver0") != MemVer[0])
        {
            return false;
        }
        if (PlayerPrefs.GetInt("Ver1") != MemVer[1])
        {
            return false;
        }
        if (PlayerPrefs.GetInt("Ver2") != MemVer[2])
        {
            return false;
        }
        return true;
    }

    public void ConvertVersion()
    {
        PlayerPrefs.SetInt("Ver0", MemVer[0]);
        PlayerPrefs.SetInt("Ver1", MemVer[1]);
        PlayerPrefs.SetInt("Ver2", MemVer[2]);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Seeds each missing key with 0, so a first run starts from version 0.0.0.
    /// </summary>
    public void InitVersion()
    {
        if (!PlayerPrefs.HasKey("Ver0"))
        {
            PlayerPrefs.SetInt("Ver0", 0);
        }
        if (!PlayerPrefs.HasKey("Ver1"))
        {
            PlayerPrefs.SetInt("Ver1", 0);
        }
        if (!PlayerPrefs.HasKey("Ver2"))
        {
            PlayerPrefs.SetInt("Ver2", 0);
        }
        PlayerPrefs.Save();
    }

    public struct PathFileData
    {
        public int[] Ver;
        public string fName;
        public long LByte;
    }
}
