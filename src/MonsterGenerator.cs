/*
 * Builds monster character objects from asset bundles, on top of the shared CharacterGenerator
 * state. ReadyToUse is polled first: it downloads the monster element database and indexes its
 * elements by character and etc slot into sortedElements and availableCharacters. ConfigReady is
 * then polled until the current character's base prefab is cached in characterBaseRequests and
 * every element of the current configuration reports loaded. Generate instantiates that cached
 * prefab, so ConfigReady must have returned true for the character first.
 */
using UnityEngine;

using System.Collections.Generic;

public class MonsterGenerator : CharacterGenerator {
	WWW database;
	public MonsterGenerator() {
	}
	public void SetDataBase(WWW database_) {
		database = database_;
	}

	/// <summary>
	/// Derives the bundle name once per character and caches it, e.g. "orc" gives
	/// "orc_characterbase".
	/// </summary>
	protected override string CurrentCharacterBase
	{
		get
		{
			if(!characterBaseWWWs.ContainsKey(currentCharacter))
			{
				characterBaseWWWs.Add(currentCharacter, currentCharacter + "_characterbase");
			}
			return characterBaseWWWs[currentCharacter];
		}
	}

	/// <summary>
	/// Returns -1 on failure, a fraction while loading, and 1 once the index exists, so callers
	/// poll it until 1. The download weighs 70% and the asset load 30%: a download at 0.5 gives
	/// 0.35, and a finished download with the asset at 0.5 gives 0.7 + 0.15 = 0.85.
	/// </summary>
	public override float ReadyToUse{
		get{
			if (sortedElements != null)
				return 1;
			CLoadAssetBundle.LOAD_RETURN_TYPE loadResult = CLoadAssetBundle.GetInstance.Load("MonsterElementDatabase", "Monster", false);
			if (CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR == loadResult)
				return -1;

			if (0 == loadResult)
				return 0;
			if(CLoadAssetBundle.LOAD_RETURN_TYPE.Exist_Data == loadResult)
				return 1;

			float progress = CLoadAssetBundle.GetInstance.Progress("MonsterElementDatabase");
			float ret = progress * 0.7f;
			if(1 == progress){
				Object contentObj = null;
				float tmp= CLoadAssetBundle.GetInstance.LoadAsset("MonsterElementDatabase"
				                                          , "MonsterElementDatabase", typeof(CharacterElementHolder), out contentObj);
				ret += tmp*0.3f;
				if(1 == tmp){
					if (null == contentObj)
						return -1;
					CharacterElementHolder contents = contentObj as CharacterElementHolder;
					// Set only after the asset load reaches 1, so the early return above skips all
					// of this afterwards.
					sortedElements = new Dictionary<string, Dictionary<string, List<CharacterElement>>>();
					foreach(CharacterElement element in contents.content){
						// A bundleName needs at least two '_' parts and a category of five or more
						// characters, or indexing throws. For "abc_40003" the character is "abc",
						// the category starts with '4' so it is kept, and its fifth character '3'
						// selects slot "etc3".
						string[] names = element.bundleName.Split('_');
						string charName = names[0];
						string etcCategory = names[1];
						if(etcCategory[0].CompareTo('4')==0){
							string elementName = string.Empty;
							switch(etcCategory[4]){
							case '0':
								elementName = "etc0";
								break;
							case '1':
								elementName = "etc1";
								break;
							case '2':
								elementName = "etc2";
								break;
							case '3':
								elementName = "etc3";
								break;
							case '4':
								elementName = "etc4";
								break;
							case '5':
								elementName = "etc5";
								break;
							case '6':
								elementName = "etc6";
								break;
							case '7':
								elementName = "etc7";
								break;
							case '8':
								elementName = "etc8";
								break;
							case '9':
								elementName = "etc9";
								break;
							}


							if(!availableCharacters.Contains(charName)){
								availableCharacters.Add(charName);
							}


							if(!sortedElements.ContainsKey(charName)){
								sortedElements.Add(charName, new Dictionary<string, List<CharacterElement>>());
							}
							if(!sortedElements[charName].ContainsKey(elementName)){
								sortedElements[charName].Add(elementName, new List<CharacterElement>());
							}
							sortedElements[charName][elementName].Add(element);
						}
					}
				}
			}

			return ret;
		}
	}

	public override GameObject Generate() {
		// Unlike the overload below, this lookup is not checked first, so ConfigReady must have
		// cached currentCharacter's prefab.
		GameObject generatedGo = (GameObject)GameObject.Instantiate(characterBaseRequests[currentCharacter]);
		generatedGo.name = currentCharacter;
		return Generate(generatedGo);			
	}
	public override GameObject Generate(string createmonname_) {
		if (createmonname_ == string.Empty)
			return null;
		if(!characterBaseRequests.ContainsKey(createmonname_))
			return null;
		GameObject generatedGo = (GameObject)GameObject.Instantiate(characterBaseRequests[createmonname_]);
		
		if(createmonname_.Length > 0){
			generatedGo.name = createmonname_;
		}else{
			generatedGo.name = currentCharacter;
		}
		return Generate(generatedGo);			
		
	}
	public override bool ConfigReady
	{
		get
		{
			// Any result other than Success reports not ready, so this is polled each frame.
			if(CLoadAssetBundle.LOAD_RETURN_TYPE.Success != CLoadAssetBundle.GetInstance.Load(CurrentCharacterBase, "Monster", false))
				return false;
			
			if(!characterBaseRequests.ContainsKey(currentCharacter))
			{
				if(1 != CLoadAssetBundle.GetInstance.Progress(CurrentCharacterBase))
					return false;
				
					Object contentObj = null;
					float tmp = CLoadAssetBundle.GetInstance.LoadAsset(CurrentCharacterBase
					                                                   , "characterbase", typeof(GameObject), out contentObj);
					// Unload(false) releases the bundle but keeps the loaded prefab, which is
					// cached so later calls skip this branch.
					if (null != contentObj)
					{
						CLoadAssetBundle.GetInstance.MemDB[CurrentCharacterBase].www.assetBundle.Unload(false);
						characterBaseRequests.Add(currentCharacter, contentObj as GameObject);
					}
			}
			foreach(CharacterElement element in currentConfiguration.Values)
			{
				if(!element.IsLoaded){
					return false;}
				
				
			}
			return true;
		}
		
	}

	 /// <summary>
	 /// Needs sortedElements already built by ReadyToUse; only characters whose key contains "mon"
	 /// are cleared.
	 /// </summary>
	 public override void AssetBundleDataClear()
	{
		foreach(KeyValuePair<string, Dictionary<string, List<CharacterElement>>> d in sortedElements){
			if( d.Key.Contains("mon") )
			{
				
				foreach(KeyValuePair<string, List<CharacterElement>> i in d.Value){
					
					for(int j=0;j<i.Value.Count;j++){
						
						i.Value[j].AssetBundleRequestClear();
						
					}
				}
			}
		}
		
	}

	public MonsterGenerator CreateWithNormalConfig(string character){
		PrepareNormalConfig(character);
	
		return this;
	}
	
}
