using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// A weapon model from the character loader's cache, ready to be put in a character's hand.
	/// </summary>
	public class WeaponElement
	{
		public string MemName;
		private GameObject MemModel;

		public WeaponElement(string name_, GameObject model_)
		{
			MemName = name_;
			MemModel = model_;
		}

		/// <summary>
		/// Puts a copy of the weapon under the child of character_ named dummy_ (the hand mounts
		/// Dummy_Weapon02, Dummy_LWeapon02 ...), or under character_ itself when it has no such child.
		/// </summary>
		public GameObject AttachMesh(GameObject character_, string dummy_)
		{
			if (null == character_ || null == MemModel)
			{
				return null;
			}

			Transform mount = character_.transform;
			foreach (Transform child in character_.GetComponentsInChildren<Transform>(true))
			{
				if (child.name == dummy_)
				{
					mount = child;
					break;
				}
			}

			GameObject weapon = Object.Instantiate(MemModel) as GameObject;
			weapon.name = MemName;
			weapon.SetActive(true);
			weapon.transform.parent = mount;
			weapon.transform.localPosition = Vector3.zero;
			weapon.transform.localRotation = Quaternion.identity;
			weapon.layer = character_.layer;
			return weapon;
		}
	}
}
