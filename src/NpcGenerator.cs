/*
 * Builds NPC character objects from asset bundles using the same polling flow as the monster
 * generator. ReadyToUse downloads the NPC element database, reads its "CharacterElementDatabase"
 * asset and indexes elements whose category starts with '5' by character and etc slot. ConfigReady
 * then waits for the current character's base prefab and configured elements, after which Generate
 * instantiates the cached prefab.
 */
using UnityEngine;

using System.Collections.Generic;

public class NpcGenerator : CharacterGenerator {
	public NpcGenerator() {
	}
	/// <summary>
	/// Caches one bundle name per character, formed as the character name plus "_characterbase".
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
	/// Polled until it reaches 1; -1 means the load failed or the asset was empty. Download
	/// progress counts for 0.7 and asset loading for 0.3, so progress 1 with the asset at 0.2
	/// yields 0.76.
	/// </summary>
	public override float ReadyToUse{
		get{
			if (sortedElements != null)
				return 1;
			CLoadAssetBundle.LOAD_RETURN_TYPE loadResult = CLoadAssetBundle.GetInstance.Load("NpcElementDatabase", "Npc", false);
			if (CLoadAssetBundle.LOAD_RETURN_TYPE.ERROR == loadResult)
				return -1;

			if (0 == loadResult)
				return 0;
			if(CLoadAssetBundle.LOAD_RETURN_TYPE.Exist_Data == loadResult)
				return 1;
			
			float progress = CLoadAssetBundle.GetInstance.Progress("NpcElementDatabase");
			float ret = progress * 0.7f;
			if(1 == progress){
				Object contentObj = null;
				float tmp= CLoadAssetBundle.GetInstance.LoadAsset("NpcElementDatabase"
				                                              , "CharacterElementDatabase", typeof(CharacterElementHolder), out contentObj);
				ret += tmp*0.3f;
				if(1 == tmp){
					if (null == contentObj)
						return -1;
					CharacterElementHolder contents = contentObj as CharacterElementHolder;
					sortedElements = new Dictionary<string, Dictionary<string, List<CharacterElement>>>();
					foreach(CharacterElement element in contents.content){
						// For "npc01_50007" the character key is "npc01" and the category "50007";
						// its leading '5' keeps it and its fifth character '7' files it under
						// "etc7". Names lacking a second part or five category characters throw
						// here.
						string[] names = element.bundleName.Split('_');
						string charName = names[0];
						string etcCategory = names[1];
						if(etcCategory[0].CompareTo('5')==0){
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
							// Each character and slot is added once, however many elements share
							// them.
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
		// Assumes ConfigReady has already cached the prefab for currentCharacter.
		GameObject generatedGo = (GameObject)GameObject.Instantiate(characterBaseRequests[currentCharacter]);
		generatedGo.name = currentCharacter;
		return Generate(generatedGo);			
	}
	public override GameObject Generate(string createnpcname_) {
		// Empty names and names without a cached prefab yield null instead of an object.
		if (createnpcname_ == string.Empty)
			return null;
		if(!characterBaseRequests.ContainsKey(createnpcname_))
			return null;
		GameObject generatedGo = (GameObject)GameObject.Instantiate(characterBaseRequests[createnpcname_]);
		if(createnpcname_.Length > 0){
			generatedGo.name = createnpcname_;
		}else{
			generatedGo.name = currentCharacter;
		}
		return Generate(generatedGo);			
		
	}

	public override bool ConfigReady
	{
		get
		{
			// Fails until the base bundle load reports Success, so callers keep polling.
			if(CLoadAssetBundle.LOAD_RETURN_TYPE.Success != CLoadAssetBundle.GetInstance.Load(CurrentCharacterBase, "Npc", false))
				return false;
			
			if(!characterBaseRequests.ContainsKey(currentCharacter))
			{
				if(1 != CLoadAssetBundle.GetInstance.Progress(CurrentCharacterBase))
					return false;
				
					Object contentObj = null;
					float tmp = CLoadAssetBundle.GetInstance.LoadAsset(CurrentCharacterBase
					                                                   , "characterbase", typeof(GameObject), out contentObj);
					if (null != contentObj)
					{
						// The bundle is unloaded with false so the prefab taken from it stays
						// usable after being cached.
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
	/// Returns this generator after preparing the default configuration, allowing chained calls.
	/// </summary>
	public NpcGenerator CreateWithNormalConfig(string character){
		PrepareNormalConfig(character);
		return this;
	}
	
	
	/// <summary>
	/// Relies on ReadyToUse having built sortedElements; clears requests only for characters whose
	/// key contains "npc".
	/// </summary>
	public override void AssetBundleDataClear()
	{
		foreach(KeyValuePair<string, Dictionary<string, List<CharacterElement>>> d in sortedElements){
			if( d.Key.Contains("npc") )
			{
				
				foreach(KeyValuePair<string, List<CharacterElement>> i in d.Value){
					
					for(int j=0;j<i.Value.Count;j++){
						
						i.Value[j].AssetBundleRequestClear();
						
					}
				}
			}
		}
		
	}
}
