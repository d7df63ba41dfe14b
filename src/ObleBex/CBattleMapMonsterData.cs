using UnityEngine;

namespace ObleBex
{
	#region Map Monster 정보
	/// <summary>
	/// Plain stat record for one monster on a battle map; it has no logic, so whatever fills it
	/// owns the units and ranges of each field.
	/// </summary>
	public class CBattleMapMonsterData
	{
		public int    MonsterID;			// 몬스터ID

		public int    MonsterDropItem;	// 몬스터가 아이템을 넘겨준다.

		public int    MonsterEXP;
		public int    MonsterDropMoney;

		public byte   MonsterIsBoss;
		public int    MonsterBattleGrop;

		// 몬스터 기본 능력치
		public int    MonsterHp;
		public int    MonsterAttack;
		public int    MonsterDefense;
		public float  MonsterIncreaseAct;	// 공격속도(에너지 차는 시간)
		public ushort MonsterMissProb;      // 명중률(회피율)
		public byte   MonsterAttributeValue;// 속성
		public float  MonsterScale;			// 크기
		public byte   MonsterScaleType;		// 크기 보정
	}
	#endregion
}
