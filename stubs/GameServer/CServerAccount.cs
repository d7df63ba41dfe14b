// Stand-in for the game server: one account, made on its first login, and its characters.
using System.Collections.Generic;

namespace GameServer
{
	public class CServerAccount
	{
		public uint MemAccountPk;
		// The login id; the client keeps it as its unique code.
		public string MemId = string.Empty;
		// The platform account linked to it (X2G_AC_INTERLOCK_REQ), empty while none is.
		public string MemInterlockId = string.Empty;
		// The language code last chosen (X2G_AC_LANGUAGE_CHANGE_REQ), empty while none is.
		public string MemLanguage = string.Empty;
		// The coupons used by this account (X2G_WD_USE_COUPON_REQ).
		public List<string> MemUsedCoupons = new List<string>();
		public List<CServerCharacter> MemCharacters = new List<CServerCharacter>();

		public CServerCharacter FindCharacter(uint charpk_)
		{
			return MemCharacters.Find(p => p.MemCharPk == charpk_);
		}

		public CServerCharacter FindSlot(byte slot_)
		{
			return MemCharacters.Find(p => p.MemSlot == slot_);
		}
	}
}
