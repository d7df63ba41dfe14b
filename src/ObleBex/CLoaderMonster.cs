using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Monster models of the field, built from the assets CLoadCharacterManager loaded for them
	/// ("name_charbase" with material and mesh by material number).
	/// </summary>
	public class CLoaderMonster
	{
		private static CLoaderMonster MyInstance;

		public static CLoaderMonster GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CLoaderMonster();
				}
				return MyInstance;
			}
		}


		/// <summary>
		/// The monster createName_ in material material_ at scale_; null while its assets are not
		/// loaded.
		/// </summary>
		public GameObject ProcGameObjConfig(string createName_, int material_, float scale_)
		{
			return BuildModel(createName_, material_, Vector3.one * scale_, true);
		}

		/// <summary>
		/// Ticked every frame with the other loaders. Models are built at once from the cache, so
		/// nothing waits here between frames.
		/// </summary>
		public void UpdateMonster()
		{
		}

		/// <summary>
		/// Copies the cached base "createName__charbase" and dresses it in material material_ and its
		/// mesh (the material number with the last digit 1), like CLoadCharacterManager.GetMonster.
		/// Null when a part is not cached.
		/// </summary>
		public static GameObject BuildModel(string createName_, int material_, Vector3 scale_, bool withClips_)
		{
			string key = createName_ + "_charbase";
			CLoadCharacterManager.CharacterAsset asset = null;
			if (false == CLoadCharacterManager.GetInstace.MemCharacterAssetList.TryGetValue(key, out asset) || null == asset.Base)
			{
				return null;
			}

			string matName = material_.ToString();
			string meshName = matName.Substring(0, matName.Length - 1) + "1";
			Material mat = asset.Material.Find(p => null != p && p.name == matName);
			Mesh mesh = asset.Mesh.Find(p => null != p && p.name == meshName);
			if (null == mat || null == mesh)
			{
				return null;
			}

			GameObject model = (GameObject)Object.Instantiate(asset.Base);
			model.name = key;
			model.SetActive(true);

			SkinnedMeshRenderer skin = model.AddComponent<SkinnedMeshRenderer>();
			skin.material = (Material)Object.Instantiate(mat);
			skin.material.name = matName;
			skin.sharedMesh = (Mesh)Object.Instantiate(mesh);
			skin.sharedMesh.name = meshName;

			if (withClips_)
			{
				foreach (AnimationClip clip in asset.Clip)
				{
					AnimationClip copy = (AnimationClip)Object.Instantiate(clip);
					copy.name = clip.name;
					model.animation.AddClip(copy, copy.name);
				}
			}

			model.transform.localScale = scale_;
			AnimationSupport support = model.AddComponent<AnimationSupport>();
			model.animation.cullingType = AnimationCullingType.AlwaysAnimate;
			support.SetWaitOnePlay();
			return model;
		}
	}
}
