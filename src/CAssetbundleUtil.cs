using System.IO;
using UnityEngine;

/// <summary>
/// Where bundles come from and where downloaded files go. GetPath is the patch server's folder: the
/// PlayerPrefs setting "PatchPath" names it (a local folder or a file:// URL); when it is unset, the
/// folder "Patch" beside Application.persistentDataPath stands in for the server.
/// </summary>
public class CAssetbundleUtil
{
    /// <summary>
    /// PlayerPrefs key of the patch folder.
    /// </summary>
    public const string PATCH_PATH_KEY = "PatchPath";

    private static CAssetbundleUtil MyInstance;

    /// <summary>
    /// Set to ask Main for one Resources.UnloadUnusedAssets pass at the end of the frame.
    /// </summary>
    public bool MemUnloadUnusedAssets = false;

    public static CAssetbundleUtil GetInstance
    {
        get
        {
            if (null == MyInstance)
            {
                MyInstance = new CAssetbundleUtil();
            }
            return MyInstance;
        }
    }

    /// <summary>
    /// The patch folder, always ending in '/', so a file name can be appended.
    /// </summary>
    public static string GetPath()
    {
        string path = PlayerPrefs.GetString(PATCH_PATH_KEY, string.Empty);

        if (string.IsNullOrEmpty(path))
        {
            string persistent = Application.persistentDataPath.TrimEnd('/', '\\');
            string parent = Path.GetDirectoryName(persistent);

            path = (string.IsNullOrEmpty(parent) ? persistent : parent) + "/Patch";
        }

        return EndWithSlash(path.Replace('\\', '/'));
    }

    /// <summary>
    /// Folder under Application.persistentDataPath that holds what was downloaded and unzipped.
    /// </summary>
    public static string GetSavePath()
    {
        return EndWithSlash(Application.persistentDataPath.Replace('\\', '/')) + "Assets/";
    }

    private static string EndWithSlash(string path_)
    {
        return path_.EndsWith("/") ? path_ : path_ + "/";
    }
}
