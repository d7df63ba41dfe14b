/*
 * Walks a character toward positions fed in through InsertMoveData, driving a CharacterController
 * and an AnimationSupport. Each frame Update applies gravity, takes a destination from the queue
 * when idle and moves the controller toward it at that entry's speed. On arrival it snaps the
 * character onto terrain, and it also turns the character toward the travel direction. Idle or
 * running animations switch to wait when no move is active. OkBattleOpen stops all of this by
 * setting MemBattleAction, which nothing in this class clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	public class AnotherPlayerMgr : MonoBehaviour
	{
	    Vector3 MemDestDir = Vector3.zero;
        public Queue<CMovePosData>  MemMovePositionList;
        private bool MemIsMoving;
        private float MemMoveSpeed;
        private float MemMoveDistance;
        private Vector3 MemStartPosition;
        private Vector3 MemDestPosition;
        private CharacterController MemPlayerController;
        private bool MemBattleAction;
        private bool MemIsRotate;
        /// <summary>
        /// Points straight down for the arrival raycast.
        /// </summary>
        Vector3 MemDownDir = new Vector3(0.0f, -1.0f, 0.0f);
        // 중력가속도
        double gravity = 1;
        // 수직속도
        double verticalSpeed = 0.0;

        public AnimationSupport MemAniSupport;

		public class CMovePosData
		{
			public float MemSpeed;
			public Vector3 MemPositon;
			public CMovePosData()
			{
				
			}
			/// <summary>
			/// The Vector2's second coordinate becomes z, and MemPositon gets y = 0.
			/// </summary>
			public CMovePosData(float speed_, Vector2 positon_)
			{
				MemSpeed = speed_;
                MemPositon = new Vector3(positon_.x, 0, positon_.y);
			}
		}
		
		void Awake() 
		{
		    MemIsMoving = false;

            MemMovePositionList = new Queue<CMovePosData>();

            MemPlayerController = gameObject.GetComponent<CharacterController>();
            // The capsule is 3 high and centred 1.5 up, so its bottom sits at the transform's
            // origin.
            MemPlayerController.center = new Vector3(0, 1.5f, 0);
            MemPlayerController.radius = 0.4f;
            MemPlayerController.height = 3f;
			// UpdateMove and OkBattleOpen use MemAniSupport directly, so the character needs one
			// assigned or on a direct child. The first child found is used and set to its wait
			// animation.
			if(null == MemAniSupport)
			{
				for(int i = 0; i < transform.childCount; ++i)
				{
					Transform child_tr = transform.GetChild(i);
					MemAniSupport = child_tr.GetComponent<AnimationSupport>();
					if(null != MemAniSupport)
					{
						MemAniSupport.SetWaitPlay();
						break;
					}
				}
			}
		}
		
		void Update() 
		{
            if (MemBattleAction)
            {
                return;
            }
			this.UpdateMove();
			this.UpdateRotate();
		}

        public void OkBattleOpen(Transform targetObj)
        {
            // Update returns early while this is set, so queued moves and rotation stop. The
            // character turns to face the target and plays Attack01 once here.
            MemBattleAction = true;
            transform.LookAt(targetObj);
            MemAniSupport.Push("Attack01");
        }
        
        
        /// <summary>
        /// 이동명령 처리
        /// 서버에서 받은 포지션 이동명령 데이터로 캐릭 이동 시킴
        /// </summary>
        void UpdateMove()
        {
            ApplyGravity();
            if (!MemIsMoving)
            {
                // The loop starts a move only for an entry whose horizontal distance fits in one
                // frame's step or that is the last one queued. Setting MemIsMoving does not end
                // the loop, so later entries overwrite earlier ones. Breaking at a farther entry
                // while more are queued leaves MemIsMoving false, so the next idle frame dequeues
                // again. Example: a speed of 5 and a 0.02 s frame give a step of 0.1.
                while (0 < MemMovePositionList.Count)
                {
                    CMovePosData pos = MemMovePositionList.Dequeue();
                    MemMoveSpeed = pos.MemSpeed;
                    MemStartPosition = transform.position;
                    MemDestPosition = pos.MemPositon;
                    MemDestDir = MemDestPosition - MemStartPosition;
                    MemDestDir.y = 0;
                    if ((MemMoveSpeed * Time.deltaTime) < MemDestDir.magnitude)
                    {
                        if (0 < MemMovePositionList.Count)
                        {
                            break;
                        }
                    }
                    MemDestDir.Normalize();
                    MemMoveDistance = 0;
                    MemIsMoving = true;
                    MemIsRotate = true;
                }
            }
            
            if(MemAniSupport.MemState == AnimationSupport.eAnimationState.BATTLEEND ||
                MemAniSupport.MemState == AnimationSupport.eAnimationState.RUN)
            {
                if (!MemIsMoving && MemAniSupport.MemState != AnimationSupport.eAnimationState.DIE)
                {
                    MemAniSupport.SetWaitPlay();
                }  
            }

            if (MemIsMoving)
            {
                // The direction is normalized before y is zeroed. When start and destination
                // differ in height, its horizontal part is shorter than one and each step covers
                // less than MemMoveSpeed times the frame time.
                Vector3 direction = (MemDestPosition - MemStartPosition).normalized;
                direction.y = 0;
                // Arrival is judged on accumulated step lengths, not on the controller's actual
                // position. From (0,0,0) to (3,0,4) is 5, so at 0.1 per frame the move ends after
                // 50 frames wherever collisions left the character.
                float distance = Vector3.Distance(MemDestPosition, MemStartPosition);
                
                float move_distance = MemMoveSpeed * Time.deltaTime;
                
                MemMoveDistance += move_distance;
                
                if (MemAniSupport.MemState != AnimationSupport.eAnimationState.RUN)
                {
                    MemAniSupport.SetRunPlay();
                }
                
                if (distance - MemMoveDistance <= move_distance)
                {
                    move_distance = distance - MemMoveDistance;
                }

                // The accumulated vertical speed is added to y before the multiply below, so the
                // fall part is scaled again by MemMoveSpeed and the frame time.
                Vector3 dir = new Vector3(direction.x,
                    direction.y + (float)(verticalSpeed * Time.deltaTime), direction.z);
                
                MemPlayerController.Move(dir * MemMoveSpeed * Time.deltaTime);

                if (distance <= MemMoveDistance)
                {
                    // The destination is re-placed by a ray cast down from height 500 over 1000
                    // units against the TerrainB layer. Without a hit, the character is put at the
                    // destination with y set to 50.
                    MemDestPosition.y = 50f;
                    RaycastHit hitInfo;
                    Ray rayDown = new Ray(new Vector3(MemDestPosition.x, 500, MemDestPosition.z), MemDownDir);
                    
                    if (Physics.Raycast(rayDown, out hitInfo, 1000f, 1 << LayerMask.NameToLayer("TerrainB")))
                    {
                        this.transform.position = hitInfo.point;
                    }
                    else
                    {
                        this.transform.position = MemDestPosition;
                    }

                    // Clearing state here lets the next idle frame take a new queue entry.
                    MemMoveDistance = 0;
                    this.MemStartPosition = Vector3.zero;
                    this.MemDestPosition = Vector3.zero;
                    MemIsMoving = false;
                }
            }
		}
        
        private void ApplyGravity()
        {
            verticalSpeed -= gravity * Time.deltaTime;
        }
		
        /// <summary>
        /// 회전연산
        /// </summary>
		void UpdateRotate()
		{
			if(false == MemIsRotate)
			{
				return;
			}

            Vector3 newDirection = transform.forward;
        
            float turningRate = 20;
            // Turns at most 20 × 100 = 2000 degrees per second, converted to radians per frame.
            if (MemDestDir != Vector3.zero)
            {
                newDirection = Vector3.RotateTowards(newDirection, MemDestDir,
                    turningRate * 100f * Mathf.Deg2Rad * Time.deltaTime, 1000); 
                newDirection = newDirection.normalized;
            }

            transform.rotation = Quaternion.LookRotation(newDirection);    
            // Unity's Vector3 equality is approximate, so turning stops once the facing is within
            // a tiny tolerance of MemDestDir and then snaps to it exactly.
            if (newDirection.normalized == MemDestDir)
            {
                MemIsRotate = false;
                transform.rotation = Quaternion.LookRotation(MemDestDir);
            }
		}
		
		public void InsertMoveData(CMovePosData updateMoveData_)
		{
			MemMovePositionList.Enqueue(updateMoveData_);
		}
		/// <summary>
		/// Drops all queued moves and the current move. The character stays where it is, and any
		/// turn in progress carries on.
		/// </summary>
		public void ClearMoveData()
		{
		    MemMoveDistance = 0;
            MemStartPosition = Vector3.zero;
            MemDestPosition = Vector3.zero;

            MemIsMoving = false;
		    MemMovePositionList.Clear();
		}
	}
}
