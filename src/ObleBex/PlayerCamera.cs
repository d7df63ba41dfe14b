/*
 * Keeps a camera behind and above a target at a fixed yaw taken from its starting rotation. Each
 * LateUpdate finds the clear distance behind the target with a raycast, smooths the current
 * distance toward it, computes a goal point behind the target raised by height plus zoom, and
 * moves the camera with ApplyPositionDamping before SetUpRotation aims it down at the target.
 * SetTarget derives the centre and head offsets from the target's collider, and distance, height
 * and fZoomInoutValue together set how far and how high the camera sits.
 */
using UnityEngine;

namespace ObleBex
{
	public class PlayerCamera : MonoBehaviour {
		
		public Transform target;
			
		public float distance = 10.0f;
		public float height = 10.0f;
		
		public float smoothLag = 0.25f;
		
		public float maxSpeed = 10.0f;
		public float snapLag = 0.3f;
		public float clampHeadPositionScreenSpace = 1.0f;
		
		public LayerMask lineOfSightMask = 0;
		
		Vector3 headOffset = Vector3.zero;
		Vector3 centerOffset = Vector3.zero;
		Vector3 velocity = Vector3.zero;
		float targetHeight = 100000.0f;
		float targetX = 100000.0f;
		float targetZ = 100000.0f;
		float closerRadius = 0.2f;
			

		public float fZoomInoutMax = 4.0f;
		public float fZoomInoutMin = -8.5f;
		public float fZoomInoutSpeed = 0.5f;			// 휠당 이동량.			
		
		/// <summary>
		/// Inspector height and distance captured in Start and restored by SetStartPosition.
		/// </summary>
		private float startDistance;
		private float startHeight;
		private float fZoomInoutValue = 0.0f;
		
		public float xSpeed = 8f;
		private float x = 0;
			private float currentDistance = 10.0f;
			private float distanceVelocity = 0.0f;
		
		void	Awake()
		{
			SetTarget(target);
		}

		void Start ()
		{
			startHeight = height;
			startDistance = distance;
			
			Vector3 angles = transform.eulerAngles;
			// The orbit yaw used by LateUpdate is read once from the starting rotation.
			x = angles.y;
			
			currentDistance = distance;
			
			if (rigidbody)
				rigidbody.freezeRotation = true;
		}
		
		void	SetStartPosition()
		{
			height = startHeight;
			distance = startDistance;
		}

		void	SetBattlePositon()
		{
			height = 10.0f;
			distance = 10.0f;
			fZoomInoutValue = 0.0f;
		}
		
		public void SetTarget(Transform pTarket)
		{
			if (null == pTarket)
			{
				return;
			}
			target = pTarket;
			
			// Without a collider the offsets keep their previous values, zero at first.
			Collider targetCollider = target.collider;
			if (targetCollider)
			{
				centerOffset = targetCollider.bounds.center - target.position;
				headOffset = centerOffset;
				headOffset.y = targetCollider.bounds.max.y - target.position.y;
			}
		}
		
		void Update()
		{
		}
			
		float	GetMaxDistaneSpeed()
		{
			// E.g. maxSpeed 10, distance 10 and zoom 0 give 10 / 10 * 10 = 10.
			return maxSpeed / (distance + fZoomInoutValue) * 10.0f;
		}
	
		float GetMaxHeightSpeed()
		{
			return maxSpeed / (height + fZoomInoutValue) * 10.0f;
		}
		
		/// <summary>
		/// Runs in LateUpdate so the target's movement for the frame has already been applied.
		/// </summary>
		void LateUpdate ()
		{
			if (null == target)
			{
				return;
			}
			
			Quaternion camYRotation = Quaternion.Euler(0, x, 0);
			
			Vector3 targetCenter = target.position + centerOffset;
			
			Vector3 direction = (camYRotation * -Vector3.forward);
			
			float temp2 = ExAdjustLineOfSight(targetCenter, direction);

			
			currentDistance = Mathf.SmoothDamp(currentDistance,
											   temp2,
											   ref distanceVelocity,
											   smoothLag,
											   maxSpeed);

			Vector3 position = target.position + headOffset;
			targetHeight = targetCenter.y + height + fZoomInoutValue;
			targetX = targetCenter.x + direction.x * currentDistance;
			targetZ = targetCenter.z + direction.z * currentDistance;						
			ApplyPositionDamping(new Vector3(targetX, targetHeight, targetZ));
			
			SetUpRotation(targetCenter, position);
		}
		
		Vector3 AdjustLineOfSight( Vector3 newPosition, Vector3 target)
		{
			RaycastHit hit;
			if (Physics.Linecast(target, newPosition, out hit, lineOfSightMask.value))
			{
				velocity = Vector3.zero;
				return hit.point;
			}
			else
			{
				return newPosition;
			}
		}
		
		float	ExAdjustLineOfSight( Vector3 target, Vector3 direction)
		{
			RaycastHit hitInfo;
			hitInfo = new RaycastHit();
						
			if (Physics.Raycast(target, direction, out hitInfo, distance + fZoomInoutValue, lineOfSightMask.value))
			{
				// Stops 0.2 units short of the hit; with distance 10, zoom 0 and a wall 6 units
				// behind the target, the result is 5.8.
				return hitInfo.distance - closerRadius;
			}
			else
			{
				return distance + fZoomInoutValue;
			}

		}

		void ApplyPositionDamping (Vector3 targetCenter)
		{
			Vector3 position = transform.position;
		
			Vector3 diffVector = position - targetCenter;
			diffVector.y = 0;
			diffVector = diffVector.normalized;
			Vector3 temp5 = diffVector * (distance + fZoomInoutValue);
			Vector3 targetPos = temp5 + targetCenter;

			Vector3 myVec = new Vector3();
						
			myVec.x = Mathf.SmoothDamp(position.x, targetPos.x, ref velocity.x, smoothLag, maxSpeed);
			myVec.z = Mathf.SmoothDamp(position.z, targetPos.z, ref velocity.z, smoothLag, maxSpeed);
			myVec.y = Mathf.SmoothDamp(position.y, targetCenter.y, ref velocity.y, smoothLag, maxSpeed);
															

			// A blocker between the goal and the smoothed point pulls the point to the hit and
			// zeroes the smoothing velocity.
			myVec = AdjustLineOfSight(myVec, targetCenter);
			// Only the smoothed height is kept: x and z are set straight to the goal, so
			// horizontal movement is not damped.
			transform.position = new Vector3(targetCenter.x, myVec.y, targetCenter.z);

		}
		
		void SetUpRotation(Vector3 centerPos, Vector3 headPos)
		{
			Vector3 cameraPos = transform.position;
			
			Vector3 temp = centerPos - cameraPos;
			Quaternion yRotation = Quaternion.LookRotation(new Vector3(temp.x, 0, temp.z));

			// yRotation Camera Turning
			
			Vector3 relUp = Vector3.forward * (distance + fZoomInoutValue) + Vector3.down * (height + fZoomInoutValue);
			// relUp sets the downward pitch; with distance 10, height 10 and zoom 0 it is
			// (0,-10,10), a 45 degree look down.
			transform.rotation = yRotation * Quaternion.LookRotation(relUp);
			
			// xRotation( baseObject의 tilt
			Ray centerRay = camera.ViewportPointToRay(new Vector3(0.5f, 0.5f,1));
			Ray topRay = camera.ViewportPointToRay(new Vector3(0.5f, clampHeadPositionScreenSpace,1));
			
			Vector3 centerRayPos = centerRay.GetPoint(distance);
			Vector3 topRayPos = topRay.GetPoint(distance);
			
			float centerToTopAngle = Vector3.Angle(centerRay.direction, topRay.direction);
			
			float heightToAngle = centerToTopAngle / (centerRayPos.y - topRayPos.y);
			
			// Degrees per unit of height between the two rays, scaled by how far the centre-ray
			// point sits above the target centre; the camera tilts up only by the part beyond the
			// centre-to-top angle.
			float extraLookAngle = heightToAngle * (centerRayPos.y - centerPos.y);
			if (extraLookAngle < centerToTopAngle)
			{
				extraLookAngle = 0;
			}
			else
			{
				extraLookAngle = extraLookAngle - centerToTopAngle;
				transform.rotation *= Quaternion.Euler(-extraLookAngle, 0, 0);
			}
		}
		
		float AngleDistance ( float a, float b  ) {
			
			// Both angles are wrapped into 0..360 and subtracted without taking the shorter way
			// round, so 350 and 10 give 340.
			a = Mathf.Repeat( a, 360 );
			b = Mathf.Repeat(b, 360);
			
			return Mathf.Abs( b - a );
		}
		
		
		 
		static float ClampAngle ( float angle, float min, float max  ) {
			
			// Only one 360 step is removed before clamping, e.g. 370 becomes 10 before Clamp.
			if ( angle < -360 )
				angle += 360;
			if ( angle > 360 )
				angle -= 360;
				
			return Mathf.Clamp (angle, min, max);
		}
	}
}
