/*
 * Builds the scene object for a non-player character from two map tables. The NPC object list
 * gives a model name for the object code, and the NPC info list, matched on that name, gives a
 * fixed placement. The loaded model is wrapped in a root named after the nickname and given the
 * NPC layer, a zero-size controller, a shadow and a 5-unit trigger sphere. The NPC is then placed,
 * registered by ID in the shared NPC list and set to its wait animation. Finally it raises an
 * NPC_CREATE event and replaces the nickname with the one from the info table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
   /// <summary>
   /// Npc 정보
   /// </summary>
   public class CZoneNpc : CZoneObject
   {
       public CZoneNpc()
       {
           
       }

      public override bool CreateObject()
      {
         CBaseObject data = MemObjectData;

         if (data == null) return false;
         if (MemCreateObjectState != eCreatObjectState.Ready) return false;

         string strfontname = string.Empty;

         List<IMapObject> npc_ = CMapDataManager.GetInstance.FindNpc();
         List<IMapObject> npcinfo_ = CMapDataManager.GetInstance.FindNpcInfo();

         if (null != npc_)
         {
            // There is no break, so with duplicate codes the last entry's name is used.
            foreach (NpcObjData data_ in npc_)
            {
               if (data_.ID == data.MemObjectCode)
               {
                  strfontname = data_.Name;
               }
            }
         }

         NpcInfoData npcdata_ = null;

         if(null != npcinfo_)
         {
            foreach (NpcInfoData npcinfodata_ in npcinfo_)
            {
               // The match is on model name, not ID, so NPCs sharing a model also share this
               // placement entry. Again, the last match wins.
               if (npcinfodata_.NpcObjName == strfontname)
               {
                  npcdata_ = npcinfodata_;
               }
            }
         }

         GameObject inner = null;

         // An unknown code leaves the name empty, and the method returns false before any object
         // is created.
         if(string.Empty != strfontname)
         {
            inner =  CMapLoadManager.GetInstance.MemNpcLoad.GetNpc( strfontname );
         }

         if( null == inner )
         {
            return false;
         }

         MemGameObject = new GameObject(MemObjectData.MemNickName);

         inner.transform.parent = MemGameObject.transform;
         inner.transform.position = Vector3.zero;
         inner.transform.rotation = Quaternion.identity;

         if(null != inner.GetComponent<Animation>())
         {
             // Culling is changed again to AlwaysAnimate once AnimationSupport has been added
             // further down.
             inner.animation.cullingType = AnimationCullingType.BasedOnRenderers;
         }
        
         inner.layer = LayerMask.NameToLayer( "NPC" );
         MemGameObject.layer = LayerMask.NameToLayer("NPC");
         // The controller has zero radius and height. Interaction range comes from the trigger
         // sphere below.
         CharacterController collider = MemGameObject.AddComponent<CharacterController>();
         collider.center = new Vector3(0.0f, 0.0f, 0.0f);
         collider.radius = 0.0f;
         collider.height = 0.0f;
         MemShadow = CLoaderCharacter.GetInstance.AddShadow(MemGameObject);
         if (null != MemShadow)
         {
             MemShadow.layer = LayerMask.NameToLayer("NPC");
         }

         SphereCollider BoxCollider_ = MemGameObject.AddComponent<SphereCollider>();
         BoxCollider_.isTrigger = true;
         BoxCollider_.radius = 5.0f;

         // With info data, the table's position and rotation are used whether or not the ray hits;
         // the ray only decides whether the table's forward is also applied. Without info data,
         // the hit point is used, or the stored position if no TerrainB lies below.
         Vector3 rayorigin_ = (npcdata_ != null) ? npcdata_.Position : MemCurrentPosition;
         Ray clickPoint = new Ray(new Vector3(rayorigin_.x, 500.0f, rayorigin_.z), new Vector3(0, -1, 0));
         RaycastHit hit;

         if (Physics.Raycast(clickPoint, out hit, 1000.0f, 1 << LayerMask.NameToLayer("TerrainB")))
         {
             if (npcdata_ != null)
             {
                 MemGameObject.transform.position = npcdata_.Position;
                 MemGameObject.transform.rotation = npcdata_.Rotate;
                 MemGameObject.transform.forward = npcdata_.Forward;
             }
             else
             {
                 MemGameObject.transform.position = hit.point;
             }
         }
         else
         {
             if (npcdata_ != null)
             {
                 MemGameObject.transform.position = npcdata_.Position;
                 MemGameObject.transform.rotation = npcdata_.Rotate;
             }
             else
             {
                 MemGameObject.transform.position = MemCurrentPosition;
             }
         }         

         MemCreateObjectState = eCreatObjectState.End;
         // Registration is skipped if the ID is already present, so a rebuilt NPC keeps the first
         // entry.
         if (!AllObjectManager.GetInstance.MemNPCList.ContainsKey(MemObjectData.MemID))
         {
            AllObjectManager.GetInstance.MemNPCList.Add( MemObjectData.MemID , this );
         }

         SetLayer( MemGameObject , MemGameObject.layer );

         

         inner.AddComponent< AnimationSupport >();
         // GetComponentInChildren also checks inner itself, so this finds the component just
         // added.
         MemAnimationSupport = inner.GetComponentInChildren< AnimationSupport >();
         if (null != inner.GetComponent<Animation>())
         {
             inner.animation.cullingType = AnimationCullingType.AlwaysAnimate;
         }

         if ( null != MemAnimationSupport )
         {
            MemAnimationSupport.SetWaitPlay();
         }

         // The NPC_back child gets the GUI_Talk layer after SetLayer has run on the root.
         if (null != inner.transform.Find("NPC_back"))
         {
             inner.transform.Find("NPC_back").gameObject.layer = LayerMask.NameToLayer("GUI_Talk");    
         }
         
         List<IMapObject> npcinfo = CMapDataManager.GetInstance.FindNpcInfo();

         // Without an info table, the NPC is still built but no create event or nickname sign is
         // made.
         if ( null == npcinfo )
         {
            return true;
         }
         CEvtMsgManager.EvtMessageRecive( CEvtMsgManager.eEVENT_MEAAGE_ID.NPC_CREATE , MemObjectData.MemObjectCode , null );
         
         foreach ( NpcInfoData npcdata in npcinfo )
         {
            // Unlike the placement lookup, this match uses the NPC ID and stops at the first hit.
            if ( npcdata.NpcID == MemObjectData.MemObjectCode )
            {
               MemObjectData.MemNickName = npcdata.Name;
               CNpcSignManager.GetInstance.CreateNPCNickName( MemObjectData.MemObjectCode );
               break;
            }
         }
 
         return true;
      }          
   }//public class CZoneNpc : CZoneObject
}//namespace ObleBex
