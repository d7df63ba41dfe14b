/*
 * Applies server experience and level updates to zone objects found through AllObjectManager. It
 * stores the new values and raises EXP_UPDATE and LEVELUP_UPDATE events for listeners. UpdateExp
 * also reports the change as a chat notice and, in zone types 3 and 4, as a floating effect.
 * UpdateLevelUp acts only on objects whose data is a CMyCharacter.
 */
using System;

namespace ObleBex
{
   public class CLevelManager
   {
      private static CLevelManager Instnace;

      public CLevelManager()
      {

      }

      public static CLevelManager GetInstance
      {
         get
         {
            if (null == Instnace)
            {
               Instnace = new CLevelManager();
            }
            return Instnace;
         }
      }

      public void UpdateExp(ulong Id_, int exp_)
      {
         CZoneObject zoneobject = AllObjectManager.GetInstance.Find(Id_);
         if (null == zoneobject)
            return;
         
         // exp_ is the new total, not a gain. The difference must be taken before SetExp
         // overwrites the stored value. Example: stored 1200 and exp_ 1500 give result 300; stored
         // 1500 and exp_ 1200 give -300.
         int result = (int)(exp_ - (int)zoneobject.MemObjectData.MemExp);
         
         zoneobject.MemObjectData.SetExp(exp_);
         // The event fires even when the total is unchanged; only the chat notice and the effect
         // are skipped for a zero difference.
         CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.EXP_UPDATE, zoneobject.MemObjectData.MemID, zoneobject.MemObjectData.GetExp());

         //--EXP
         if (0 == result)
            return;

         if (result > 0)
         {
            CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData(1083) + result.ToString()
               + COtherGameTextXml.GetInstance.GetGameTextData(1192), string.Empty, CHAT_TYPE.eChat_Type_Notice);
            // The chat view is redrawn right away unless the whisper tab is the current one.
            if (eCurrentChat.Wisper != CChatManager.GetInstance.GetCurrentChat())
               CChatManager.GetInstance.RenderChatting(0);
         }

         if (result < 0)
         {
            // A loss is shown as a positive amount; game text 1250 instead of 1192 follows it in
            // the message.
            result = Math.Abs(result);

            CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData(1083) + result.ToString()
               + COtherGameTextXml.GetInstance.GetGameTextData(1250), string.Empty, CHAT_TYPE.eChat_Type_Notice);
            if (eCurrentChat.Wisper != CChatManager.GetInstance.GetCurrentChat())
               CChatManager.GetInstance.RenderChatting(0);
         }

         // The effect is anchored at the child named Dummy_DAMAGE when one exists, and otherwise
         // at the object's own transform.
         UnityEngine.Transform Damage = CGUIPrefabManager.GetInstance.FindChildALL(zoneobject.MemGameObject.transform, "Dummy_DAMAGE");

         if(null == Damage)
         {
            Damage = zoneobject.MemGameObject.transform;
         }

         if (CMapDataManager.GetInstance.MemZone.Type == 3 || CMapDataManager.GetInstance.MemZone.Type == 4)
         {
            CBattleUIEffectManager.GetInstance.Play(eDamageState.Exp, Damage, result.ToString());
         }
      }

      public void UpdateLevelUp(_stLevelupObject LevelUpObj_)
      {
         CZoneObject zoneobject = AllObjectManager.GetInstance.Find(LevelUpObj_.id_);
         if (null == zoneobject)
            return;

         CMyCharacter myplayer = zoneobject.MemObjectData as CMyCharacter;
         if (null == myplayer)
            return;

         // The level and the satiation popup change only when the level goes up. Exp and SetLevel
         // below are applied on every call, so a same-level update still refreshes the exp.
         if (LevelUpObj_.level_ > myplayer.MemLevel)
         {
            myplayer.MemLevel = LevelUpObj_.level_;

            myplayer.SatiationUpPopup();
         }

         myplayer.MemExp = (ulong)LevelUpObj_.exp_;
         myplayer.SetLevel(LevelUpObj_.level_);
         CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.LEVELUP_UPDATE, myplayer.MemID, myplayer.GetLevel());
         CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.EXP_UPDATE, myplayer.MemID, myplayer.GetExp());
      }

   }
}
