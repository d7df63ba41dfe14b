/*
 * Builds the scene object for a monster, but only once the shared static load flag is set and the
 * object is in the Ready state. It looks up the monster's name in the loaded map monster list and
 * fetches model settings by object code. The model loader then instantiates the model. The model
 * is wrapped in a new "Monster" root and given the Monster or Boss layer from the map info table.
 * It is then dropped onto the TerrainB surface, and a monster that is already dead is switched to
 * its death animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
   public class CZoneMonster : CZoneObject
   {
       /// <summary>
       /// The data object is created here, so Data and the null check in CreateObject see a
       /// CMonster from the start.
       /// </summary>
       public CZoneMonster()
       {
           MemObjectData = new CMonster();
       }

       /// <summary>
       /// Returns null if MemObjectData has been replaced by an object that is not a CMonster.
       /// </summary>
       public CMonster Data 
      { 
          get
          {
              return MemObjectData as CMonster;
          }
             
         
      }

      public override bool CreateObject( GameObject createobject_ )
      {
         CBaseObject data = MemObjectData;

         // MemIsObjectLoad is static and shared by all zone objects. CZoneMyPlayer.CreateObject
         // and SetIsLoaded set it, so monsters are not built until it is true.
         if ( false == MemIsObjectLoad )
         {
               return false;
         }

         if (data == null) return false;
         if (MemCreateObjectState != eCreatObjectState.Ready) return false;

         string name = string.Empty;

         List< IMapObject > mapobjects = CMapDataManager.GetInstance.FindLoadMonster();

         if (null != mapobjects)
         {
            // There is no break, so if several entries share the code, the last one's name is
            // used. An empty name means no model is loaded and the method returns false.
            foreach (MonsterData data_ in mapobjects)
            {
               if (data_.ID == data.MemObjectCode)
               {
                  name = data_.Name;
               }
            }
         }

         GameObject inner = null;

         if (name != string.Empty)
         {
            CMonsterData monsterdata = COtherXMLParser.GetInstance.GetMonsterData(data.MemObjectCode);
         
            if (monsterdata != null)
            {
                inner = CLoaderMonster.GetInstance.ProcGameObjConfig(monsterdata.MemCreateName, monsterdata.MemMaterial, monsterdata.MemScale);
            }
         }

         if( null == inner )
         {
            return false;
         }

         List<IMapObject> monstermapinfo_ = CMapDataManager.GetInstance.FindMonsterInfoData();

         // When there is no map info, the Monster layer and an empty display name are used.
         if ( null == monstermapinfo_ )
         {
            monstermapinfo_ = new List<IMapObject>();
         }

         string monstername = string.Empty;
         string layer = "Monster";
         foreach( MonsterMapInfoData data_ in monstermapinfo_ )
         {
            if ( data_.MonsterID == MemObjectData.MemObjectCode )
            {
               monstername = data_.Name;
               // Entries with a Type of 20000 or more go on the Boss layer. The first entry whose
               // MonsterID matches decides.
               if ( 20000 <= data_.Type )
               {
                  layer = "Boss";
               }
               break;
            }
         }

         inner.AddComponent< AnimationEventKey >();

         MemGameObject = new GameObject( "Monster" );

         inner.transform.parent = MemGameObject.transform;
         
         inner.layer = LayerMask.NameToLayer( layer );
         MemGameObject.layer = LayerMask.NameToLayer(layer);
         SetLayer( MemGameObject , MemGameObject.layer );

         CharacterController comp = MemGameObject.AddComponent< CharacterController >();

         MemShadow = CLoaderCharacter.GetInstance.AddShadow(MemGameObject);
         if (null != MemShadow)
         {
             MemShadow.layer = LayerMask.NameToLayer(layer);
         }


         // The probe starts 500 units up, reaches 1000 units down and hits only the TerrainB
         // layer. On a miss, the stored position is used as it is.
         Ray clickPoint = new Ray( new Vector3( MemCurrentPosition.x , 500.0f , MemCurrentPosition.z ) , new Vector3( 0 , -1 , 0 ) );
         RaycastHit hit;

         if ( Physics.Raycast( clickPoint , out hit , 1000.0f, 1 << LayerMask.NameToLayer( "TerrainB" ) ) )
         {
            MemGameObject.transform.position = hit.point;
         }
         else
         {
            MemGameObject.transform.position = MemCurrentPosition;
         }
         MemGameObject.transform.forward = MemForward;
         
         // The state is marked End before the animation step, so a second CreateObject call fails
         // the Ready check.
         MemCreateObjectState = eCreatObjectState.End;
         MemAnimationSupport = MemGameObject.GetComponentInChildren< AnimationSupport >();
         MemGameObject.name = MemObjectData.MemID.ToString();
         if ( null != MemAnimationSupport )
         {
            switch ( MemObjectData.MemAction )
            {
               case eACTION_STATE.DIED:
                  // A dead monster has its controller disabled and plays Died. Any other action
                  // leaves the default animation alone.
                  comp.enabled = false;
                  MemAnimationSupport.Push( "Died" );
                  break;
            }
         }
         MemObjectData.MemNickName = monstername;

         return true;
      }  
   
     
   }//public class CZoneMonster : CZoneObject
}//namespace ObleBex
