using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The boss death direct, added to a copy of the game camera. It zooms in on the dying boss,
	/// waits for its death animation and zooms back out to the game camera; MemDirectEnd is then
	/// set (the battle waits for it on the object named "DieCamera") and the copy removes itself a
	/// moment later.
	/// </summary>
	public class CBossDieDirect : MonoBehaviour
	{
		private const float ZOOM_IN_TIME = 0.4f;
		private const float DIE_WAIT_TIME = 1.5f;
		private const float ZOOM_OUT_TIME = 0.3f;
		private const float DESTROY_TIME = 1.0f;

		public bool MemDirectEnd = false;

		private GameObject MemTarget = null;
		private Camera MemDirectCamera = null;
		private int MemMainCulling = 0;
		private int MemDirectCount = -1;
		private float MemDeltaTime = 0.0f;
		private Vector3 MemStartPosition = Vector3.zero;
		private Vector3 MemInPosition = Vector3.zero;

		void Awake()
		{
			gameObject.name = "DieCamera";
			MemDirectCamera = GetComponent<Camera>();
		}

		/// <summary>
		/// Starts the direct on target_, the dying boss. A null target leaves it idle.
		/// </summary>
		public void ObjectSetting(GameObject target_)
		{
			if (null == target_)
			{
				return;
			}

			MemTarget = target_;

			// The camera goes to a spot 1.7 above the boss and 7.3 in front of it.
			MemInPosition = new Vector3(target_.transform.position.x, target_.transform.position.y + 1.7f, target_.transform.position.z + 7.3f);
			MemStartPosition = transform.position;

			Camera maincamera = CGameCameraManager.GetInstance.MemCurrentCamera;
			if (null != maincamera && null != MemDirectCamera)
			{
				// Only this camera draws the scene until the direct ends.
				MemMainCulling = maincamera.cullingMask;
				maincamera.cullingMask = 0;
				MemDirectCamera.cullingMask = MemMainCulling;
			}

			MemDeltaTime = 0.0f;
			MemDirectCount = 0;
		}

		void Update()
		{
			if (MemDirectEnd)
			{
				MemDeltaTime += Time.deltaTime;
				if (DESTROY_TIME <= MemDeltaTime)
				{
					Destroy(gameObject);
				}
				return;
			}

			switch (MemDirectCount)
			{
				case 0:
					if (ZoomIn())
					{
						MemDirectCount = 1;
					}
					break;
				case 1:
					if (WaitDie())
					{
						MemDirectCount = 2;
					}
					break;
				case 2:
					if (ZoomOut())
					{
						End();
					}
					break;
			}
		}

		private bool ZoomIn()
		{
			MemDeltaTime += Time.deltaTime;
			float ratio = Mathf.Min(1.0f, MemDeltaTime / ZOOM_IN_TIME);
			transform.position = MemStartPosition + ((MemInPosition - MemStartPosition) * ratio);
			if (null != MemTarget)
			{
				transform.LookAt(MemTarget.transform.position + (Vector3.up * 1.0f));
			}

			if (ZOOM_IN_TIME <= MemDeltaTime)
			{
				MemDeltaTime = 0.0f;
				return true;
			}
			return false;
		}

		private bool WaitDie()
		{
			MemDeltaTime += Time.deltaTime;

			float waittime = DIE_WAIT_TIME;
			if (null != MemTarget)
			{
				Animation ani = MemTarget.GetComponentInChildren<Animation>();
				if (null != ani && null != ani["Die"])
				{
					waittime = ani["Die"].length;
				}
			}

			if (waittime <= MemDeltaTime)
			{
				MemDeltaTime = 0.0f;
				MemStartPosition = transform.position;
				return true;
			}
			return false;
		}

		private bool ZoomOut()
		{
			Camera maincamera = CGameCameraManager.GetInstance.MemCurrentCamera;
			if (null == maincamera)
			{
				return true;
			}

			MemDeltaTime += Time.deltaTime;
			float ratio = Mathf.Min(1.0f, MemDeltaTime / ZOOM_OUT_TIME);
			transform.position = MemStartPosition + ((maincamera.transform.position - MemStartPosition) * ratio);

			if (ZOOM_OUT_TIME <= MemDeltaTime)
			{
				transform.position = maincamera.transform.position;
				transform.rotation = maincamera.transform.rotation;
				return true;
			}
			return false;
		}

		private void End()
		{
			Camera maincamera = CGameCameraManager.GetInstance.MemCurrentCamera;
			if (null != maincamera)
			{
				maincamera.cullingMask = MemMainCulling;
			}

			if (null != MemDirectCamera)
			{
				MemDirectCamera.cullingMask = 0;
				MemDirectCamera.depth = -10.0f;
			}

			MemDeltaTime = 0.0f;
			MemDirectEnd = true;
		}
	}
}
