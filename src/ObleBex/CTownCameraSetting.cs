using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The town camera: follows the local player from behind and above. The NPC talk window turns it
	/// off while its own camera works and keeps the camera's settings here (MemCullMask ... MemRot)
	/// to put them back.
	/// </summary>
	public class CTownCameraSetting : MonoBehaviour
	{
		private static readonly Vector3 OFFSET = new Vector3(0f, 9.0f, -11.0f);
		private const float FOLLOW_SPEED = 5.0f;

		public int MemCullMask;
		public float MemFov;
		public float MemNear;
		public float MemFar;
		public float MemDepth;
		public Vector3 MemPos;
		public Quaternion MemRot;

		void Start()
		{
			Transform player = Player();
			if (null != player)
			{
				transform.position = player.position + OFFSET;
				transform.LookAt(player.position + Vector3.up);
			}
		}

		void LateUpdate()
		{
			Transform player = Player();
			if (null == player)
			{
				return;
			}

			Vector3 dest = player.position + OFFSET;
			transform.position = Vector3.Lerp(transform.position, dest, Mathf.Clamp01(FOLLOW_SPEED * Time.deltaTime));
			transform.LookAt(player.position + Vector3.up);
		}

		private static Transform Player()
		{
			CZoneObject me = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID);
			return (null != me && null != me.MemGameObject) ? me.MemGameObject.transform : null;
		}
	}
}
