using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Mercenary models. LoadData loads a mercenary's bundles (patch folder "AnotherCharacter":
	/// "name_charbase", "name_material_charmat", "name_mesh_mesh" and, for dungeons, "name_animations")
	/// into CLoadCharacterManager's cache; ProcGameObjConfig builds the model from it.
	/// </summary>
	public class CLoaderAnotherCharacter
	{
		private const string FOLDER = "AnotherCharacter";

		private static CLoaderAnotherCharacter MyInstance;

		public static CLoaderAnotherCharacter GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CLoaderAnotherCharacter();
				}
				return MyInstance;
			}
		}

		public CharacterGenerator MemGenerator = new CharacterGenerator("AnotherElementDatabase", FOLDER);


		/// <summary>
		/// Loads one mercenary; call again until it returns true. type_ "dg" also loads the dungeon
		/// animations. A bundle that fails is asked for again on the next call.
		/// </summary>
		public bool LoadData(string createName_, int material_, string type_)
		{
			string key = createName_ + "_charbase";
			string matName = material_.ToString();
			string meshName = matName.Substring(0, matName.Length - 1) + "1";
			bool dungeon = "dg" == type_;

			List<string> names = new List<string>();
			names.Add(key);
			names.Add(createName_ + "_" + matName + "_charmat");
			names.Add(createName_ + "_" + meshName + "_mesh");
			if (dungeon)
			{
				names.Add(createName_ + "_animations");
			}

			bool done = true;
			foreach (string name in names)
			{
				CLoadAssetBundle.GetInstance.Load(name, FOLDER);
				float per = CLoadAssetBundle.GetInstance.Progress(name);
				if (0.0f > per)
				{
					CLoadAssetBundle.GetInstance.ResetWWW(name);
					done = false;
				}
				else if (1.0f > per)
				{
					done = false;
				}
			}
			if (false == done)
			{
				return false;
			}

			Dictionary<string, CLoadCharacterManager.CharacterAsset> cache = CLoadCharacterManager.GetInstace.MemCharacterAssetList;
			if (false == cache.ContainsKey(key))
			{
				cache.Add(key, new CLoadCharacterManager.CharacterAsset());
			}
			CLoadCharacterManager.CharacterAsset asset = cache[key];

			Object obj = null;
			if (null == asset.Base)
			{
				CLoadAssetBundle.GetInstance.LoadAsset(names[0], "charbase", typeof(GameObject), out obj);
				asset.Base = obj as GameObject;
			}

			if (false == asset.Material.Exists(p => null != p && p.name == matName))
			{
				CLoadAssetBundle.GetInstance.LoadAsset(names[1], matName, typeof(Material), out obj);
				if (obj is Material)
				{
					obj.name = matName;
					asset.Material.Add(obj as Material);
				}
			}

			if (false == asset.Mesh.Exists(p => null != p && p.name == meshName))
			{
				foreach (Object part in CLoadAssetBundle.GetInstance.LoadAssetALL(names[2]))
				{
					if (part is Mesh)
					{
						part.name = meshName;
						asset.Mesh.Add(part as Mesh);
						break;
					}
				}
			}

			if (dungeon && 0 == asset.Clip.Count)
			{
				foreach (Object part in CLoadAssetBundle.GetInstance.LoadAssetALL(names[3]))
				{
					if (part is AnimationClip)
					{
						asset.Clip.Add(part as AnimationClip);
					}
				}
			}

			return null != asset.Base;
		}

		/// <summary>
		/// The mercenary model for a screen ("tw" town, "dg" dungeon with its animations); null while
		/// its assets are not loaded.
		/// </summary>
		public GameObject ProcGameObjConfig(string createName_, int material_, Vector3 scale_, string type_)
		{
			return CLoaderMonster.BuildModel(createName_, material_, scale_, "dg" == type_);
		}

		/// <summary>
		/// Ticked every frame with the other loaders. Models are built at once from the cache, so
		/// nothing waits here between frames.
		/// </summary>
		public void UpdateAnotherCharacter()
		{
		}
	}
}
