/*
 * Pins a GUI image over the world object whose id is MemID. Each Update resolves and caches that
 * object's "Dummy_ID" child through AllObjectManager. It then projects the dummy to screen pixels
 * with the game camera and converts them into the local space of the parent's orthographic camera.
 * The image stays hidden until an active dummy has been found and positioned.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
	public class CMacroImage : MonoBehaviour 
	{
		public Transform MemDummyID;
		public uint MemID = 0;

		Dictionary<uint, Transform> ObjectID = new Dictionary<uint, Transform>();
		// Use this for initialization
		void Start () 
		{
			gameObject.renderer.enabled = false;
			transform.eulerAngles = new Vector3 (0, 0, 0);
			transform.localScale = new Vector3(3f, 3f, 0f);
			gameObject.layer = LayerMask.NameToLayer("GUI");
		}
		
		// Update is called once per frame
		void Update () 
		{		    
			// Child 0 is shown each frame, then hidden again while no dummy is known; the root
			// renderer stays off from Start until a position has been computed.
			gameObject.transform.GetChild(0).renderer.enabled = true;

			if (null == MemDummyID)
			{
				gameObject.transform.GetChild(0).renderer.enabled = false; 
			}


			// The lookup is retried every frame until the target exists and is active. A destroyed
			// cached Transform compares equal to null in Unity, which also triggers a new lookup.
			if (ObjectID.ContainsKey(MemID) == false || ObjectID[MemID] == null )
			{

				if( AllObjectManager.GetInstance.MemObjectList.ContainsKey(MemID) == false ) { return; }

				GameObject _GameObject = AllObjectManager.GetInstance.MemObjectList[ MemID ].MemGameObject;
				
				if( _GameObject == null || _GameObject.activeSelf == false ) { return; }

				ObjectID[MemID] = CGUIPrefabManager.GetInstance.FindChildALL(_GameObject.transform, "Dummy_ID");
				
				MemDummyID	= ObjectID[MemID];
			}	

			if (ObjectID.ContainsKey(MemID) && null != MemDummyID && MemDummyID.gameObject.activeSelf )
			{
				Vector3 position = CGameCameraManager.GetInstance.MemCurrentCamera.WorldToScreenPoint(new Vector3(MemDummyID.position.x, MemDummyID.position.y, MemDummyID.position.z));
				float posx = 1.0f / Screen.width;
				float posy = 1.0f / Screen.height;
				
				if( transform.parent == null ) 
					return;
				float cameraOrthographicSize = transform.parent.camera.orthographicSize;
				
				float resolution = (float)Screen.width / (float)Screen.height;
				
				// Pixels are first scaled to 0..1, then mapped to the orthographic extents: x
				// spans ±aspect*size and y spans ±size. Example: at 1280x720 with size 1, pixel x
				// 640 gives 0.5*1.78*2 - 1.78 + 10 = 10.
				transform.localPosition = new Vector3 (posx * position.x * resolution*cameraOrthographicSize*2 - resolution*cameraOrthographicSize + 10,
				                                       posy * position.y * cameraOrthographicSize*2 - cameraOrthographicSize + 40, 4000.0f);

				gameObject.renderer.enabled = true;

			}

			
		}
	}
}
