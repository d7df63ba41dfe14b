using UnityEngine;

/// <summary>
/// One part a generator can put on a character: the asset "name" inside the bundle "bundleName".
/// A bundle name reads "character_category"; a category starting with '4' is a monster part, '5' an
/// NPC part, anything else a player part, and each kind has its own patch folder.
/// </summary>
[System.Serializable]
public class CharacterElement
{
    public string name;
    public string bundleName;

    private GameObject MemAsset = null;

    private string Folder
    {
        get
        {
            string[] names = bundleName.Split('_');
            if (1 < names.Length && 0 < names[1].Length)
            {
                switch (names[1][0])
                {
                    case '4':
                        return "Monster";
                    case '5':
                        return "Npc";
                }
            }
            return "Character";
        }
    }

    /// <summary>
    /// Starts the part's bundle on first use; true once its asset is taken out.
    /// </summary>
    public bool IsLoaded
    {
        get
        {
            if (null != MemAsset)
            {
                return true;
            }

            CLoadAssetBundle.LOAD_RETURN_TYPE ret = CLoadAssetBundle.GetInstance.Load(bundleName, Folder, false, false);
            if (CLoadAssetBundle.LOAD_RETURN_TYPE.Success != ret && CLoadAssetBundle.LOAD_RETURN_TYPE.Exist_Data != ret)
            {
                return false;
            }

            if (1.0f != CLoadAssetBundle.GetInstance.Progress(bundleName))
            {
                return false;
            }

            Object asset = null;
            if (1.0f != CLoadAssetBundle.GetInstance.LoadAsset(bundleName, name, typeof(GameObject), out asset))
            {
                return false;
            }

            MemAsset = asset as GameObject;
            return null != MemAsset;
        }
    }

    /// <summary>
    /// A copy of the part, null until IsLoaded.
    /// </summary>
    public GameObject Instantiate()
    {
        if (null == MemAsset)
        {
            return null;
        }

        GameObject part = Object.Instantiate(MemAsset) as GameObject;
        part.name = name;
        return part;
    }

    /// <summary>
    /// Lets go of the part and its bundle; the next IsLoaded loads it again.
    /// </summary>
    public void AssetBundleRequestClear()
    {
        MemAsset = null;
        CLoadAssetBundle.GetInstance.DestroyAsset(bundleName);
    }
}
