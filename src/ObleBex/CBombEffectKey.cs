using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Sits on the bomb item's effect prefab; the effect's animation event calls EvtTextKeyBomb
	/// when the bomb goes off, which sends ITEM_BUMB to the running battle.
	/// </summary>
	public class CBombEffectKey : MonoBehaviour
	{
		public static event CBattleManager.FucEvtRecvMessage MemUIEvtRecvMessage;

		void EvtTextKeyBomb(string parameter_)
		{
			if (null != MemUIEvtRecvMessage)
			{
				MemUIEvtRecvMessage(eEVT_BATTLE.ITEM_BUMB, parameter_, null, null);
			}
		}
	}
}
