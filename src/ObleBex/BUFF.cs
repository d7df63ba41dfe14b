namespace ObleBex
{
	public class BUFF
	{
		/// <summary>
		/// Buff targets, compared with a passive skill's MemTargetTeam.
		/// </summary>
		public class E_TARGET
		{
			public const CPassiveSkill.eTargetTeam ALLY = CPassiveSkill.eTargetTeam.PLAYER;
		}
	}
}
