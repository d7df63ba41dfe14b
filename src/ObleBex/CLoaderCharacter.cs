using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Player models for the character screens, built by CLoadCharacterManager from the class assets
	/// it loaded, and the shadow and ghost put under world objects.
	/// </summary>
	public class CLoaderCharacter
	{
		private static CLoaderCharacter MyInstance;

		public static CLoaderCharacter GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CLoaderCharacter();
				}
				return MyInstance;
			}
		}

		public CharacterGenerator MemGenerator = new CharacterGenerator();

		/// <summary>
		/// Models made by ProcGameObjConfig that are still in the scene.
		/// </summary>
		private List<GameObject> MemCreateList = new List<GameObject>();

		private static readonly Regex MemArmorName = new Regex("^[a-z]{2}[0-9]{4}");

		/// <summary>
		/// The config of a model: its name (class prefix and screen suffix, such as "wa-tw") and the
		/// hair, body, boots and face parts.
		/// </summary>
		public string MixConfigCharacter(string name_, string hair_, string body_, string boots_, string face_)
		{
			return string.Join("|", new string[] { name_, hair_, body_, boots_, face_ });
		}

		/// <summary>
		/// The model a config describes, without weapon; null while its class is not loaded. The class
		/// comes from the name's prefix (wa, ma, ar, th), the armor from the first part that is an
		/// armor model name (the class default otherwise), and "-tw" builds the town model.
		/// </summary>
		public GameObject ProcGameObjConfig(string config_)
		{
			string[] parts = config_.Split('|');
			string name = parts[0];
			int job = JobCode(name);
			if (0 == job)
			{
				return null;
			}

			string armor = string.Empty;
			for (int i = 1; i < parts.Length; ++i)
			{
				if (MemArmorName.IsMatch(parts[i]))
				{
					armor = parts[i];
					break;
				}
			}

			eWorldType type = name.Contains("-tw") ? eWorldType.TOWN : eWorldType.LIST;
			GameObject model = CLoadCharacterManager.GetInstace.GetUserCharacter(job, armor, "make", type);
			if (null != model)
			{
				model.name = name;
				MemCreateList.Add(model);
			}
			return model;
		}

		/// <summary>
		/// Puts a shadow under obj_ and returns it.
		/// </summary>
		public GameObject AddShadow(GameObject obj_)
		{
			if (null == obj_)
			{
				return null;
			}

			GameObject shadow = MakeChild(obj_, "Prefab/Shadow", "Shadow");
			shadow.transform.localPosition = new Vector3(0f, 0.05f, 0f);
			return shadow;
		}

		/// <summary>
		/// Puts the light stand-in model of a class under obj_, for the players past the town's model
		/// count.
		/// </summary>
		public GameObject AddGhost(GameObject obj_, int jobcode_)
		{
			if (null == obj_)
			{
				return null;
			}

			string name = ClassPrefix(jobcode_) + "_ghost";
			GameObject ghost = MakeChild(obj_, "Prefab/" + name, name);
			ghost.transform.localPosition = Vector3.zero;
			return ghost;
		}

		/// <summary>
		/// Destroys the models ProcGameObjConfig made.
		/// </summary>
		public void CharacterAssetDelete()
		{
			foreach (GameObject model in MemCreateList)
			{
				if (null != model)
				{
					Object.Destroy(model);
				}
			}
			MemCreateList.Clear();
		}

		/// <summary>
		/// Forgets the models that were destroyed elsewhere.
		/// </summary>
		public void UpdateCharacter()
		{
			MemCreateList.RemoveAll(p => null == p);
		}

		private static GameObject MakeChild(GameObject parent_, string resource_, string name_)
		{
			Object prefab = Resources.Load(resource_);
			GameObject child = (null != prefab) ? Object.Instantiate(prefab) as GameObject : null;
			if (null == child)
			{
				child = new GameObject();
			}
			child.name = name_;
			child.transform.parent = parent_.transform;
			child.transform.localRotation = Quaternion.identity;
			child.layer = parent_.layer;
			return child;
		}

		private static int JobCode(string name_)
		{
			if (2 > name_.Length)
			{
				return 0;
			}

			switch (name_.Substring(0, 2))
			{
				case "wa":
					return 1;
				case "ma":
					return 2;
				case "ar":
					return 3;
				case "th":
					return 4;
			}
			return 0;
		}

		private static string ClassPrefix(int jobcode_)
		{
			switch (jobcode_)
			{
				case 2:
					return "ma";
				case 3:
					return "ar";
				case 4:
					return "th";
			}
			return "wa";
		}
	}
}
