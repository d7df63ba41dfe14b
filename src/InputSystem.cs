/*
 * Drives the local player each frame: it reads a virtual joystick, turns the stick into a
 * camera-relative direction and a smoothed speed, moves the CharacterController, snaps the player
 * onto the terrain below and switches between run and idle animations when the movement state
 * changes. Trigger callbacks record which NPC the player stands next to in MemInNpcID, and Update
 * opens the NPC talk window when a pick lands on that NPC's root object. Path-following from the
 * auto-move manager takes over from the stick: while it reports an A* path, IsMoving reports true
 * and the speed is not smoothed here. Once OkBattleOpen has run, Update stops before any movement.
 */
using UnityEngine;
using System.Collections.Generic;
using ObleBex;

public class InputSystem : MonoBehaviour
{
	/// <summary>
	/// Picker polled at the start of every Update; OnTriggerStay starts it, and the transform it
	/// returns is matched against the recorded NPC.
	/// </summary>
	private CPicking MemPicking = new CPicking();
	public CTestControler MemMoveJoystic;
	/// <summary>
	/// Unit facing direction, turned gradually toward the stick target rather than set to it.
	/// </summary>
	public Vector3 moveDirection = Vector3.zero;
	public double moveSpeed = 0;
	private double speedSmoothing = 10.0f;
	private float rotateSpeed = 500.0f;
	public bool MemIsBattleOpen = false;
	/// <summary>
	/// Set by OkBattleOpen; while true, Update returns right after the auto-move update, so
	/// movement, ground snapping and animation switching are all skipped.
	/// </summary>
	private bool MemIsBattleOpenAction = false;
	
	public CharacterController PlayerController;

	/// <summary>
	/// Last animation state sent, so SetRunPlay and SetWaitTwoPlay are called only when IsMoving
	/// changes.
	/// </summary>
	private bool MemMoveStart = false;  // prev move true;
	
	public AnimationSupport MemMyAniSupt = null;
	
	/// <summary>
	/// Key of the NPC whose trigger the player is inside; 0 means none, set in OnTriggerStay and
	/// cleared in OnTriggerExit.
	/// </summary>
	public ulong MemInNpcID;
	
	void Awake()
	{
		// for AutoMoveManager.
		CEvtMsgManager.SetFucEventEffect(CAutoMoveManager.GetInstance.EvtMessageRecive);

		// Layer의 충돌을 검사대상에서 제외한다( 발사체가 캐릭터,NPC와의 충돌)
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Trigger"), LayerMask.NameToLayer("NPC"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Trigger"), LayerMask.NameToLayer("Monster"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Trigger"), LayerMask.NameToLayer("AnotherPlayer"));

		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("NPC"), LayerMask.NameToLayer("NPC"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("NPC"), LayerMask.NameToLayer("Monster"));
		
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Monster"), LayerMask.NameToLayer("Monster"));

		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("AnotherPlayer"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Monster"), LayerMask.NameToLayer("AnotherPlayer"));
		
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Terrain"), LayerMask.NameToLayer("NPC"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Terrain"), LayerMask.NameToLayer("Monster"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Terrain"), LayerMask.NameToLayer("AnotherPlayer"));
		
		// Cached for Update, which returns before moving if no controller is attached.
		PlayerController = GetComponent<CharacterController>();
		
		// Start from the object's current facing so the first RotateTowards turns from where the
		// player already looks.
		moveDirection = transform.TransformDirection(Vector3.forward);
	}

	void Start ()
	{
		MemIsBattleOpen = false;
		MemIsBattleOpenAction = false;
	}

	/// <summary>
	/// An active A* path counts as moving whatever the stick says; with no joystick yet or an
	/// action trigger running, the speed is also zeroed as a side effect.
	/// </summary>
	bool IsMoving()
	{
		if (true == CAutoMoveManager.GetInstance.IsAStar())
		{
			return (true);
		}

		if (null == MemMoveJoystic ||
			true == CTriggerManager.GetInstance.IsActionTrigger())
		{
			moveSpeed = 0;
			return (false);
		}
		
		return 0f < MemMoveJoystic.MemPosition.magnitude;
	}
	
	void UpdateSmoothedMovementDirection()
	{
		if (null == CGameCameraManager.GetInstance.MemCurrentCamera)
		{
			return;
		}

		Transform cameraTransform	= CGameCameraManager.GetInstance.MemCurrentCamera.transform;
		Vector3 v					= cameraTransform.TransformDirection(Vector3.forward);
		v.y							= 0f;
		v							= v.normalized;
		
		// Camera forward rotated 90 degrees about Y; for v = (0,0,1) this gives (1,0,0).
		Vector3 right = new Vector3(v.z, 0, -v.x);
		
		// The joystick is looked up lazily from the bottom-left UI window; until that window and
		// its button exist, the method returns and the speed keeps its previous value.
		if (null == MemMoveJoystic)
		{
			GameObject move_object = null;
			
			if (true == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomLeftWin"))
			{
				move_object = ((CNGUIMngr.GetInstance.MemGUIList["MainBottomLeftWin"] as CUI_Controller_Left).MemMoveBtn).gameObject;
			}
			
			if (null == move_object)
			{
				return;
			}
			MemMoveJoystic = move_object.GetComponent<CTestControler>();
		}
		
		Vector2 inputDirection = MemMoveJoystic.MemPosition;
		if (true == CTriggerManager.GetInstance.IsActionTrigger())
		{
			moveSpeed = 0;
			inputDirection = Vector2.zero;
		}
		// Normalizing makes any non-zero stick deflection count as full input, so the target speed
		// below is either 0 or 8.
		inputDirection.Normalize();
		
		if (Vector2.zero != inputDirection)
		{
			CAutoMoveManager.GetInstance.InputMove();
		}
		
		float inputX				= inputDirection.x;
		float inputY				= inputDirection.y;

		// Target direction relative to the camera
		Vector3 targetDirection = inputX * right + inputY * v;
		
		// Smoothly rotate towards the target direction
		if (Vector3.zero != targetDirection)
		{
			// Turn limit is 500 degrees per second, about 8.3 degrees a frame at 60 frames per
			// second; the large magnitude limit keeps the vector's length from being capped.
			moveDirection = Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000);
			moveDirection = moveDirection.normalized;
		}
		
		// Lerp factor is ten times the frame time: at 60 fps about 0.17, so from rest the speed
		// reaches about 1.33 on the first frame toward 8, then keeps closing the gap.
		double curSmooth = speedSmoothing * Time.deltaTime;
		double targetSpeed = Mathf.Min(targetDirection.magnitude, 1.0f);
		targetSpeed *= 8;
		if (false == CAutoMoveManager.GetInstance.IsAStar())
		{
			this.moveSpeed = Mathf.Lerp((float)this.moveSpeed, (float)targetSpeed, (float)curSmooth);
		}
	}

	public void	Update()
	{
		Transform obj = MemPicking.Update();
		
		// Only a pick while inside an NPC trigger matters; the picked transform is walked up to
		// its root so a hit on a child collider still equals the NPC's stored game object.
		if (0 < MemInNpcID && null != obj)
		{
			while (null != obj.parent)
			{
				obj = obj.parent;
			}
			
			if (true == AllObjectManager.GetInstance.MemNPCList.ContainsKey(MemInNpcID))
			{
				if ((null != AllObjectManager.GetInstance.MemNPCList[MemInNpcID].MemGameObject) &&
					(true == AllObjectManager.GetInstance.MemNPCList[MemInNpcID].MemGameObject.Equals(obj.gameObject)))
				{
					if (true == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("NpcTalkWin2"))
					{
						// The window receives the NPC's object code as its data before it is
						// opened.
						CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"].MemData = (int)AllObjectManager.GetInstance.MemNPCList[MemInNpcID].MemObjectData.MemObjectCode;

						CNGUIMngr.GetInstance.OpenGUI("NpcTalkWin2");
					}
				}
			}
		}
		
		// Auto-move is updated before the battle check, so it keeps running after OkBattleOpen.
		CAutoMoveManager.GetInstance.Update();
		
		if (MemIsBattleOpenAction)
		{
			return;
		}

		UpdateSmoothedMovementDirection();
		Vector3 move_diff = moveDirection;
		// Per-frame displacement is unit direction times speed times frame time, e.g. speed 8 at
		// 60 fps moves about 0.13 units.
		move_diff *= Time.deltaTime * (float)moveSpeed;

		if (null == PlayerController)
		{
			return;
		}

		PlayerController.Move(move_diff);

		if (Vector3.zero != moveDirection)
		{
			transform.rotation = Quaternion.LookRotation(moveDirection);
		}

		// --------------------------------------------------------
		// 플레이어 발라운 캐릭 높이 조절.
		// --------------------------------------------------------
		
		RaycastHit TempHit; 
		// Cast straight down from height 500 over 1000 units against the TerrainB layer only and
		// place the player on the hit point; with no hit, the height from the controller move is
		// kept.
		Ray TempRay = new Ray(new Vector3(transform.transform.position.x,
										  500.0f,
										  transform.transform.position.z),
										  new Vector3(0.0f, -1.0f, 0.0f));

		if (true == Physics.Raycast(TempRay,
									out TempHit, 
									1000.0f,
									1 << LayerMask.NameToLayer("TerrainB")))
		{
			transform.transform.position = TempHit.point;
		}
		
		if (null == MemMyAniSupt)
		{
			MemMyAniSupt = transform.GetComponent<AnimationSupport>();
		}
		
		// Animation changes fire only on the edge between moving and stopped, tracked by
		// MemMoveStart.
		if (true == IsMoving() )
		{
			if (false == MemMoveStart)
			{	
				MemMyAniSupt.SetRunPlay();
				MemMoveStart = true;
			}
		}
		else
		{
			if (true == MemMoveStart)
			{	
				MemMyAniSupt.SetWaitTwoPlay();
				MemMoveStart = false;
			}
		}

		CheckPotalObject();
	}

	/// <summary>
	/// Freezes movement in Update, turns the player to face the target and queues the Attack01
	/// animation when the animation component has already been found.
	/// </summary>
	public void OkBattleOpen(Transform targetObj)
	{
		MemIsBattleOpenAction = true;
		transform.LookAt(targetObj);
		if (null != MemMyAniSupt)
		{
			MemMyAniSupt.Push("Attack01");
		}		
	}

	public double GetSpeed()
	{
		return moveSpeed;
	}

	public void InitActionButton()
	{
	}
	
	private void OnTriggerEnter(Collider other)
	{
		// Touching a portal above the player's level only posts a notice, and the search stops at
		// the first such portal.
		List<IMapObject> lpotal = CMapDataManager.GetInstance.FindPotalData();
		foreach (PortalData pdata in lpotal)
		{
			if (pdata.MyObj == other.gameObject)
			{
				if (pdata.Lv > CPlayerManager.GetInstance.MyPlayerData.GetLevel())
				{
					CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(874));
					break;
				}
			}
		}
	}
	
	private void OnTriggerStay(Collider other)
	{
		
		// The first NPC whose object equals the collider is handled; its sign mark becomes 2 on
		// the first pass, so picking is started and MemInNpcID recorded once per stay, not every
		// frame.
		foreach (KeyValuePair<ulong, CZoneObject> Temp in AllObjectManager.GetInstance.MemNPCList)
		{
			if ((null == Temp.Value.MemGameObject) ||
			    (!Temp.Value.MemGameObject.Equals(other.gameObject)))
			{
				continue;
			}

			if (2 != CNpcSignManager.GetInstance.GetSignMark(Temp.Value.MemObjectData.MemID))
			{
				MemPicking.StartPicking("NickName");
				MemInNpcID = Temp.Key;
				CNpcSignManager.GetInstance.CreateSignMark(Temp.Value.MemObjectData.MemID, 2);
			}
			
			break;
		}		
	}
	
	
	private void OnTriggerExit(Collider other)
	{

		foreach (KeyValuePair<ulong, CZoneObject> Temp in AllObjectManager.GetInstance.MemNPCList)
		{
			CZoneObject Zone = Temp.Value;
			if ((null == Zone) ||
			    (null == Zone.MemGameObject) ||
			    (!Zone.MemGameObject.Equals(other.gameObject)))
			{
				continue;
			}

			// Leaving an NPC clears the recorded NPC, its mark of 2 and the sign manager's old
			// state, then returns.
			MemInNpcID = 0;
			CNpcSignManager.GetInstance.CloerSignMark(Temp.Value.MemObjectData.MemID, 2);
			CNpcSignManager.GetInstance.MemOldNpcState = 0;
			return;
		}
		
		foreach (EventObjData pdata in CMapDataManager.GetInstance.MemObjDB["EventObjData"])
		{
			if (pdata.MyObj == other.gameObject)
			{
				break;
			}
		}
	}

	void CheckPotalObject()
	{
	}
}
