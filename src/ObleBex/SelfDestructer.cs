using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Destroys its object after selfDestructTime seconds, or after the length of the object's
	/// animation clip when useDefaultAnimClipTime is set.
	/// </summary>
	public class SelfDestructer : MonoBehaviour
	{
		public float selfDestructTime = 2.0f;
		public bool useDefaultAnimClipTime = false;

		private float MemTime = 0.0f;

		/// <summary>
		/// Seconds the object lives.
		/// </summary>
		public float GetSelfTime()
		{
			if (useDefaultAnimClipTime)
			{
				Animation ani = GetComponent<Animation>();
				if (null != ani && null != ani.clip)
				{
					return ani.clip.length;
				}
			}
			return selfDestructTime;
		}

		void Update()
		{
			MemTime += Time.deltaTime;
			if (GetSelfTime() <= MemTime)
			{
				Destroy(gameObject);
			}
		}
	}
}
