using UnityEngine;

namespace ObleBex
{
	public partial class CTutorialDataBase
	{
		/// <summary>
		/// The highlight box of a battle tutorial step over one button of the hero's battle slot
		/// (type_ 1 the portrait, 2 and 3 the two skills, as GetSkillSloat): size_ the button's
		/// collider size, position_ its place, shifted by the slot index as GetBattleSlot does.
		/// Both are zero when the button is missing.
		/// </summary>
		void BattleBackTransform(int type_, out Vector3 size_, out Vector3 position_)
		{
			size_ = Vector3.zero;
			position_ = Vector3.zero;

			Transform button = GetSkillSloat(type_);
			if (null == button)
			{
				return;
			}

			BoxCollider box = button.GetComponent<BoxCollider>();
			if (null != box)
			{
				size_ = new Vector3(box.size.x, box.size.y, 0);
			}

			int slotindex = MemManager.GetBattleSlot();
			Vector3 parentvector = MemManager.ParentVector(button.gameObject);
			position_ = new Vector3(parentvector.x - (105 * slotindex), parentvector.y, 0);
		}
	}
}
