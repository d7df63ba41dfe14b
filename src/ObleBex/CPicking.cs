using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Picks a world object by tapping: StartPicking names the layer that can be picked, and Update
	/// returns the transform hit under a tap that ended this frame (null otherwise). Clear stops it.
	/// </summary>
	public class CPicking
	{
		private const float PICK_DISTANCE = 1000.0f;

		private bool MemPicking = false;
		private int MemLayerMask = 0;

		public void StartPicking(string layer_)
		{
			int layer = LayerMask.NameToLayer(layer_);
			MemPicking = 0 <= layer;
			MemLayerMask = MemPicking ? (1 << layer) : 0;
		}

		public void Clear()
		{
			MemPicking = false;
			MemLayerMask = 0;
		}

		public Transform Update()
		{
			if (false == MemPicking)
			{
				return null;
			}

			Vector3 point;
			if (0 < Input.touchCount)
			{
				Touch touch = Input.GetTouch(0);
				if (TouchPhase.Ended != touch.phase)
				{
					return null;
				}
				point = touch.position;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				point = Input.mousePosition;
			}
			else
			{
				return null;
			}

			Camera cam = CGameCameraManager.GetInstance.MemCurrentCamera;
			if (null == cam)
			{
				cam = Camera.main;
			}
			if (null == cam)
			{
				return null;
			}

			RaycastHit hit;
			if (Physics.Raycast(cam.ScreenPointToRay(point), out hit, PICK_DISTANCE, MemLayerMask))
			{
				return hit.transform;
			}
			return null;
		}
	}
}
