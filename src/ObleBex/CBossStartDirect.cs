/*
 * Plays a boss-entrance camera sequence on the object this script is attached to, which takes over
 * from the main game camera for its duration. Start copies the main camera's culling mask onto
 * this camera and blanks the main one, and ObjectSetting supplies the boss and arms the sequence.
 * Update then steps through four phases: fade, zoom in, the boss's appear animation, and zoom out.
 * MemDeltaTime is the one timer shared by all phases; each phase resets it to zero when it
 * finishes, and the next phase reads zero as its first frame. ZoomOut hands rendering back to the
 * main camera and sets MemDirectEnd.
 */
using UnityEngine;

namespace ObleBex
{
	public class CBossStartDirect : MonoBehaviour
	{
		/// <summary>
		/// Phase lengths in seconds, compared against the accumulated frame time in MemDeltaTime.
		/// </summary>
		private const float FADE_IN_OUT_TIME = 1.0f;
		private const float ZOOM_IN_TIME = 0.4f;
		private const float ZOOM_OUT_TIME = 0.3f;

		public GameObject MemDirectCamera;		//ボス演出で使うカメラ
		private GameObject MemTarget = null;	//演出を適応したいボスキャラ

		public string MemBossName = string.Empty;

		/// <summary>
		/// Restored to the main camera at the end of ZoomOut, so the main camera's mask is changed
		/// only between Start and that point.
		/// </summary>
		private int    MemMainCulling = 0;	//メインカメラのcullingMaskを覚えておくための物
		public  bool   MemDirectEnd   = false;	//演出が終わったフラグ
		private bool   MemUpdateFlag  = false;
		public  bool   MemUiStartFlag = false;	//ＵＩフラグ

		private float MemDeltaTime = 0.0f;

		private Vector3 MemInDistance = Vector3.zero;	
		private Vector3 MemOutDistance = Vector3.zero;
		/// <summary>
		/// Total offset from the camera's start position to the framing point, fixed when
		/// ObjectSetting runs; CameraZoomIn covers it in ZOOM_IN_TIME.
		/// </summary>
		private Vector3 MemSecMove = Vector3.zero;

		private Vector3 MemOutEuler = Vector3.zero;
		private Vector3 MemMovePos = Vector3.zero;
		private Vector3 MemMoveEuler = Vector3.zero;

		/// <summary>
		/// Current phase index for Update, from 0 to 3.
		/// </summary>
		private int MemDirectCount = 0;

		private float MemFov     = 0.0f;	//カメラの元々のfov
		private float MemOutFov  = 0.0f;	//演出の最後に差分をとるための変数
		private float MemMoveFov = 0.0f;	//動かすfov

		void Start()
		{

			gameObject.name = "DirectCamera";		//名前変更

			MemDirectCamera = gameObject;

			MemMainCulling = CGameCameraManager.GetInstance.MemCurrentCamera.cullingMask;//待避
			// Zeroing the main camera's mask while this camera takes its layers keeps each layer
			// drawn only once during the sequence.
			CGameCameraManager.GetInstance.MemCurrentCamera.cullingMask = 0;
			MemDirectCamera.camera.cullingMask = MemMainCulling;

			CNickNameManager.GetInstance.GetCamera().SetActive(false);

			MemFov = CGameCameraManager.GetInstance.MemCurrentCamera.fieldOfView;
		}

		/// <summary>
		/// Does nothing on a null target, so Update stays idle until a valid boss is given;
		/// MemDirectCamera must already be set by Start.
		/// </summary>
		public void ObjectSetting(GameObject target_)
		{
			if (target_ != null)
			{
				MemTarget = target_;

				// The framing point is 1.7 units above and 7.3 units along +z from the boss.
				MemInDistance.x = target_.transform.position.x;			//目的地設定
				MemInDistance.y = target_.transform.position.y + 1.7f;
				MemInDistance.z = target_.transform.position.z + 7.3f;

				MemSecMove.x = MemInDistance.x - MemDirectCamera.transform.position.x;		//移動距離
				MemSecMove.y = MemInDistance.y - MemDirectCamera.transform.position.y;
				MemSecMove.z = MemInDistance.z - MemDirectCamera.transform.position.z;

				MemUpdateFlag = true;
			}
		}

		void Update()
		{
			if (MemUpdateFlag)
			{

				// Each phase returns true on its finishing frame, so the next phase begins on the
				// following frame.
				switch (MemDirectCount)
				{
					case 0:		//フェードイン・フェードアウト

						if (FadeInOut())
						{
							MemDirectCount = 1;
						}
						break;

					case 1:		//カメラ移動

						if (CameraZoomIn())
						{
							MemDirectCount = 2;
						}
						break;

					case 2:		//モンスターアニメーション
						if (BossAnimation())
						{
							MemDirectCount = 3;
						}
						break;

					case 3:
						if (ZoomOut())
						{

							// Runs once, because clearing MemUpdateFlag stops Update.
							CNickNameManager.GetInstance.GetCamera().SetActive(true);
							MemUpdateFlag = false;
						}
						break;
				}
			}
		}

		//フェード演出
		private bool FadeInOut()
		{
			// A zero timer marks the first frame of this phase, so the fade and effect calls run
			// only once.
			if (MemDeltaTime == 0.0f)
			{
				CNGUIMngr.GetInstance.EffectOnOff(true);
				CFadeInOutManager.GetInstance.FadeOut();
			}

			MemDeltaTime += Time.deltaTime;

			if (MemDeltaTime >= FADE_IN_OUT_TIME)
			{
				
				// After one second the fade is reversed and the fade object removed; the battle UI
				// start call and MemUiStartFlag follow at this same point.
				CFadeInOutManager.GetInstance.FadeIn();
				CFadeInOutManager.GetInstance.Delete();
				
				MemDeltaTime = 0.0f;

				CNGUIMngr.GetInstance.BossStartDirect(eBattleUiHide.START);
				MemUiStartFlag = true;

				return true;
			}

			return false;
		}

		//ズームイン
		private bool CameraZoomIn()
		{
			// The offset is split evenly over time: for a z offset of 4 and a 0.02 s frame, the
			// step is 4 / 0.4 * 0.02 = 0.2, so about 20 frames.
			MemMovePos.x = MemDirectCamera.transform.position.x + ((MemSecMove.x / ZOOM_IN_TIME) * Time.deltaTime);
			MemMovePos.y = MemDirectCamera.transform.position.y + ((MemSecMove.y / ZOOM_IN_TIME) * Time.deltaTime);
			MemMovePos.z = MemDirectCamera.transform.position.z + ((MemSecMove.z / ZOOM_IN_TIME) * Time.deltaTime);
			MemDirectCamera.transform.position = MemMovePos;

			MemDeltaTime += Time.deltaTime;

			if (MemDeltaTime >= ZOOM_IN_TIME)
			{
				
				MemDeltaTime = 0.0f;

				return true;
			}

			return false;
		}

		//ボスアニメーション
		private bool BossAnimation()
		{
			// The animation and the sound start only on the phase's first frame.
			if (MemDeltaTime == 0.0f)
			{
				MemTarget.GetComponent<Animation>().Play("Appear");

				Soundmanager soundMng_ = GameObject.Find("SoundManager").GetComponent<Soundmanager>();
				if (soundMng_ != null)
				{
					string mainstr_ = MemBossName.ToUpper();		//全て大文字に変換
					// The sound key keeps MemBossName but with its first letter upper-cased, for
					// example "dragon" gives "Mon_Dragon_Skill".
					string halfstr_ = mainstr_[0] + MemBossName.Substring(1, MemBossName.Length - 1);	//１文字以降を取得
					soundMng_.OneShotPlay("Mon_" + halfstr_ + "_Skill");
				}
			}

			MemDeltaTime += Time.deltaTime;

			// The phase lasts as long as the "Appear" clip; "Wait" plays afterwards only if the
			// boss has that clip.
			if (MemDeltaTime > MemTarget.GetComponent<Animation>()["Appear"].length)
			{
				if (MemTarget.GetComponent<Animation>()["Wait"] != null)
				{
					MemTarget.GetComponent<Animation>().Play("Wait");
				}

				// Sets a yaw of 180 degrees so the camera faces back along -z toward the boss.
				MemDirectCamera.camera.transform.eulerAngles = new Vector3(0.0f,180.0f,0.0f);		//カメラをキャラの方に振り向かせる

				MemDeltaTime = 0.0f;

				return true;
			}

			return false;
		}

		//ズームアウト
		private bool ZoomOut()
		{
			if (MemDeltaTime == 0.0f)
			{
				CNGUIMngr.GetInstance.BossStartDirect(eBattleUiHide.END);
				CNGUIMngr.GetInstance.EffectOnOff(false);

				// The differences to the main camera are taken once, from wherever the zoom-in
				// left this camera.
				MemOutDistance = MemDirectCamera.transform.position - CGameCameraManager.GetInstance.MemCurrentCamera.transform.position;		//移動距離取得
				MemOutEuler = MemDirectCamera.transform.eulerAngles - CGameCameraManager.GetInstance.MemCurrentCamera.transform.eulerAngles;	//角度
				MemOutFov = MemDirectCamera.camera.fieldOfView - CGameCameraManager.GetInstance.MemCurrentCamera.fieldOfView;					//fovの差を取る
				MemMovePos = Vector3.zero;

			}

			MemDeltaTime += Time.deltaTime;

			if (MemDeltaTime < ZOOM_OUT_TIME)
			{
				// Each frame subtracts its share of the difference, so over 0.3 s the camera moves
				// toward the main camera's position, angles and FOV.
				MemMovePos = MemDirectCamera.transform.position - ((MemOutDistance / ZOOM_OUT_TIME) * Time.deltaTime);		//ズームアウト
				MemMoveEuler = MemDirectCamera.transform.eulerAngles - ((MemOutEuler / ZOOM_OUT_TIME) * Time.deltaTime);		//角度を戻す
				MemMoveFov = MemDirectCamera.camera.fieldOfView - ((MemOutFov / ZOOM_OUT_TIME) * Time.deltaTime);				//fovを戻す

				MemDirectCamera.transform.position = MemMovePos;
				MemDirectCamera.transform.eulerAngles = MemMoveEuler;
				MemDirectCamera.camera.fieldOfView = MemMoveFov;
			}
			else if (MemDeltaTime >= ZOOM_OUT_TIME)
			{
				// The final frame snaps position and angles exactly onto the main camera, which
				// absorbs the leftover error from frame timing.
				MemDirectCamera.transform.position = CGameCameraManager.GetInstance.MemCurrentCamera.transform.position;
				MemDirectCamera.transform.eulerAngles = CGameCameraManager.GetInstance.MemCurrentCamera.transform.eulerAngles;//オイラーも合わせる

				CGameCameraManager.GetInstance.MemCurrentCamera.cullingMask = MemMainCulling;
				// Returning the main mask and emptying this camera's mask hands all drawing back
				// to the main camera.
				MemDirectCamera.camera.depth = -10.0f;
				MemDirectCamera.camera.cullingMask = 0;

				MemDirectEnd = true;

				return true;
			}

			return false;
		}
	}
}
