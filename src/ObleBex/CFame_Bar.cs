using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Row of the fame table: the fame needed and the ability it gives.
	/// </summary>
	public class CFame_Bar : cUIScrollListBase
	{
		private GameObject MemRoot;
		private UILabel MemFame;
		private UILabel MemAbility;

		private void FindObject()
		{
			MemRoot = gameObject;
			MemFame = transform.FindChild("Fame").GetComponent<UILabel>();
			MemAbility = transform.FindChild("Ability").GetComponent<UILabel>();
		}

		public void SetData(CFameInfoData data_)
		{
			if (null == MemRoot)
			{
				FindObject();
			}
			MemFame.text = data_.MemFame.ToString();
			MemAbility.text = data_.MemAbilityText;
		}
	}
}
