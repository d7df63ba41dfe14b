/*
 * Holds one owned card's slot, enchant level, cost and revival deadline, and turns the time left
 * before revival into a price string.
 */
namespace ObleBex
{
	public class CCardBaseData
	{
		public ulong ID;
		
		public ushort Code;
		public ushort Slot;
		public byte Enchant; //0 ~ 15

		public ushort AttackType;
		public byte BuffType; // 0:None, 1:Buff, 2:Debuf
		public ushort Cost; //카드코스트

		public float revivaltime; //부활시간.

		public byte inserttype_;
		public ulong cubbyholetime_;
		
        public string GetRevivalSum()
        {
            // abc is the seconds left before revival. Each started block of 300 seconds costs 500.
            // For example, 650 seconds gives min=2 and sec=50, which rounds up to 3 × 500,
            // returning "1500".
            float abc = this.revivaltime - UnityEngine.Time.time;
            int min = (int)(abc / 300);
            int sec = (int)(abc % 300);
            return ((sec > 0 ? min + 1 : min) * 500).ToString();
        }
	}
}
