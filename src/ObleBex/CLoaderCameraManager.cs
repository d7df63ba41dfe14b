using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Cameras made for the popups that show a 3D model: one looking at the model of a character
	/// popup, and the effect camera of the gacha screen. CameraAllDelete removes them all.
	/// </summary>
	public class CLoaderCameraManager
	{
		public enum CAMERA_LOAD_TYPE
		{
			CharacterPopup,
			CharacterEnchant,
			GaChaEffect,
		}

		private static CLoaderCameraManager MyInstance;

		public static CLoaderCameraManager GetInstance
		{
			get
			{
				if (null == MyInstance)
				{
					MyInstance = new CLoaderCameraManager();
				}
				return MyInstance;
			}
		}

		private List<GameObject> MemCameraList = new List<GameObject>();

		/// <summary>
		/// A camera in front of model_, framing it whole for the popup or closer for the enchant view.
		/// A mercenary (id_ not 0) is framed by its town scale.
		/// </summary>
		public GameObject CameraLoad(CAMERA_LOAD_TYPE type_, GameObject model_, int id_)
		{
			if (null == model_)
			{
				return null;
			}

			float size = 1.0f;
			if (0 != id_)
			{
				CMercenaryBase mercenary = COtherXMLParser.GetInstance.GetMercenaryData(id_);
				if (null != mercenary && 0f < mercenary.MemTownScale)
				{
					size = mercenary.MemTownScale;
				}
			}

			float distance = (CAMERA_LOAD_TYPE.CharacterEnchant == type_) ? 4.0f : 6.0f;
			Vector3 center = model_.transform.position + Vector3.up * (1.0f * size);

			GameObject obj = MakeCamera(type_.ToString() + "Camera");
			obj.transform.position = center + model_.transform.forward * (distance * size);
			obj.transform.LookAt(center);
			return obj;
		}

		/// <summary>
		/// The camera the gacha screen finds by name ("EffectCamera").
		/// </summary>
		public GameObject UICameraLoad(CAMERA_LOAD_TYPE type_)
		{
			return MakeCamera(CAMERA_LOAD_TYPE.GaChaEffect == type_ ? "EffectCamera" : type_.ToString() + "Camera");
		}

		public void CameraAllDelete()
		{
			foreach (GameObject obj in MemCameraList)
			{
				if (null != obj)
				{
					Object.Destroy(obj);
				}
			}
			MemCameraList.Clear();
		}

		private GameObject MakeCamera(string name_)
		{
			GameObject obj = new GameObject(name_);
			Camera cam = obj.AddComponent<Camera>();
			cam.clearFlags = CameraClearFlags.Depth;
			cam.depth = 5;
			MemCameraList.Add(obj);
			return obj;
		}
	}
}
