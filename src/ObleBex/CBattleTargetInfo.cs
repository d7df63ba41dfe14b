namespace ObleBex
{
	/// <summary>
	/// One target of an attack: the unit and what the attack's hit cues have done to it so far
	/// (hits counted, the last miss roll, whether the death shake already ran).
	/// </summary>
	public class CBattleTargetInfo
	{
		public CZoneBattle MemBattleObject;
		public int MemHitCount;
		public bool MemIsMiss;
		public bool MemDiedCheckForCameraShake;

		public CBattleTargetInfo(CZoneBattle battleobject_, float targetdepth_)
		{
			MemBattleObject = battleobject_;
			MemHitCount = 0;
			MemIsMiss = false;
			MemDiedCheckForCameraShake = false;
		}

		public void Clear()
		{
			MemBattleObject = null;
			MemHitCount = 0;
			MemIsMiss = false;
			MemDiedCheckForCameraShake = false;
		}
	}
}
