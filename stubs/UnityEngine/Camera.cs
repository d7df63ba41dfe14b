// Stand-in for the game engine's Camera (headless; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Nothing is drawn; it keeps its settings and maps between world and screen points with its
	// projection.
	public class Camera : Behaviour
	{
		static readonly List<Camera> s_Cameras = new List<Camera>();

		internal override void OnEngineAttach() { s_Cameras.Add(this); }
		internal override void OnEngineDetach() { s_Cameras.Remove(this); }

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in s_Cameras)
				{
					if (c.IsActive && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		// The enabled cameras of active objects.
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Camera c in s_Cameras)
				{
					if (c.IsActive) list.Add(c);
				}
				return list.ToArray();
			}
		}

		bool IsActive { get { return !m_Destroyed && enabled && !gameObject.m_IsAsset && gameObject.activeInHierarchy; } }

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public float aspect
		{
			get
			{
				Rect p = pixelRect;
				return p.height > 0f ? p.width / p.height : 1f;
			}
		}

		float TanHalfFov { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// x, y in pixels; z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect p = pixelRect;
			return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float sx, sy;
			if (orthographic)
			{
				sx = local.x / (orthographicSize * aspect);
				sy = local.y / orthographicSize;
			}
			else
			{
				float z = Math.Abs(local.z) < 1E-6f ? 1E-6f : local.z;
				sx = local.x / (z * TanHalfFov * aspect);
				sy = local.y / (z * TanHalfFov);
			}
			return new Vector3(sx * 0.5f + 0.5f, sy * 0.5f + 0.5f, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float sx = position.x * 2f - 1f, sy = position.y * 2f - 1f;
			Vector3 local = orthographic
				? new Vector3(sx * orthographicSize * aspect, sy * orthographicSize, position.z)
				: new Vector3(sx * TanHalfFov * aspect * position.z, sy * TanHalfFov * position.z, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}
	}
}
