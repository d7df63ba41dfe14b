using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds characters out of parts. ReadyToUse loads the part database bundle and sorts its parts by
/// character and category; PrepareNormalConfig (PrepareNormalConfig.cs) picks a character and its
/// first part of each category; ConfigReady loads that character's base model
/// ("character_characterbase") and the chosen parts; Generate copies the base and puts the parts on
/// it. MonsterGenerator and NpcGenerator read their own databases.
/// </summary>
public partial class CharacterGenerator
{
    protected string currentCharacter = string.Empty;

    /// <summary>
    /// Parts by character, then by category; null until ReadyToUse has read the database.
    /// </summary>
    protected Dictionary<string, Dictionary<string, List<CharacterElement>>> sortedElements = null;

    protected List<string> availableCharacters = new List<string>();

    /// <summary>
    /// Base model bundle name of each character.
    /// </summary>
    protected Dictionary<string, string> characterBaseWWWs = new Dictionary<string, string>();

    /// <summary>
    /// Base model of each character, once loaded.
    /// </summary>
    protected Dictionary<string, GameObject> characterBaseRequests = new Dictionary<string, GameObject>();

    /// <summary>
    /// The part chosen for each category of the current character.
    /// </summary>
    protected Dictionary<string, CharacterElement> currentConfiguration = new Dictionary<string, CharacterElement>();

    private string MemDatabase;
    private string MemFolder;

    public CharacterGenerator()
        : this("CharacterElementDatabase", "Character")
    {
    }

    /// <summary>
    /// database_ names the part database bundle and its asset, folder_ the patch folder of the
    /// database and the base models.
    /// </summary>
    public CharacterGenerator(string database_, string folder_)
    {
        MemDatabase = database_;
        MemFolder = folder_;
    }

    protected virtual string CurrentCharacterBase
    {
        get
        {
            if (!characterBaseWWWs.ContainsKey(currentCharacter))
            {
                characterBaseWWWs.Add(currentCharacter, currentCharacter + "_characterbase");
            }
            return characterBaseWWWs[currentCharacter];
        }
    }

    /// <summary>
    /// 0 to 1 while the database loads (download 70%, reading it 30%), -1 on failure.
    /// </summary>
    public virtual float ReadyToUse
    {
        get
        {
            if (sortedElements != null)
                return 1;

            CLoadAssetBundle.LOAD_RETURN_TYPE loadResult = CLoadAssetBundle.GetInstance.Load(MemDatabase, MemFolder, false);
            if (CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR == loadResult)
                return -1;
            if (CLoadAssetBundle.LOAD_RETURN_TYPE.Loading == loadResult)
                return 0;

            float progress = CLoadAssetBundle.GetInstance.Progress(MemDatabase);
            if (0 > progress)
                return -1;

            float ret = progress * 0.7f;
            if (1 == progress)
            {
                Object contentObj = null;
                float tmp = CLoadAssetBundle.GetInstance.LoadAsset(MemDatabase, MemDatabase, typeof(CharacterElementHolder), out contentObj);
                ret += tmp * 0.3f;
                if (1 == tmp)
                {
                    CharacterElementHolder contents = contentObj as CharacterElementHolder;
                    if (null == contents)
                        return -1;

                    sortedElements = new Dictionary<string, Dictionary<string, List<CharacterElement>>>();
                    foreach (CharacterElement element in contents.content)
                    {
                        string[] names = element.bundleName.Split('_');
                        if (2 > names.Length)
                            continue;

                        string charName = names[0];
                        string category = names[1];

                        if (!availableCharacters.Contains(charName))
                            availableCharacters.Add(charName);
                        if (!sortedElements.ContainsKey(charName))
                            sortedElements.Add(charName, new Dictionary<string, List<CharacterElement>>());
                        if (!sortedElements[charName].ContainsKey(category))
                            sortedElements[charName].Add(category, new List<CharacterElement>());
                        sortedElements[charName][category].Add(element);
                    }
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// True once the current character's base model and every chosen part are loaded.
    /// </summary>
    public virtual bool ConfigReady
    {
        get
        {
            if (CLoadAssetBundle.LOAD_RETURN_TYPE.Success != CLoadAssetBundle.GetInstance.Load(CurrentCharacterBase, MemFolder, false))
                return false;

            if (!characterBaseRequests.ContainsKey(currentCharacter))
            {
                if (1 != CLoadAssetBundle.GetInstance.Progress(CurrentCharacterBase))
                    return false;

                Object contentObj = null;
                CLoadAssetBundle.GetInstance.LoadAsset(CurrentCharacterBase, "characterbase", typeof(GameObject), out contentObj);
                if (null == contentObj)
                    return false;
                characterBaseRequests.Add(currentCharacter, contentObj as GameObject);
            }

            foreach (CharacterElement element in currentConfiguration.Values)
            {
                if (!element.IsLoaded)
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The current character built from its base model; null before ConfigReady.
    /// </summary>
    public virtual GameObject Generate()
    {
        if (!characterBaseRequests.ContainsKey(currentCharacter))
            return null;

        GameObject generatedGo = (GameObject)GameObject.Instantiate(characterBaseRequests[currentCharacter]);
        generatedGo.name = currentCharacter;
        return Generate(generatedGo);
    }

    /// <summary>
    /// As Generate, named name_; null for an empty name or one with no base model.
    /// </summary>
    public virtual GameObject Generate(string name_)
    {
        if (string.IsNullOrEmpty(name_))
            return null;
        if (!characterBaseRequests.ContainsKey(name_))
            return null;

        GameObject generatedGo = (GameObject)GameObject.Instantiate(characterBaseRequests[name_]);
        generatedGo.name = name_;
        return Generate(generatedGo);
    }

    /// <summary>
    /// Puts a copy of each chosen part under root_.
    /// </summary>
    protected GameObject Generate(GameObject root_)
    {
        foreach (CharacterElement element in currentConfiguration.Values)
        {
            GameObject part = element.Instantiate();
            if (null == part)
                continue;

            part.transform.parent = root_.transform;
            part.transform.localPosition = Vector3.zero;
            part.transform.localRotation = Quaternion.identity;
        }
        return root_;
    }

    /// <summary>
    /// Lets go of the bundles of every part read from the database.
    /// </summary>
    public virtual void AssetBundleDataClear()
    {
        if (null == sortedElements)
            return;

        foreach (Dictionary<string, List<CharacterElement>> categories in sortedElements.Values)
        {
            foreach (List<CharacterElement> elements in categories.Values)
            {
                foreach (CharacterElement element in elements)
                {
                    element.AssetBundleRequestClear();
                }
            }
        }
    }
}
