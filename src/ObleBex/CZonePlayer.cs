/*
 * Builds and rebuilds the scene object for another user's character. CreateObject picks the weapon
 * and armor model names from the equipped items and asks the character loader for a town model. It
 * wraps the model in an AnotherPlayer root with a controller, a player component and a shadow, and
 * places it on TerrainB. It then starts the death or wait animation and raises the shared town
 * model count, which DestroyObject lowers again. ChangeObject repeats the same build with model
 * names passed in, and CreateGhost builds a root with a ghost visual instead of a loaded model.
 * Each of the three builds requires the Ready state and sets it to End.
 */
using UnityEngine;

namespace ObleBex
{
   /// <summary>
   /// 다른 사용자 정보
   /// </summary>
   public class CZonePlayer : CZoneObject
   {
      public int MemNowMember = 0; // 현재 맵안에 들어와있는인원수
               
      public CZonePlayer()
      {
         
      }

      public override bool CreateObject( )
      {
         if ( MemObjectData == null ) return false;
         if ( MemCreateObjectState != eCreatObjectState.Ready ) return false;

         CPlayerCharacter pdata = MemObjectData as CPlayerCharacter;

         string strarmor = string.Empty;
         string strweapon = string.Empty;

         // If several items share a slot, the last one wins. Unknown codes and items that are not
         // CEquipItem are skipped, leaving that name empty.
         foreach(_stObjectItemData data_ in pdata.equipitemdata_)
         {
            CBaseItem item_ = COtherXMLParser.GetInstance.GetItemData ( (int)(data_.itemcode_ ) ) ;
            
            if ( null != item_ )
            {
               CEquipItem item__ = item_ as CEquipItem ;
               if ( null != item__ )
               {
                  if ( item__.MemEquipPart == CBaseItem.eEquipType.WEAPON )
                  {
                     strweapon = item__.MemItem3DName ;
                  }
                  else if ( item__.MemEquipPart == CBaseItem.eEquipType.ARMOR )
                  {
                     strarmor = item__.MemItem3DName ;
                  }
               }
            }
         }

         // Empty armor or weapon names are passed to the loader as they are.
         GameObject ret = CLoadCharacterManager.GetInstace.GetUserCharacter( pdata.MemObjectCode , strarmor, strweapon, eWorldType.TOWN);

         if( ret == null )
         {
            return false;
         }

         MemGameObject = new GameObject( "AnotherPlayer" );
         MemGameObject.layer = LayerMask.NameToLayer( "AnotherPlayer" );
         CharacterController collider = MemGameObject.AddComponent< CharacterController >();
         collider.center = new Vector3( 0f , 1f , 0f );        

         CPlayerComponent comp = MemGameObject.AddComponent< CPlayerComponent >();
         
         CLoaderCharacter.GetInstance.AddShadow( MemGameObject );

         ret.transform.parent = MemGameObject.transform;

         SetLayer( MemGameObject , MemGameObject.layer );

         // This probe starts at height 30 and reaches 100 units down, so terrain above 30 is not
         // found and the stored position is used.
         Ray clickPoint = new Ray( new Vector3( MemCurrentPosition.x , 30.0f , MemCurrentPosition.z ), new Vector3( 0 , -1 , 0 ) );
         RaycastHit hit;

         if ( Physics.Raycast( clickPoint , out hit , 100.0f, 1 << LayerMask.NameToLayer( "TerrainB" ) ) )
         {
            MemGameObject.transform.position = hit.point;
         }
         else
         {
            MemGameObject.transform.position = MemCurrentPosition;
         }
                  
         MemGameObject.transform.forward = MemForward;
         MemAnimationSupport = ret.GetComponent<AnimationSupport>();

         CNpcSignManager.GetInstance.CreateNickName(pdata.MemID);
         ret.AddComponent< AnimationEventKey >();
         MemCreateObjectState = eCreatObjectState.End;

         // Only DIED gets its own animation. Any other state calls SetWaitTwoPlay.
         switch ( MemObjectData.MemAction )
         {
             case eACTION_STATE.DIED:
                 {
                     MemAnimationSupport.Push( "Died" );
                 }
                 break;
             default:
                 {
                     MemAnimationSupport.SetWaitTwoPlay();
                 }
                 break;
         }
         // This increment pairs with the decrement in DestroyObject. ChangeObject and CreateGhost
         // do not change the count.
         AllObjectManager.GetInstance.SetTownModelCount(AllObjectManager.GetInstance.GetTownModelCount() + 1);
         return true;
         
         
      }

       public override bool DestroyObject()
       {
         AllObjectManager.GetInstance.SetTownModelCount(AllObjectManager.GetInstance.GetTownModelCount() - 1);
         return base.DestroyObject();
       }

      /// <summary>
      /// 캐릭터 장비 교체하기
      /// </summary>
      public bool ChangeObject( string armor_, string weapon_ )
      {
          // ChangeObject needs the Ready state just as CreateObject does. Since a successful build
          // sets End, the state must be Ready again before equipment is swapped.
          if ( MemObjectData == null ) return false;
          if ( MemCreateObjectState != eCreatObjectState.Ready ) return false;

          CPlayerCharacter pdata = MemObjectData as CPlayerCharacter;

          string strarmor = armor_;
          string strweapon = weapon_;         
               
        

          GameObject ret = CLoadCharacterManager.GetInstace.GetUserCharacter(pdata.MemObjectCode, strarmor, strweapon, eWorldType.TOWN);

          if (ret == null)
          {
              return false;
          }

          // Builds the root the same way CreateObject does, but with the caller's model names and
          // no equipment lookup.
          MemGameObject = new GameObject("AnotherPlayer");
          MemGameObject.layer = LayerMask.NameToLayer("AnotherPlayer");
          CharacterController collider = MemGameObject.AddComponent<CharacterController>();
          collider.center = new Vector3(0f, 1f, 0f);

          CPlayerComponent comp = MemGameObject.AddComponent<CPlayerComponent>();

          CLoaderCharacter.GetInstance.AddShadow(MemGameObject);

          ret.transform.parent = MemGameObject.transform;

          SetLayer(MemGameObject, MemGameObject.layer);

          Ray clickPoint = new Ray(new Vector3(MemCurrentPosition.x, 30.0f, MemCurrentPosition.z), new Vector3(0, -1, 0));
          RaycastHit hit;

          if (Physics.Raycast(clickPoint, out hit, 100.0f, 1 << LayerMask.NameToLayer("TerrainB")))
          {
              MemGameObject.transform.position = hit.point;
          }
          else
          {
              MemGameObject.transform.position = MemCurrentPosition;
          }

          MemGameObject.transform.forward = MemForward;
          MemAnimationSupport = ret.GetComponent<AnimationSupport>();

          CNpcSignManager.GetInstance.CreateNickName(pdata.MemID);

          ret.AddComponent<AnimationEventKey>();
          MemCreateObjectState = eCreatObjectState.End;

          switch (MemObjectData.MemAction)
          {
              case eACTION_STATE.DIED:
                  {
                      MemAnimationSupport.Push("Died");
                  }
                  break;
              default:
                  {
                      MemAnimationSupport.SetWaitTwoPlay();
                  }
                  break;
          }
          return true;   
      }

      public bool CreateGhost()
      {
          if (MemObjectData == null) return false;
          if (MemCreateObjectState != eCreatObjectState.Ready) return false;

          MemGameObject = new GameObject("AnotherPlayer");
          MemGameObject.layer = LayerMask.NameToLayer("AnotherPlayer");
          CharacterController collider = MemGameObject.AddComponent<CharacterController>();
          collider.center = new Vector3(0f, 1f, 0f);

          CPlayerComponent comp = MemGameObject.AddComponent<CPlayerComponent>();

          // The object code is passed as the ghost's type, and no character model is loaded.
          CLoaderCharacter.GetInstance.AddGhost(MemGameObject, (int)MemObjectData.MemObjectCode);
          MemShadow = CLoaderCharacter.GetInstance.AddShadow(MemGameObject);

          Ray clickPoint = new Ray(new Vector3(MemCurrentPosition.x, 500.0f, MemCurrentPosition.z), new Vector3(0, -1, 0));
          RaycastHit hit;

          // This probe uses the 500/1000 range, unlike the other two builds in this file.
          if (Physics.Raycast(clickPoint, out hit, 1000.0f, 1 << LayerMask.NameToLayer("TerrainB")))
          {
              MemGameObject.transform.position = hit.point;
          }
          else
          {
              MemGameObject.transform.position = MemCurrentPosition;
          }
          
          MemGameObject.transform.forward = MemForward;

          SetLayer(MemGameObject, MemGameObject.layer);
          CNpcSignManager.GetInstance.CreateNickName(MemObjectData.MemID);
          MemNickOpen = false;
          // The load state is set straight to the weapon-loaded value, because no weapon load
          // takes place here.
          MemCharacterLoadState = eCharacterLoadState.Weapon_Load_Success;
          MemCreateObjectState = eCreatObjectState.End;          

          return true;
      }
   }//public class CZonePlayer : CZoneObject
}//namespace ObleBex
