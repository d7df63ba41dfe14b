using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Label colours of the item grades (COwnItem.MemGrade): normal white, magic blue, rare orange
	/// and legend purple, the same tints the popups use as colour tags.
	/// </summary>
	public class ItemGradeFontColor
	{
		public Color GetItemGradeColor(int grade_)
		{
			switch (grade_)
			{
				case (int)eItemGrade.MAGIC:
					return new Color(0.369f, 0.62f, 1f, 1f);
				case (int)eItemGrade.RARE:
					return new Color(1f, 0.635f, 0.278f, 1f);
				case (int)eItemGrade.LEGEND:
					return new Color(0.651f, 0.235f, 1f, 1f);
				default:
					return new Color(1f, 1f, 1f, 1f);
			}
		}

		/// <summary>
		/// A dark shade of the same tint for the label outline.
		/// </summary>
		public Color GetItemGradeOutLineColor(int grade_)
		{
			switch (grade_)
			{
				case (int)eItemGrade.MAGIC:
					return new Color(0.043f, 0.141f, 0.361f, 1f);
				case (int)eItemGrade.RARE:
					return new Color(0.361f, 0.173f, 0f, 1f);
				case (int)eItemGrade.LEGEND:
					return new Color(0.212f, 0.039f, 0.361f, 1f);
				default:
					return new Color(0.125f, 0.125f, 0.125f, 1f);
			}
		}
	}
}
