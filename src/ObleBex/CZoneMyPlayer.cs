/*
 * Sets up the locally controlled player's scene object and the systems tied to it. CreateObject
 * moves the given object and all its children to the Player layer, snaps the character onto
 * TerrainB, adds its controller and restores its facing. It turns a pending death or revival into
 * an animation and a new action state, then attaches input, navigation and the town camera setup.
 * After that it announces the character through the event manager and applies a buff in two zone
 * types. Finally it creates the nickname and sets the shared load flag that CZoneMonster waits
 * for.
 */
using System;
using UnityEngine;

namespace ObleBex
{
    public class CZoneMyPlayer : CZonePlayer
   {
      public CZoneMyPlayer()
      {
         
      }
      /// <summary>
      /// Writes the static flag shared by all zone objects, so it also controls whether monsters
      /// may build.
      /// </summary>
      public static void SetIsLoaded(bool isloaded)
      {
          MemIsObjectLoad = isloaded;
      }
      public override bool CreateObject( GameObject createobject_ )
      {
         createobject_.layer = LayerMask.NameToLayer( "Player" );
         createobject_.tag = "Player";
         // The true argument includes inactive children, so hidden parts also end up on the Player
         // layer.
         Transform[] transforms = createobject_.GetComponentsInChildren< Transform> (true);
         foreach(Transform data in transforms)
         {
            data.gameObject.layer = LayerMask.NameToLayer( "Player" );
         }

         // SetRayPosition positions MemGameObject, so that field must already hold the character
         // when CreateObject runs.
         SetRayPosition();

         // A zero vector is not a usable facing, so the current rotation is kept in that case.
         if ( Vector3.zero != MemForward )
         {
            MemGameObject.transform.forward = MemForward;
         }

         if ( null != MemAnimationSupport )
         {
            switch ( MemObjectData.MemAction )
            {
               case eACTION_STATE.DIED :
                  {
                     MemAnimationSupport.Push( "Died" );
                     // A dead player has Died queued and is moved to REVIVAL, and a notice is
                     // posted. The next CreateObject then takes the REVIVAL branch and returns the
                     // player to WAIT.
                     MemObjectData.MemAction = eACTION_STATE.REVIVAL;                     
                     CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(449));
                     CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData(1083) + COtherGameTextXml.GetInstance.GetGameTextData(449), string.Empty, CHAT_TYPE.eChat_Type_Notice);
                     // The chat view is redrawn only when the whisper view is not the current one.
                     if(CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                     {
                         CChatManager.GetInstance.RenderChatting(0);
                     }
                  }
                  break;
               case eACTION_STATE.REVIVAL :
                  {
                     MemAnimationSupport.SetWaitPlay();
                     MemObjectData.MemAction = eACTION_STATE.WAIT;
                  }
                  break;
               default:
                  {
                     MemAnimationSupport.SetWaitPlay();
                  }
                  break;
            }
         }

         SetMainCamera();

         CEvtMsgManager.EvtMessageRecive( CEvtMsgManager.eEVENT_MEAAGE_ID.CREATE_MY_CHARATER , MemGameObject, null);

         CMyCharacter data_ = MemObjectData as CMyCharacter;

         // Zone types 3 and 4 turn on buff 0 when the character is created.
         if(3 == CMapDataManager.GetInstance.MemZone.Type || 4 == CMapDataManager.GetInstance.MemZone.Type)
         {
             CTriggerManager.GetInstance.SetBuff( 0 , true );
         }
         
         


         CNpcSignManager.GetInstance.CreateNickName(data_.MemID);
         CZoneObject.MemIsObjectLoad = true;

         MemNickOpen = false;
         return true;
      }

      public override bool DestroyObject()
      {
          return base.DestroyObject();
      }

      protected override void SetMainCamera()
      {
         // Input and navigation are added only when InputSystem is missing. An object that already
         // has it keeps its existing agent and speed.
         InputSystem input = MemGameObject.GetComponent< InputSystem>();
         if ( null == input )
         {
            input = MemGameObject.AddComponent< InputSystem >();
            // If an agent already exists, moveSpeed is left alone and no agent settings are
            // applied.
            if ( null == MemGameObject.GetComponent<NavMeshAgent>() )
            {
               //배이스 setting                                 
               input.moveSpeed = 0f;

               NavMeshAgent setting = MemGameObject.AddComponent< NavMeshAgent >();
               setting.baseOffset = -1.0f;
               setting.radius = 0.1f;
               setting.height = 0.1f;
               setting.speed = 8f;
               setting.acceleration = 30f;
            }
         }

         // Without a current camera, the input setup above still stands but no camera components
         // change.
         if ( null == CGameCameraManager.GetInstance.MemCurrentCamera )
         {
            return;
         }
         CCameraZoom zoom = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponent< CCameraZoom >();
         
         if ( null != zoom)
         {
            MonoBehaviour.Destroy( zoom );
         }

         CTownCameraSetting setting_ = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponent< CTownCameraSetting >();
         if ( null == setting_ )
         {
            setting_ = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.AddComponent< CTownCameraSetting >();
         }
         else
         {
            // Unity's Destroy takes effect at the end of the frame, so the old and new
            // CTownCameraSetting exist together briefly. The new one starts fresh for this
            // character.
            MonoBehaviour.Destroy( setting_ );
            setting_ = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.AddComponent< CTownCameraSetting >();
         }

         
      }

      private void SetSoundListener()
      {
         // Reuses an existing SoundListener in the scene if there is one, otherwise creates one.
         // It then parents the listener at the character's origin.
         GameObject go = GameObject.Find("SoundListener");
         if (null == go)
         {
            go = new GameObject();
            go.name = "SoundListener";
            go.AddComponent<AudioListener>();
         }
         
         go.GetComponent<AudioListener>().enabled = true;
         
         go.gameObject.transform.parent = MemGameObject.gameObject.transform;
         go.transform.localPosition = new Vector3( 0f , 0f , 0f );
         // The rotation is built directly from quaternion components: the character's local x, z
         // and w, with 180 as y.
         go.transform.rotation = new Quaternion( MemGameObject.transform.localRotation.x , 180 , MemGameObject.transform.localRotation.z , MemGameObject.transform.localRotation.w );
      }


      private void SetRayPosition()
      {
          Vector3 HeroPosition = MemCurrentPosition;
          Ray clickPoint = new Ray(new Vector3(HeroPosition.x, 500f, HeroPosition.z), new Vector3(0, -1, 0));


          // Searches for terrain near the start point. Each miss adds (ForwardMax, LeftRightMax)
          // to the previous probe position, and ForwardMax steps from -5 to 4 before LeftRightMax
          // advances. For example, the first miss moves the probe by (-5, -5) and the second by a
          // further (-4, -5). After 100 misses LeftRightMax reaches 5 and the search stops.
          float ForwardMax = -5;
          float LeftRightMax = -5;
          RaycastHit hit;

          while (false == Physics.Raycast(clickPoint, out hit, 1000.0f, 1 << LayerMask.NameToLayer("TerrainB")))
          {
              HeroPosition.x += ForwardMax;
              HeroPosition.z += LeftRightMax;
              clickPoint = new Ray(new Vector3(HeroPosition.x, 500f, HeroPosition.z), new Vector3(0, -1, 0));

              ForwardMax += 1;

              if (ForwardMax >= 5)
              {
                  ForwardMax = -5;
                  LeftRightMax += 1;
              }

              if (LeftRightMax >= 5)
              {
                  // The fallback point is one unit below the stored position, so the +1 below puts
                  // the character back at its original height.
                  hit.point = MemCurrentPosition - Vector3.up;
                  break;
              }
          }

          // Places the root one unit above the hit point; the controller's center is also at y =
          // 1.
          MemGameObject.transform.position = new Vector3(hit.point.x, hit.point.y + 1, hit.point.z);

          CharacterController collider = MemGameObject.AddComponent<CharacterController>();
          collider.center = new Vector3(0f, 1f, 0f);          
          collider.slopeLimit = 100.0f;
          collider.stepOffset = 10.0f;
          collider.radius = 0.5f;
          collider.height = 2f;
          // stepOffset is assigned twice, and this value of 1 is the one that remains.
          collider.stepOffset = 1f;
      }
   }//public class CZoneMyPlayer : CZonePlayer
}//namespace ObleBex
