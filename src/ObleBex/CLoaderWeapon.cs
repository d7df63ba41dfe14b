using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Weapons for the character screens: the weapon models that CLoadCharacterManager loaded with
	/// each class.
	/// </summary>
	public class CLoaderWeapon
	{
		private static CLoaderWeapon MyInstance;

		public static CLoaderWeapon GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CLoaderWeapon();
				}
				return MyInstance;
			}
		}

		public CharacterGenerator MemGenerator = new CharacterGenerator("WeaponElementDatabase", "Weapon");

		/// <summary>
		/// The weapon named by data_ (an item model name such as "it1200"), or null while no loaded
		/// class holds it.
		/// </summary>
		public WeaponElement ProcGameObjWeapon(CLoderData data_)
		{
			foreach (CLoadCharacterManager.CharacterAsset asset in CLoadCharacterManager.GetInstace.MemCharacterAssetList.Values)
			{
				foreach (GameObject weapon in asset.Weapon)
				{
					if (null != weapon && weapon.name == data_.MemName)
					{
						return new WeaponElement(data_.MemName, weapon);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Called every frame with the other loaders. Weapons are handed out at once from the cache,
		/// so nothing waits from one frame to the next.
		/// </summary>
		public void UpdataWeapon()
		{
		}
	}
}
