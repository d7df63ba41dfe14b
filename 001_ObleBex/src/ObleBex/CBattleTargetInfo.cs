namespace ObleBex
{
	/// <summary>
	/// One target of an attack: the unit, how far back it stands in the formation, and what the
	/// attack's hit cues have done to it so far (hits counted, the last miss roll, whether the
	/// death shake already ran).
	/// </summary>
	public class CBattleTargetInfo
	{
		public CZoneBattle MemBattleObject;
		public float MemTargetDepth;
		public int MemHitCount;
		public bool MemIsMiss;
		public bool MemDiedCheckForCameraShake;

		public CBattleTargetInfo(CZoneBattle battleobject_, float targetdepth_)
		{
			MemBattleObject = battleobject_;
			MemTargetDepth = targetdepth_;
			MemHitCount = 0;
			MemIsMiss = false;
			MemDiedCheckForCameraShake = false;
		}

		public void Clear()
		{
			MemBattleObject = null;
			MemTargetDepth = 0.0f;
			MemHitCount = 0;
			MemIsMiss = false;
			MemDiedCheckForCameraShake = false;
		}
	}
}
