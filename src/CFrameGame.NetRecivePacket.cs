/*
 * Routes each server message that reaches the in-game frame. The chat, shop, smelt and gacha
 * handlers are offered the message first; if none takes it, a switch on the packet id picks a
 * case, and ids with no case go to the base frame handler. Each case decodes its own payload with
 * GetData, usually checks a result code, and on failure shows an error popup and often closes the
 * small loading indicator. On success it writes the payload into shared singleton managers (player
 * data, inventory, soldiers, quests, achievements, titles, rewards) and then refreshes whichever
 * UI windows are registered or open. Many request replies first ask FrmClient whether the answer
 * came back too late, and open a timeout popup when it did.
 */
using System;
using System.Collections.Generic;
using ServerModule;
using ServerNet.Protocol.Tcp;
using UnityEngine;
using ObleBex;
using RET = ServerNet.Protocol.Tcp.RESULT_T;

public partial class CFrameGame : CFrameBase
{
    /// <summary>
    /// Returns true when some handler consumes message_. The four manager handlers are tried first,
    /// in a fixed order, and the first one that returns true ends dispatch, so a packet id claimed
    /// there never reaches this switch. Nearly every case below returns true. The world enter/leave
    /// case returns false on its main path. Ids with no case fall through to base.NetRecivePacket,
    /// and its result is passed back unchanged.
    /// </summary>
    public override bool NetRecivePacket(CNewMassage message_)
    {
        // Chat is checked before shop, smelt and gacha. If two of these handlers would accept the
        // same packet, only the earlier one runs, so reordering these checks changes who handles
        // it.
        if (CChatManager.GetInstance.NetRecivePacket(message_))
        {
            return true;
        }
        if (CUI_ShopPacket.GetInstance.NetRecivePacket(message_))
        {
            return true;
        }
        if (CUI_ItemSmelt.GetInstance.NetRecivePacket(message_))
        {
            return true;
        }
        if (CUI_GaChaBuy.GetInstance.NetRecivePacket(message_))
        {
            return true;
        }
        // MemPacket selects the case. Each case then decodes the payload as the type it passes to
        // GetData<T> and reads fields only from that decoded value.
        switch (message_.MemPacket)
        {
            // A game-server connect acknowledgement starts the reconnect login sequence. No
            // payload field is read in this case.
            case PACKET.X2C_CONNECT_SERVER_GAME_ACK:
                {
                    CReconnectManager.GetInstance.ReconnectLogin();
                }
                return true;
            case PACKET.X2G_IT_LOAD_FAST_SLOT_ACK:
                {
                    // The payload has four slot counts. A non-zero count is added to the matching
                    // consumable slot, using item table entries 10201 to 10204 for slots 1 to 4. A
                    // zero count skips that slot, so the slot keeps its current content and is not
                    // cleared.
                    X2G_IT_LOAD_FAST_SLOT_ACK rev = message_.GetData<X2G_IT_LOAD_FAST_SLOT_ACK>();

                    if (0 != rev.slot1)
                    {
                        CBaseItem item2 = COtherXMLParser.GetInstance.GetItemData(10201);
                        // The item data, the slot number 1 and the received count are passed
                        // together. Slots 2 to 4 below repeat this pattern with their own add
                        // methods and slot numbers.
                        CConSumeManager.GetInstance.ConSumeOneAdd(item2, 1, rev.slot1);
                    }
                    if (0 != rev.slot2)
                    {
                        CBaseItem item2 = COtherXMLParser.GetInstance.GetItemData(10202);
                        CConSumeManager.GetInstance.ConSumeTwoAdd(item2, 2, rev.slot2);
                    }
                    if (0 != rev.slot3)
                    {
                        CBaseItem item2 = COtherXMLParser.GetInstance.GetItemData(10203);
                        CConSumeManager.GetInstance.ConSumeThreeAdd(item2, 3, rev.slot3);
                    }
                    if (0 != rev.slot4)
                    {
                        CBaseItem item2 = COtherXMLParser.GetInstance.GetItemData(10204);
                        CConSumeManager.GetInstance.ConSumeFourAdd(item2, 4, rev.slot4);
                    }
                }
                return true;
            // 돈 변경 응답패킷
            case PACKET.X2G_CH_MONEY_NTF:
                {
                    // The notification carries the new total balance, not a change amount. That is
                    // why it is stored with SetMoney rather than added to the current value.
                    X2G_CH_MONEY_NTF rev = message_.GetData<X2G_CH_MONEY_NTF>();
					// This is read before SetMoney overwrites the old balance, so it holds the
					// change. Old 1200 and new 1500 give 300. A spend from 1500 down to 900 gives
					// -600.
					int MoneyResult = rev.money - CPlayerManager.GetInstance.MyPlayerData.GetMoney(); // 얼마나 증가하는지 UI에 보예주는용도 => 사용된게 없다?
                    CPlayerManager.GetInstance.MyPlayerData.SetMoney(rev.money);
					// Listeners of PANEL_MAIN_MONEY_UPDATE get the new total as a decimal string,
					// not the difference computed above.
					CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.PANEL_MAIN_MONEY_UPDATE, rev.money.ToString());
                }
                return true;
            // A heartbeat request is consumed here with no reply and no state change. Returning
            // true keeps it from reaching the base frame handler.
            case PACKET.NetC2S_CORE_HEART_BEAT_REQ:
                {
                    return true;
                }
            case PACKET.X2G_CH_OBJECT_EXP_ACK:
                {
                    // Experience comes as a list of per-character entries, and each one is
                    // forwarded by character pk. One packet can therefore update several
                    // characters, for example the player and each mercenary listed.
                    X2G_CH_OBJECT_EXP_ACK rev = message_.GetData<X2G_CH_OBJECT_EXP_ACK>();
                    for (int i = 0; i < rev.objectexp.Count; i++)
                    {
                        CLevelManager.GetInstance.UpdateExp(rev.objectexp[i].charpk, rev.objectexp[i].exp_);
                    }
                }
                return true;
            case PACKET.X2G_CH_LEVEL_UP_ACK:
                {
                    // Level-up results also come as a list, one entry per object that levelled.
                    // CLevelManager receives each whole entry struct rather than separate fields.
                    X2G_CH_LEVEL_UP_ACK rev = message_.GetData<X2G_CH_LEVEL_UP_ACK>();
                    for (int i = 0; i < rev.levelupobject.Count; i++)
                    {
                        _stLevelupObject levelupObject = rev.levelupobject[i];                        
                        CLevelManager.GetInstance.UpdateLevelUp(levelupObject);
                    }
                }
                return true;
            case PACKET.X2G_CH_LEVEL_UP_NTF:
                {
                    // The notification is decoded, and the case then returns true, so this packet
                    // id is treated as handled and is not passed to the base handler.
                    X2G_CH_LEVEL_UP_NTF rev = message_.GetData<X2G_CH_LEVEL_UP_NTF>();
                }
                return true;
            case PACKET.X2G_CARD_LEVEL_UP_ACK:
                {
                    // The server names the card by registration slot. cRegistSoldier turns slots 1
                    // to 3 into a soldier pk, and that pk receives the reported level and
                    // experience through CardLevelup.
                    X2G_CARD_LEVEL_UP_ACK rev = message_.GetData<X2G_CARD_LEVEL_UP_ACK>();

                    // A slot value outside 1 to 3 matches none of these branches. The packet is
                    // then consumed without changing any card.
                    if (1 == rev.slot)
                    {
                        uint pk = cRegistSoldier.GetInstance.GetPK(1);
                        SoldierBaseData.GetInstance.CardLevelup(pk, rev.level_, rev.exp_);
                    }
                    else if (2 == rev.slot)
                    {
                        uint pk = cRegistSoldier.GetInstance.GetPK(2);
                        SoldierBaseData.GetInstance.CardLevelup(pk, rev.level_, rev.exp_);
                    }
                    else if (3 == rev.slot)
                    {
                        uint pk = cRegistSoldier.GetInstance.GetPK(3);
                        SoldierBaseData.GetInstance.CardLevelup(pk, rev.level_, rev.exp_);
                    }
                }
                return true;
            case PACKET.X2G_IT_DESTROY_ITEM_ACK:
                {
                    X2G_IT_DESTROY_ITEM_ACK rev = message_.GetData<X2G_IT_DESTROY_ITEM_ACK>();

                    // The timeout check only opens the late-reply popup here. It does not return,
                    // so the result check and the item list below still run after the popup.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_DESTROY_ITEM_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                    }

                    // On failure, GetErrCodeExplain turns the result code into the popup text and
                    // the case stops before any inventory change. This case does not close the
                    // loader on failure.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                            COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // Each destroyed entry carries both the owner's character pk and the item
                    // index. Removal is therefore keyed by owner and unique index, not by item
                    // code, so two stacks with the same code are told apart.
                    for (int n = 0; rev.destroyitem.Count > n; n++)
                    {
                        _stDestroyItem ItemData = rev.destroyitem[n];
                        CInventoryManager.GetInstance.DestroyItem(ItemData.charpk_, ItemData.itemindex_);
                    }
                    // 삭제 패킷 성공했다면 아이템삭제 갱신
                    CUI_DungeonEnter cui_dungeonenter = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_DungeonEnter>("DungeonEnterWin");
                    // GetClassAtOpen yields null when the dungeon entry window is not available.
                    // The sweep totals are therefore recomputed only when that window comes back.
                    // The refresh comes after the deletions, so the totals are read from the
                    // updated inventory.
                    if(cui_dungeonenter != null)
                        cui_dungeonenter.SetTotalSweepData();
                }
                return true;
            case PACKET.X2G_IT_CARD_EQUIP_UPDATE_ACK:
                {
                    X2G_IT_CARD_EQUIP_UPDATE_ACK rev = message_.GetData<X2G_IT_CARD_EQUIP_UPDATE_ACK>();

                    // As in the destroy case, a late reply only opens the timeout popup.
                    // Processing continues to the result check.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_CARD_EQUIP_UPDATE_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                    }

                    // A failed card equip shows the raw result value in the text, closes the small
                    // loading indicator opened for the request, and stops without raising the
                    // panel event.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_IT_CARD_EQUIP_UPDATE_ACK = " + rev.result,
                   COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }

                    // Success carries no card data. The main card panel is told to redraw from the
                    // quick slot list CPlayerManager already holds.
                    CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.PANEL_MAIN_CARD, CPlayerManager.GetInstance.MemMercenaryQuickSlotList);
                    return true;

                }
            case PACKET.X2G_IT_LOAD_CARD_ACK:
                {
                    X2G_IT_LOAD_CARD_ACK rev = message_.GetData<X2G_IT_LOAD_CARD_ACK>();

                    // On failure the loader is closed and a popup shown. There is no return here,
                    // so execution continues into the card list loop below.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                            COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                    }

                    // Each card whose code exists in the mercenary table is added through
                    // ScrollAdd with the flag false. A code missing from the table is skipped with
                    // continue, and the rest of the list is still processed.
                    for (int i = 0; rev.shillInven.Count > i; i++)
                    {
                        _stMercenaryData MercenData1 = rev.shillInven[i];

                        CMercenaryBase mb_CardData = COtherXMLParser.GetInstance.GetMercenaryData(MercenData1.code_);

                        if (mb_CardData == null)
                        {
                            continue;
                        }

                        SoldierBaseData.GetInstance.ScrollAdd(MercenData1, mb_CardData, false);
                    }
                }
                return true;
            case PACKET.X2G_IT_LOADSHILL_UPDATEFROMINVEN_ACK:
                {
                    X2G_IT_LOADSHILL_UPDATEFROMINVEN_ACK rev = message_.GetData<X2G_IT_LOADSHILL_UPDATEFROMINVEN_ACK>();

                    // On failure the loader is closed first. ERR_EMPTY_CARD_CUBBYHOLE_COUNT then
                    // ends the case quietly, and every other code opens the error popup. In both
                    // paths no card data is applied.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();

                        switch (rev.result)
                        {
                            case RET.ERR_EMPTY_CARD_CUBBYHOLE_COUNT:
                                return true;
                            default:
                                {
                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                                        COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                                }

                                return true;
                        }
                    }

                    // For each incoming card, LoadCardData looks for an entry with that pk.
                    // ScrollAdd gets true when nothing comes back or when the returned entry has a
                    // different pk. It gets false when the pks match. The flag therefore separates
                    // cards the client did not have from cards it is refreshing.
                    for (int i = 0; rev.shillInven.Count > i; i++)
                    {
                        _stMercenaryData MercenData1 = rev.shillInven[i];

                        CMercenaryBase mb_CardData = COtherXMLParser.GetInstance.GetMercenaryData(MercenData1.code_);
                        CSoldierDataBase brocard = SoldierBaseData.GetInstance.LoadCardData(MercenData1.pk_);
                        
                        if(null == brocard)
                        {
                            SoldierBaseData.GetInstance.ScrollAdd(MercenData1, mb_CardData, true);
                            continue;
                        }
                        
                        if(brocard.pk_ == MercenData1.pk_)
                        {
                            SoldierBaseData.GetInstance.ScrollAdd(MercenData1, mb_CardData, false);
                        }
                        else
                        {
                            SoldierBaseData.GetInstance.ScrollAdd(MercenData1, mb_CardData, true);
                        }
                    }
                    // On the success path the loader is closed only after every ScrollAdd call has
                    // run.
                    CNGUIMngr.GetInstance.CloseSmallLoad();

                    // The inventory keeps its own reference to the soldier it currently shows.
                    // This loop finds the MemMercenaryData entry with the same pk and hands it
                    // back through SetInvenSoldierLoad, so the inventory points at the object the
                    // dictionary now holds. When no soldier is shown, GetInvenSoldierLoad returns
                    // null and nothing is reassigned.
                    foreach (KeyValuePair<uint, CSoldierDataBase> node in SoldierBaseData.GetInstance.MemMercenaryData)
                    {
                        if (CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null)
                            if (node.Value.pk_ == CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().pk_)
                            {
                                CGUIInventoryMngr.GetInstance.SetInvenSoldierLoad(node.Value);
                                break;
                            }
                    }
                }
                return true;
            case PACKET.X2G_WD_ENTER_OBJECT_NTF:
                {
                    // A single entering object and the full object list both carry zonechardata.
                    // Both cases go through SetWorldEnterObject, so spawning logic lives in one
                    // place for both packets.
                    X2G_WD_ENTER_OBJECT_NTF rev = message_.GetData<X2G_WD_ENTER_OBJECT_NTF>();

                    SetWorldEnterObject(rev.zonechardata);
                }
                return true;
            case PACKET.X2G_WD_ALL_OBJECT_NTF:
                {
                    X2G_WD_ALL_OBJECT_NTF rev = message_.GetData<X2G_WD_ALL_OBJECT_NTF>();

                    // The all-object snapshot is treated exactly like a single entry notice. Any
                    // difference between the two is left to SetWorldEnterObject.
                    SetWorldEnterObject(rev.zonechardata);
                }
                return true;
            case PACKET.X2G_RECOMMENDER_TAB_ACK:
                {
                    X2G_RECOMMENDER_TAB_ACK rev = message_.GetData<X2G_RECOMMENDER_TAB_ACK>();

                    // Every failure closes the loading indicator first. A result other than
                    // ERR_CANT_RECOMMENDER_COUNT_REWARD shows the generic recommender text 1241
                    // and stops at this check.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        if (rev.result != RET.ERR_CANT_RECOMMENDER_COUNT_REWARD)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1641), 
                                COtherGameTextXml.GetInstance.GetGameTextData(1241), 
                                COtherGameTextXml.GetInstance.GetGameTextData(1630), string.Empty);
                            return true;
                        }
                        
                        if(rev.result != RET.ERR_ALREADY_RECEIPT_RECOMMENDER_COUNT_REWARD)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1641),
                                                                    COtherGameTextXml.GetInstance.GetGameTextData(1068),
                                                                    COtherGameTextXml.GetInstance.GetGameTextData(1630), string.Empty);
                            return true;
                        }
                        (CNGUIMngr.GetInstance.MemGUIList["FreindListWin"] as CNGUIFriendBox).SetRecommend(0, 0, 0, 0, 0);
                        return true;
                    }

                    // Each info entry pushes its count and four check flags into the friend
                    // window. This happens only when the key FreindListWin (spelled that way in
                    // MemGUIList) is registered and its MemWin exists, so a friend window that was
                    // never built is skipped.
                    for (int i = 0; rev.info.Count > i; ++i)
                    {
                        _stRecommenderInfo info = rev.info[i];

                        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FreindListWin") == true)
                        {
                            if((CNGUIMngr.GetInstance.MemGUIList["FreindListWin"] as CNGUIFriendBox).MemWin != null)
                            { 
                                (CNGUIMngr.GetInstance.MemGUIList["FreindListWin"] as CNGUIFriendBox).SetRecommend(info.count_,
                                                                                                                    info.check1_,
                                                                                                                    info.check2_,
                                                                                                                    info.check3_,
                                                                                                                    info.check4_);
                            }
                        }

                        // A check4_ value of 1 turns on the friend event marker on the
                        // bottom-right controller. This is done whether or not the friend window
                        // was updated above.
                        if (info.check4_ == 1)
                        {
                            (CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right).SetFriendEvent();
                        }
                    }
                    // The loader is closed after the whole info list is applied. On the failure
                    // path it was already closed before the popups.
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_CH_LOAD_ALL_RECHAR_ACK:
                {
                    // 접속 할 시점에서 임시방편 처리시 LOAD_ALL_RECHAR날라옴
                    // - 접속종료 + 새접속시도
                    X2G_CH_LOAD_ALL_RECHAR_ACK rev = message_.GetData<X2G_CH_LOAD_ALL_RECHAR_ACK>();

                    // When the server reports the id the client already uses, nothing needs
                    // rekeying. The client goes straight to world entry with argument 1.
                    if (rev.mycharid == CPlayerManager.GetInstance.MyPlayerData.MemID)
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldEnter(1);
                        return true;
                    }

                    // Otherwise the local player's zone object is moved from the old id to
                    // rev.mycharid. It is read under the old key, added under the new key, and the
                    // old key is removed. This block runs before MemID changes, because every
                    // lookup here still uses the old id.
                    if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyPlayerData.MemID))
                    {
                        CZoneObject zone = AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyPlayerData.MemID];

                        AllObjectManager.GetInstance.MemObjectList.Add(rev.mycharid, zone);
                        AllObjectManager.GetInstance.MemObjectList.Remove(CPlayerManager.GetInstance.MyPlayerData.MemID);
                    }

                    // From here on the rest of the client sees the server's character id. The
                    // world entry request then goes out with the same argument 1 as the
                    // matching-id path.
                    CPlayerManager.GetInstance.MyPlayerData.MemID = rev.mycharid;

                    AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldEnter(1);
                }
                return true;
            case PACKET.X2G_WD_LEAVE_OBJECT_NTF:
                {
                    X2G_WD_LEAVE_OBJECT_NTF rev = message_.GetData<X2G_WD_LEAVE_OBJECT_NTF>();

                    // Departing pks are removed one by one. isGhost starts as true, so a pk the
                    // client never listed counts as a ghost and cannot trigger the promotion step
                    // below.
                    for (int i = 0; rev.leaveobject.Count > i; ++i)
                    {
                        uint charpk = rev.leaveobject[i];

                        bool isGhost = true; 

                        CZoneObject delzon = null;
                        if(AllObjectManager.GetInstance.MemObjectList.ContainsKey(charpk))
                        {
                            delzon = AllObjectManager.GetInstance.MemObjectList[charpk];
                            // Ghost status is read before RemoveObject runs, because afterwards
                            // the object is no longer in the list to ask.
                            isGhost = AllObjectManager.GetInstance.GetIsGhost(charpk);
                        }

                        // RemoveObject returning 0 means the object was removed. Any other value
                        // skips the rest of the work for this pk and moves to the next one.
                        int iResult = AllObjectManager.GetInstance.RemoveObject(charpk);

                        if (iResult != 0)
                        { 
                            continue;
                        }

                        // 유령은 제거하지 않는다.
                        if (CFrameManager.GetInstance.CurrentFrame is CFrameTown && !isGhost && AllObjectManager.GetInstance.GetTownModelCount() < AllObjectManager.GetInstance.GetTownModelMaxCount())
                        {
                            // In town, when a visible player leaves and the town model count is
                            // below its maximum, one ghost player other than the local one is made
                            // visible. Because of the break, only one ghost is promoted per
                            // departure. For example, with a maximum of 20 and 19 models left
                            // after removal, exactly one ghost is promoted.
                            foreach (KeyValuePair<UInt64, CZoneObject> node in AllObjectManager.GetInstance.MemObjectList)
                            {
                                CZonePlayer zoneplayer = node.Value as CZonePlayer;
                                if (null != zoneplayer)
                                {
                                    // Players that are already visible are skipped, and so is the
                                    // local player, so only another player's ghost can be picked.
                                    if(!zoneplayer.MemIsGhost)
                                    {
                                        continue;
                                    }
                                    
                                    if(zoneplayer.MemObjectData.MemID == CPlayerManager.GetInstance.MyID)
                                    {
                                        continue;
                                    }

                                    // Setting Ready and None puts the player back at the start of
                                    // its create and load sequence, and its ghost flag is cleared.
                                    // UpdateObject then hands the changed object back to
                                    // AllObjectManager.
                                    zoneplayer.MemCreateObjectState = CZoneObject.eCreatObjectState.Ready;
                                    zoneplayer.MemCharacterLoadState = CZoneObject.eCharacterLoadState.None;
                                    zoneplayer.MemIsGhost = false;
                                    AllObjectManager.GetInstance.UpdateObject(node.Value);

                                    // The player is queued for character loading only if
                                    // CLoadCharacterManager already lists its id in MemPlayerID.
                                    if(CLoadCharacterManager.GetInstace.MemPlayerID.Contains(zoneplayer.MemObjectData.MemID))
                                    {
                                        CLoadCharacterManager.GetInstace.PlayerAdd(zoneplayer);
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
                return true;
            case PACKET.X2G_WD_CHANGEMYCHARSLOT_ACK:
                {
                    X2G_WD_CHANGEMYCHARSLOT_ACK rev = message_.GetData<X2G_WD_CHANGEMYCHARSLOT_ACK>();

                    // A late reply opens the timeout popup and returns before the loading
                    // indicator is closed. The normal path below closes it.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_WD_CHANGEMYCHARSLOT_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }

                    // The indicator is closed before the result check, so it is hidden after both
                    // the failure popup and the plain success path.
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    
                    // Success needs no further client work in this case. Only a failure produces
                    // output, and it shows the raw result value.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_WD_CHANGEMYCHARSLOT_ACK = " + rev.result,
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }
                }
                return true;
            case PACKET.X2G_IT_OPTIONRESET_ACK:
                {
                    X2G_IT_OPTIONRESET_ACK rev = message_.GetData<X2G_IT_OPTIONRESET_ACK>();

                    // A late option-reset reply opens the timeout popup and stops before any money
                    // or item change.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_OPTIONRESET_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }

                    // A failed reset closes the loader, removes the front box and shows the result
                    // value. There is no return, so execution continues with the money and item
                    // steps below.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CNGUIMngr.GetInstance.FrontBoxDelete();

                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_IT_OPTIONRESET_ACK = " + rev.result,
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                    }

                    // Money is set to the absolute balance the server sends with the reset reply.
                    // No difference is computed.
                    CPlayerManager.GetInstance.MyPlayerData.SetMoney(rev.money);

                    // Only the first entry of option_resetitem is read. It is rebuilt into a
                    // COwnItem that carries the base item plus every option slot, slot value,
                    // durability, grade and pk field from the packet.
                    CBaseItem Base = COtherXMLParser.GetInstance.GetItemData((int)rev.option_resetitem[0].itemcode_);
                    COwnItem OwnOption = new COwnItem
           ( Base,
                    rev.option_resetitem[0].equippart_,
                    rev.option_resetitem[0].itemindex_,
                    rev.option_resetitem[0].itemcount_,
                    rev.option_resetitem[0].enchantslot_,
                    rev.option_resetitem[0].itemslot1,
                    rev.option_resetitem[0].itemslot2,
                    rev.option_resetitem[0].itemslot3,
                    rev.option_resetitem[0].itemslot4,
                    rev.option_resetitem[0].itemslot5,
                    rev.option_resetitem[0].itemslotvlue1,
                    rev.option_resetitem[0].itemslotvlue2,
                    rev.option_resetitem[0].itemslotvlue3,
                    rev.option_resetitem[0].itemslotvlue4,
                    rev.option_resetitem[0].itemslotvlue5,
                    rev.option_resetitem[0].durability,
                    rev.option_resetitem[0].grade,
                    rev.option_resetitem[0].pk_);

                    //reset 은 두개가 오지않는다.
                    CUI_SoldierInventory UI_Inven = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
                    // IsMach records whether the item is one of the two equipped items shown in
                    // render slots 0 and 1. A null render slot is simply not compared. The flag
                    // decides whether inventory storage or equip data is updated.
                    bool IsMach = false;
                    // When InventoryWin is not a CUI_SoldierInventory, the cast gives null and
                    // neither inventory nor equip data changes. Only the money update above has
                    // been applied in that case.
                    if (UI_Inven != null)
                    {
                        if (UI_Inven.MemCenter.GetEquipItemRender(0) != null)
                            if (OwnOption.MemItemIndex == UI_Inven.MemCenter.GetEquipItemRender(0).MemItemIndex)
                            {
                                IsMach = true;
                            }

                        if (UI_Inven.MemCenter.GetEquipItemRender(1) != null)
                            if (OwnOption.MemItemIndex == UI_Inven.MemCenter.GetEquipItemRender(1).MemItemIndex)
                            {
                                IsMach = true;
                            }

                        if (false == IsMach)
                        {
                            // The first inventory entry with the same item index is replaced by
                            // the rebuilt item. The option popup gets the new data and its effect
                            // starts with false; the upgrade case passes true instead. The loop
                            // stops at that first match.
                            foreach (KeyValuePair<uint, COwnItem> node in CInventoryManager.GetInstance.MemInven.MemInven)
                            {
                                if (OwnOption.MemItemIndex == node.Value.MemItemIndex)
                                {
                                    CInventoryManager.GetInstance.MemInven.MemInven[node.Value.MemItemIndex] = OwnOption;
                                    
                                    CGUIInventoryMngr.GetInstance.SetOptionPopUpData(OwnOption);
                                    CGUIInventoryMngr.GetInstance.OptionPopUpEftStart(false);
                                    break;
                                }
                            }

                            // The rendered inventory list is updated separately and without a
                            // break, so every element with that item index is replaced by the same
                            // rebuilt object.
                            for (int i = 0; i < CGUIInventoryRender.GetInstance.InvenItemList.Count; i++)
                            {
                                if (CGUIInventoryRender.GetInstance.InvenItemList[i].MemItemIndex == OwnOption.MemItemIndex)
                                {
                                    CGUIInventoryRender.GetInstance.InvenItemList[i] = OwnOption;
                                }
                            }
                        }
                        else if (IsMach)
                        {
                            // For an equipped item, the raw packet struct replaces the equipData
                            // entry with the same itemindex_. The option popup and its effect
                            // follow, and ItemEquipUpdate redraws the equipped panel. The loop
                            // stops after the first match.
                            for (int i = 0; i < CPlayerManager.GetInstance.MyPlayerData.equipData.Count; i++)
                            {
                                if (CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_ == rev.option_resetitem[0].itemindex_)
                                {
                                    CPlayerManager.GetInstance.MyPlayerData.equipData[i] = rev.option_resetitem[0];
                                    
                                    CGUIInventoryMngr.GetInstance.SetOptionPopUpData(OwnOption);
                                    CGUIInventoryMngr.GetInstance.OptionPopUpEftStart(false);
                                    UI_Inven.MemCenter.ItemEquipUpdate();
                                    break;
                                }
                            }
                        }
                    }
                }
                return true;
            // 아이템 강화
            case PACKET.X2G_IT_OPTIONUPGRADE_ACK:
                {
                    X2G_IT_OPTIONUPGRADE_ACK rev = message_.GetData<X2G_IT_OPTIONUPGRADE_ACK>();

                    // A late upgrade reply opens the timeout popup and stops before any result
                    // handling.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_OPTIONUPGRADE_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }
                    // Failure shows fixed game texts instead of the result value, closes the
                    // loader, removes the front box and stops. No money, item or material change
                    // is applied.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(1136),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);

                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CNGUIMngr.GetInstance.FrontBoxDelete();
                        return true;
                    }

                    // As with a reset, the balance is replaced by the value the server sends with
                    // the upgrade reply.
                    CPlayerManager.GetInstance.MyPlayerData.SetMoney(rev.money);

                    // Only the first upgraded entry is used. It is rebuilt field by field into a
                    // COwnItem, just as in the reset case.
                    CBaseItem Base = COtherXMLParser.GetInstance.GetItemData((int)rev.option_upgradeitem[0].itemcode_);
                    COwnItem OwnOption = new COwnItem
                    ( Base,
                    rev.option_upgradeitem[0].equippart_,
                    rev.option_upgradeitem[0].itemindex_,
                    rev.option_upgradeitem[0].itemcount_,
                    rev.option_upgradeitem[0].enchantslot_,
                    rev.option_upgradeitem[0].itemslot1,
                    rev.option_upgradeitem[0].itemslot2,
                    rev.option_upgradeitem[0].itemslot3,
                    rev.option_upgradeitem[0].itemslot4,
                    rev.option_upgradeitem[0].itemslot5,
                    rev.option_upgradeitem[0].itemslotvlue1,
                    rev.option_upgradeitem[0].itemslotvlue2,
                    rev.option_upgradeitem[0].itemslotvlue3,
                    rev.option_upgradeitem[0].itemslotvlue4,
                    rev.option_upgradeitem[0].itemslotvlue5,
                    rev.option_upgradeitem[0].durability,
                    rev.option_upgradeitem[0].grade,
                    rev.option_upgradeitem[0].pk_);

                    CUI_SoldierInventory UI_Inven = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
                    bool IsMach = false;
                    // The equip-or-inventory decision and both update paths mirror the reset case.
                    // The visible difference is the true passed to OptionPopUpEftStart, in both
                    // the inventory and the equip branch.
                    if (UI_Inven != null)
                    {
                        if (UI_Inven.MemCenter.GetEquipItemRender(0) != null)
                            if (OwnOption.MemItemIndex == UI_Inven.MemCenter.GetEquipItemRender(0).MemItemIndex)
                            {
                                IsMach = true;
                            }

                        if (UI_Inven.MemCenter.GetEquipItemRender(1) != null)
                            if (OwnOption.MemItemIndex == UI_Inven.MemCenter.GetEquipItemRender(1).MemItemIndex)
                            {
                                IsMach = true;
                            }

                        if (false == IsMach)
                        {
                            foreach (KeyValuePair<uint, COwnItem> node in CInventoryManager.GetInstance.MemInven.MemInven)
                            {
                                if (OwnOption.MemItemIndex == node.Value.MemItemIndex)
                                {
                                    CInventoryManager.GetInstance.MemInven.MemInven[node.Value.MemItemIndex] = OwnOption;

                                    CGUIInventoryMngr.GetInstance.SetOptionPopUpData(OwnOption);
                                    CGUIInventoryMngr.GetInstance.OptionPopUpEftStart(true);                                    
                                    break;
                                }
                            }
                            for (int i = 0; i < CGUIInventoryRender.GetInstance.InvenItemList.Count; i++)
                            {
                                if (CGUIInventoryRender.GetInstance.InvenItemList[i].MemItemIndex == OwnOption.MemItemIndex)
                                {
                                    CGUIInventoryRender.GetInstance.InvenItemList[i] = OwnOption;
                                }
                            }
                        }
                        else if (IsMach)
                        {
                            for (int i = 0; i < CPlayerManager.GetInstance.MyPlayerData.equipData.Count; i++)
                            {
                                if (CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_ == rev.option_upgradeitem[0].itemindex_)
                                {
                                    CPlayerManager.GetInstance.MyPlayerData.equipData[i] = rev.option_upgradeitem[0];

                                    CGUIInventoryMngr.GetInstance.SetOptionPopUpData(OwnOption);
                                    CGUIInventoryMngr.GetInstance.OptionPopUpEftStart(true);

                                    UI_Inven.MemCenter.ItemEquipUpdate();
                                    break;
                                }
                            }
                        }
                    }

                    // Each consumed material reports its remaining count. A positive count
                    // overwrites the stored count, and zero or less deletes the item by index. For
                    // example, 5 materials with 3 used arrive as 2 and the item is kept; using the
                    // last one arrives as 0 and removes it.
                    for (int i = 0; i < rev.option_upgradematerial.Count; i++)
                    {
                        if (0 < rev.option_upgradematerial[i].itemcount_)
                        {
                            // This step requires the material to still be in the inventory under
                            // this index, since the lookup result is used directly to set
                            // MemCount.
                            CInventoryManager.GetInstance.MemInven.FindItemByIndexNum(rev.option_upgradematerial[i].itemindex_).MemCount = rev.option_upgradematerial[i].itemcount_;
                        }
                        else
                        {
                            CInventoryManager.GetInstance.MemInven.DeleteItem(rev.option_upgradematerial[i].itemindex_);
                        }
                    }
                }
                return true;

            // 캐릭터 돈, 하트포인트, 포만감, 배틀포인트 갯수 변경
            case PACKET.X2G_GET_WEALTH_NTF:
                {
                    X2G_GET_WEALTH_NTF rev = message_.GetData<X2G_GET_WEALTH_NTF>();

                    // valuetype chooses which wealth field value replaces: 1 money, 2 cash, 3
                    // satiation, 4 battle key, 5 honor. Any other number changes nothing. Each
                    // setter receives the new total, not an increment.
                    switch (rev.valuetype)
                    {
                        case 1:
                            // 돈
                            CPlayerManager.GetInstance.MyPlayerData.SetMoney(rev.value);
                            break;
                        case 2:
                            // 캐쉬
                            CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(rev.value);
                            break;
                        case 3:
                            // 포만감
                            CPlayerManager.GetInstance.MyPlayerData.SetSatiation((ushort)rev.value);
                            break;
                        case 4:
                            // D_KEY
                            CPlayerManager.GetInstance.MyPlayerData.SetBattleKey((ushort)rev.value);
                            break;
                        case 5:
                            // 영혼석
                            CPlayerManager.GetInstance.MyPlayerData.SetHonor(rev.value);
                            break;
                    }
                }
                return true;

            case PACKET.X2G_IT_HNLUCKY_TRY_ACK:
                {
                    X2G_IT_HNLUCKY_TRY_ACK rev = message_.GetData<X2G_IT_HNLUCKY_TRY_ACK>();
                    
                    // The result type decides both what is changed and which popup is shown. Only
                    // honor and money change player values in this case.
                    switch (rev.type)
                    {
                        case LUCKY_GACHA_TYPE.GACHA_HONOR:

                                // For honor, values is the amount won, so it is added to the
                                // current total. For example, winning 200 honor while holding 1000
                                // stores 1200. The popup shows the won amount, not the new total.
                                CPlayerManager.GetInstance.MyPlayerData.SetHonor(rev.values + CPlayerManager.GetInstance.MyPlayerData.GetHonor());

                                CPopupManager.GetInstance.PopUpOpen(ePopupType.Texture,
                                                                            COtherGameTextXml.GetInstance.GetGameTextData(1853),
                                                                            COtherGameTextXml.GetInstance.GetGameTextData(1681) + rev.values.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1774),
                                                                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                                                            String.Empty,
                                                                            ePopUpWhere.BUYCOMPLETE,
                                                                            309);
                            break;

                        case  LUCKY_GACHA_TYPE.GACHA_MONEY:

                                // Money works like honor: values is added to the current balance.
                                // Holding 5000 and winning 750 stores 5750.
                                CPlayerManager.GetInstance.MyPlayerData.SetMoney(rev.values + CPlayerManager.GetInstance.MyPlayerData.GetMoney());

                                CPopupManager.GetInstance.PopUpOpen(ePopupType.Texture,
                                                                    COtherGameTextXml.GetInstance.GetGameTextData(1519),
                                                                    rev.values.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1759),
                                                                    COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                                                    String.Empty,
                                                                    ePopUpWhere.BUYCOMPLETE,
                                                                    310);
                            break;

                        case  LUCKY_GACHA_TYPE.GACHA_SATIATION:

                            // Satiation, battle power and cash results open a popup showing the
                            // amount but set no player value in this case.
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.Texture,
                                COtherGameTextXml.GetInstance.GetGameTextData(1519),
                                            COtherGameTextXml.GetInstance.GetGameTextData(1534) + rev.values.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1780),
                                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                            String.Empty,
                                            ePopUpWhere.BUYCOMPLETE,
                                            313);
                            break;
                         
                        case LUCKY_GACHA_TYPE.GACHA_BATTLEPOWER: 

                                CPopupManager.GetInstance.PopUpOpen(ePopupType.Texture,
                                COtherGameTextXml.GetInstance.GetGameTextData(1519),
                                            COtherGameTextXml.GetInstance.GetGameTextData(1562) + rev.values.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1780),
                                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                              String.Empty,
                                              ePopUpWhere.BUYCOMPLETE,
                                              312);
                        break;
                        case LUCKY_GACHA_TYPE.GACHA_CASH:

                            CPopupManager.GetInstance.PopUpOpen(ePopupType.Texture,
                                                                                    COtherGameTextXml.GetInstance.GetGameTextData(1519),
                                                                                    COtherGameTextXml.GetInstance.GetGameTextData(1671) + rev.values.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1780),
                                                                                    COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                                                                    String.Empty,
                                                                                    ePopUpWhere.BUYCOMPLETE,
                                                                                    308);

                            break;

                        case LUCKY_GACHA_TYPE.GACHA_ITEM:

                            // An item result is shown only when the item code exists in the table.
                            // A positive count is appended after a space with game text 1780. A
                            // count of zero or less shows just the item name.
                            CBaseItem baseitem = COtherXMLParser.GetInstance.GetItemData((int)rev.itemcode);

                            if (baseitem != null)
                            {
                                if (rev.count > 0)
                                { 
                                    string nameAndcount = " " + rev.count.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1780);
                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.BUYCOMPLETE,
                                                                        COtherGameTextXml.GetInstance.GetGameTextData(1519),
                                                                        baseitem.MemItemName + nameAndcount,
                                                                        COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                                                        String.Empty,
                                                                        ePopUpWhere.BUYCOMPLETE,
                                                                        baseitem);
                                }
                                else
                                {
                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.BUYCOMPLETE,
                                                                            COtherGameTextXml.GetInstance.GetGameTextData(1519),
                                                                            baseitem.MemItemName,
                                                                            COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                                                            String.Empty,
                                                                            ePopUpWhere.BUYCOMPLETE,
                                                                            baseitem);
                                }
                            }
                            break;

                        case LUCKY_GACHA_TYPE.GACHA_TIMEOVER:

                            // A time-over result shows an OK popup with no extra data. The check
                            // below gives it no sound.
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                                                                COtherGameTextXml.GetInstance.GetGameTextData(1583),
                                                                COtherGameTextXml.GetInstance.GetGameTextData(948),
                                                                COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                                                String.Empty,
                                                                ePopUpWhere.NONE,
                                                                null);
                            break;
                    }

                    // Every type except GACHA_TIMEOVER plays the one-shot sound, including type
                    // values that no case above matched.
                    if(rev.type != LUCKY_GACHA_TYPE.GACHA_TIMEOVER)
                        CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0015");

                    // The loader is closed for every result type, including types not listed
                    // above.
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            // World enter and world leave acknowledgements share this body and the reconnect
            // handling below.
            case PACKET.X2G_WD_WORLD_ENTER_ACK:
            case PACKET.X2G_WD_WORLD_LEAVE_ACK:
                {
                    X2G_WD_WORLD_ENTER_ACK rev = message_.GetData<X2G_WD_WORLD_ENTER_ACK>();
                    // MemLevelUpText is set to a fixed marker string naming this packet. The
                    // loader is closed before the reconnect flags are examined.
                    CGUIInventoryMngr.GetInstance.MemLevelUpText = "X2G_WD_WORLD_ENTER_ACK";
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    // The reconnect flags choose the path. A town reconnect (town set, dungeon and
                    // boss clear) ends reconnecting, clears the town flag, reopens the tutorial
                    // chat and returns true. A dungeon reconnect without a boss ends reconnecting,
                    // clears the dungeon flag and returns true. A dungeon with a boss clears
                    // world-boss and rank-battle state, ends reconnecting, and then carries on
                    // into the zone move. MemTown is set by the login acknowledgement's reconnect
                    // branch.
                    if (CReconnectManager.GetInstance.MemTown && CReconnectManager.GetInstance.MemisDungeon == false && CReconnectManager.GetInstance.MemWorldBoss == false)
                    {
                        CReconnectManager.GetInstance.EndReconnect();
                        CReconnectManager.GetInstance.MemTown = false;
                        CNGUIMngr.GetInstance.OpentutorialChat();
                        return true;
                    }
                    else if (CReconnectManager.GetInstance.MemisDungeon && CReconnectManager.GetInstance.MemWorldBoss == false)
                    {
                        CReconnectManager.GetInstance.EndReconnect();
                        CReconnectManager.GetInstance.MemisDungeon = false;
                        return true;
                    }
                    else if (CReconnectManager.GetInstance.MemisDungeon && CReconnectManager.GetInstance.MemWorldBoss)
                    {
                        CReconnectManager.GetInstance.MemWorldBoss = false;
                        CReconnectManager.GetInstance.WorldBossClear();
                        CReconnectManager.GetInstance.RankBattleClear();
                        CReconnectManager.GetInstance.EndReconnect();
                    }
                    // Close delegates are cleared before the zone change is queued. Every path
                    // that reaches this point, including the boss reconnect, passes through here.
                    CNGUIMngr.GetInstance.CloseDelegateClear();
                    // MemMoveZone guards the queue. The three steps (fade out, fade update, zone
                    // load) are appended once, and an acknowledgement arriving while the flag is
                    // still true adds nothing. The step order matters, since the zone load runs
                    // after the fade.
                    if (false == MemMoveZone)
                    {
                        MemMoveZone = true;

                        MemFucActionList.AddNewFunList(FadeOutStart);
                        MemFucActionList.AddNewFunList(FadeUpdate);
                        MemFucActionList.AddNewFunList(LoadFrameZone);
                    }

                    // MemBreakMessage is cleared on this path whether or not the steps were queued
                    // by this call.
                    AsyncSocketSampleApp.FrmClient.GetInstance.MemBreakMessage = false;
                }

                // Unlike almost every other case, this path returns false to the caller instead of
                // true.
                return false;
             case PACKET.X2G_IT_DELETE_INVENCARD_ACK:
                 {
                     X2G_IT_DELETE_INVENCARD_ACK rev = message_.GetData<X2G_IT_DELETE_INVENCARD_ACK>();

                    // A late reply opens the timeout popup but does not stop the case.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_DELETE_INVENCARD_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                    }

                    // On failure this case closes no loader; it only shows the explanation popup.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                         CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                             COtherGameTextXml.GetInstance.GetGameTextData(1630));
                         return true;
                     }
                     int iSoldierCode = 0;
                    // The soldier code for the deleted pk is read from MemMercenaryData before the
                    // entry is removed. If several entries match, the last match wins.
                    foreach (KeyValuePair<uint, CSoldierDataBase> node in SoldierBaseData.GetInstance.MemMercenaryData)
                     {
                        if (rev.mercenarypk == node.Value.pk_)
                        {
                            iSoldierCode = node.Value.code_;
                        }
                     }
                    // Delete is called with the mercenary pk whether or not the loop above found a
                    // matching entry.
                    SoldierBaseData.GetInstance.Delete(rev.mercenarypk);
                 }
                 return true;
            case PACKET.X2G_WD_CREATEDUNGEON_ACK:
                {

                    X2G_WD_CREATEDUNGEON_ACK rev = message_.GetData<X2G_WD_CREATEDUNGEON_ACK>();

                    // A late reply only opens the timeout popup, and the result is still checked.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_WD_CREATEDUNGEON_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                    }

                    // A failed dungeon creation sets NotCoercively back to false (the rank match
                    // case sets it true), then closes the loader and shows the explanation.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.NotCoercively = false;
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                            COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }
                    // Success only closes the loader. No dungeon data is applied from this reply.
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_QT_CHAR_QUEST_INSERT_ACK:
                {
                    X2G_QT_CHAR_QUEST_INSERT_ACK rev = message_.GetData<X2G_QT_CHAR_QUEST_INSERT_ACK>();
                    // ERR_QUEST_INSERT_HAVE_IT_COMPLETED is a silent failure, while other errors
                    // show the raw result. Both paths close the loader and stop before any quest
                    // is inserted.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        if(rev.result != RET.ERR_QUEST_INSERT_HAVE_IT_COMPLETED)
                        {

                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_QT_CHAR_QUEST_INSERT_ACK = " + rev.result,
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        }
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }
                    // type becomes 1 only when the quest has condition data whose Type is 1;
                    // otherwise it stays 0. ContainsKey is tested first, so the indexer is never
                    // used for a quest without condition data.
                    byte type = 0;
                    if (CQuestDataManager.GetInstance.MemConditionData.ContainsKey((int)rev.questcode) && CQuestDataManager.GetInstance.MemConditionData[(int)rev.questcode].Type == 1)
                    {
                            type = 1;
                    }

                    // The client scenario flag is cleared before the quest is inserted.
                    // InsertQuest gets 0 as the turn and true as its last flag, which the list
                    // case does not pass.
                    CScenarioManager.GetInstance.MemClientScenarioFlag = false;
                    CQuestDataManager.GetInstance.InsertQuest(rev.questcode, type, 0, true);
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_QT_CHAR_QUEST_LIST_ACK:
                {
                    X2G_QT_CHAR_QUEST_LIST_ACK rev = message_.GetData<X2G_QT_CHAR_QUEST_LIST_ACK>();

                    // Server statuses are mapped to client quest statuses. Status 0 hits continue,
                    // which inside this switch moves to the next quest, so such quests are never
                    // inserted. A status none of the cases names leaves status at 0, and that
                    // quest is still inserted.
                    for (int n = 0; rev.questdata.Count > n; ++n)
                    {
                        _stQuestUpdate questdata = rev.questdata[n];

                        byte status = 0;

                        switch(questdata.status_)
                        {
                            case 0:
                                continue;
                            case (int)QUESTSTATUS.IN_PROGRESS:
                                status = (int)eQuestStatus.QUESTON;
                                break;
                            case (int)QUESTSTATUS.COMPLETED:
                                status = (int)eQuestStatus.COMPLETED;
                                break;
                            case (int)QUESTSTATUS.READY_FOR_REPORT:
                                status = (int)eQuestStatus.READY;
                                break;
                            case (int)QUESTSTATUS.REPORTED:
                                status = (int)eQuestStatus.REPORT;
                                break;
                        }
                        CQuestDataManager.GetInstance.InsertQuest(questdata.questcode_, status, questdata.turn_);
                    }
                    // Progress values are applied only after every quest from the list has been
                    // inserted, so each progress row can find its quest.
                    for (int n = 0; rev.progressdata.Count > n; ++n)
                    {
                        _stQuestProgressUpdate progressdata = rev.progressdata[n];

                        CQuestDataManager.GetInstance.UpdateQuestNumber(progressdata.questcode_, progressdata.order_, progressdata.currentvalue_);
                    }

                    // QUEST_LIST is raised once after both lists are applied, with no payload.
                    CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.QUEST_LIST, null);
                }
                return true;
            case PACKET.X2G_QT_CHAR_QUEST_REWARD_ACK:
                {
                    X2G_QT_CHAR_QUEST_REWARD_ACK rev = message_.GetData<X2G_QT_CHAR_QUEST_REWARD_ACK>();
                    // ERR_QUEST_BAD_STATUS_FOR_REWARD ends quietly, while other errors show the
                    // raw result. Both close the loader and stop before any reward is applied.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        if(rev.result != RET.ERR_QUEST_BAD_STATUS_FOR_REWARD)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_QT_CHAR_QUEST_REWARD_ACK = " + rev.result,
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        }
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }
                    for (int n = 0; rev.rewarditem.Count > n; ++n)
                    {
                        _stQuestRewardItem reward = rev.rewarditem[n];

                        // exp_ and money_ are new totals. The differences are taken before the
                        // setters run. Experience from 1200 to 1500 reports 300 exp, money from
                        // 800 to 1300 reports 500, and both appear in one notice chat line.
                        UInt64 expResult = (UInt64)reward.exp_ - CPlayerManager.GetInstance.MyPlayerData.MemExp;
                        int MoneyResult = reward.money_ - CPlayerManager.GetInstance.MyPlayerData.GetMoney(); // 얼마나 증가하는지 UI에 보예주는용도 => 사용된게 없다?
                        CPlayerManager.GetInstance.MyPlayerData.SetExp(reward.exp_);
                        CPlayerManager.GetInstance.MyPlayerData.SetMoney(reward.money_);
                        CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData(1083) + expResult + "exp, " + MoneyResult + COtherGameTextXml.GetInstance.GetGameTextData(1142), string.Empty, CHAT_TYPE.eChat_Type_Notice);

                        // The chat view is redrawn only when the current tab is not the whisper
                        // tab. The line was added to chat in either case.
                        if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                        {
                            CChatManager.GetInstance.RenderChatting();
                        }

                        // Each reward item found in the item table gets a notice and a chat line
                        // built by CNotices.GetItem from its name and count. Codes missing from
                        // the table add nothing.
                        foreach(var node in reward.itemdata_)
                        {
                            CBaseItem bdata = COtherXMLParser.GetInstance.GetItemData((int)node.itemcode_);
                            if (bdata != null)
                            {
                                CChatManager.GetInstance.AddNotice(CNotices.GetInstance.GetItem(bdata.MemItemName, (int)node.itemcount_));
                                CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData(1083) + CNotices.GetInstance.GetItem(bdata.MemItemName, (int)node.itemcount_), string.Empty, CHAT_TYPE.eChat_Type_Notice);

                                if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                                {
                                    CChatManager.GetInstance.RenderChatting();
                                }
                            }
                        }
                        
                    }
                    // Reward cards are added with ScrollAdd's flag set to true, but only when the
                    // card code exists in the mercenary table.
                    for (int n = 0; rev.rewardcard.Count > n; ++n)
                    {
                        _stMercenaryData mercen = rev.rewardcard[n];

                        CMercenaryBase mb_CardData = COtherXMLParser.GetInstance.GetMercenaryData(mercen.code_);
                        if (mb_CardData != null)
                        {
                            SoldierBaseData.GetInstance.ScrollAdd(mercen, mb_CardData, true);
                        }
                    }
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_QT_CHAR_QUEST_DELETE_ACK:
                {
                    X2G_QT_CHAR_QUEST_DELETE_ACK rev = message_.GetData<X2G_QT_CHAR_QUEST_DELETE_ACK>();
                    // Failure closes the loader and shows the explanation. Success removes the
                    // quest by code and does not close the loader in this case.
                    if (RET.ERR_SUCCESS != rev.result)
                    {

                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }
                    
                    CQuestDataManager.GetInstance.DeleteQuest(rev.questcode);
                }
                return true;
            case PACKET.X2G_QT_CHAR_QUEST_UPDATE_ACK:
                {

                    X2G_QT_CHAR_QUEST_UPDATE_ACK rev = message_.GetData<X2G_QT_CHAR_QUEST_UPDATE_ACK>();

                    // Only three statuses are mapped here. Status 0, COMPLETED and any other value
                    // leave status at 0, and every entry is still passed to ChangeQuest.
                    for (int n = 0; rev.questdata.Count > n; ++n)
                    {
                        _stQuestUpdate questdata = rev.questdata[n];

                        byte status = 0;

                        switch (questdata.status_)
                        {
                            case (int)QUESTSTATUS.IN_PROGRESS:
                                status = (int)eQuestStatus.QUESTON;
                                break;
                            case (int)QUESTSTATUS.READY_FOR_REPORT:
                                status = (int)eQuestStatus.READY;
                                break;
                            case (int)QUESTSTATUS.REPORTED:
                                status = (int)eQuestStatus.REPORT;
                                break;
                        }
                        CQuestDataManager.GetInstance.ChangeQuest(questdata.questcode_, status, questdata.turn_);
                    }
                }
                return true;
            case PACKET.X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK:
                {

                    X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK rev = message_.GetData<X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK>();

                    // Progress updates pass true as the last argument of UpdateQuestNumber. The
                    // quest list case calls it without that argument.
                    for (int n = 0; rev.progressdata.Count > n; ++n)
                    {
                        _stQuestProgressUpdate progressdata = rev.progressdata[n];

                        CQuestDataManager.GetInstance.UpdateQuestNumber(progressdata.questcode_, progressdata.order_, progressdata.currentvalue_, true);
                    }
                }
                return true;
                case PACKET.X2G_IT_BUY_ITEMORCARD_ACK:
                {
                    X2G_IT_BUY_ITEMORCARD_ACK rev = message_.GetData<X2G_IT_BUY_ITEMORCARD_ACK>();

                    // A late purchase reply only opens the timeout popup. The result and items
                    // below are still handled.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_BUY_ITEMORCARD_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                    }

                    // Every failure closes the loader. A full inventory gets its own small popup
                    // whose callback is OpenInven; other codes show the raw result.
                    if (rev.result != RET.ERR_SUCCESS)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();

                        if (rev.result == RET.ERR_ITEM_BUY_NOT_EMPTY_SLOT)
                        {
                            CDebug.GetInstance.Sm("아이템 가득참 서버 X2G_IT_BUY_ITEMORCARD_ACK = " + rev.result.ToString());
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL, COtherGameTextXml.GetInstance.GetGameTextData(1662),
                            COtherGameTextXml.GetInstance.GetGameTextData(673), COtherGameTextXml.GetInstance.GetGameTextData(1533), COtherGameTextXml.GetInstance.GetGameTextData(1549),
                            ePopUpWhere.NONE, 0, OpenInven);
                            return true;
                        }

                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_IT_BUY_ITEMORCARD_ACK = " + rev.result,
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // 구입돈 값으로 변경처리
                    int MoneyResult = rev.money - CPlayerManager.GetInstance.MyPlayerData.GetMoney();

                    // MoneyResult was taken as the new balance minus the old one, before SetMoney
                    // runs, and it drives the chat text below. strItemName ends up holding the
                    // name of the last purchased item.
                    string strItemName = string.Empty;

                    for (int i = 0; i < rev.itemdata.Count; i++)
                    {
                        _stItemData Itemdata = rev.itemdata[i];

                        CBaseItem bitem = COtherXMLParser.GetInstance.GetItemData((int)Itemdata.itemcode_);
                        // Only item codes 10704 and 10710 get a purchase-complete popup, showing
                        // totalCnt followed by text 1780. Other purchases are added without a
                        // popup.
                        if(bitem.MemItemCode == 10704 || bitem.MemItemCode == 10710)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.BUYCOMPLETE, COtherGameTextXml.GetInstance.GetGameTextData(1519), 
                                                bitem.MemItemName + " " + rev.totalCnt + COtherGameTextXml.GetInstance.GetGameTextData(1780), 
                                                COtherGameTextXml.GetInstance.GetGameTextData(1533), 
                                                string.Empty, 
                                                ePopUpWhere.BUYCOMPLETE, 
                                                bitem);
                        }
                        // Every purchased item is added with its equip part, index, count, enchant
                        // and option slots, option values, durability, grade and pk.
                        CInventoryManager.GetInstance.MemInven.AddItem(bitem, Itemdata.equippart_, Itemdata.itemindex_, Itemdata.itemcount_,
                                                                   Itemdata.enchantslot_, Itemdata.itemslot1, Itemdata.itemslot2, Itemdata.itemslot3,
                                                                   Itemdata.itemslot4, Itemdata.itemslot5, Itemdata.itemslotvlue1, Itemdata.itemslotvlue2,
                                                                   Itemdata.itemslotvlue3, Itemdata.itemslotvlue4, Itemdata.itemslotvlue5, Itemdata.durability, Itemdata.grade, Itemdata.pk_);
                        strItemName = bitem.MemItemName;
                    }
                    // The balance is replaced only after all items were added. The shop panel then
                    // receives the new total as a string.
                    CPlayerManager.GetInstance.MyPlayerData.SetMoney(rev.money);

                    CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.PANEL_SHOP_BUY_ITEM, rev.money.ToString());

                    // The sign of MoneyResult chooses the text pair. A positive value uses texts
                    // 180 and 181. A negative value is turned positive and uses 183 and 182. Zero
                    // adds no chat line. For example, a balance going from 5000 to 3800 gives
                    // -1200, which is shown as 1200.
                    if (0 < MoneyResult)
                    { 
                        CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData(1083) + MoneyResult.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(180), string.Empty, CHAT_TYPE.eChat_Type_Notice);

                        if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                        {
                            CChatManager.GetInstance.RenderChatting();
                        }

                        CChatManager.GetInstance.AddNotice(strItemName + COtherGameTextXml.GetInstance.GetGameTextData(181));

                        if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                        {
                            CChatManager.GetInstance.RenderChatting();
                        }
                    }
                    else if (0 > MoneyResult)
                    {
                        MoneyResult = Mathf.Abs(MoneyResult);
                        CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData(1083) + MoneyResult.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(183), string.Empty, CHAT_TYPE.eChat_Type_Notice);

                        if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                        {
                            CChatManager.GetInstance.RenderChatting();
                        }

                        CChatManager.GetInstance.AddNotice(strItemName + COtherGameTextXml.GetInstance.GetGameTextData(182));

                        if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                        {
                            CChatManager.GetInstance.RenderChatting();
                        }
                    }

                    // The dungeon entry sweep totals are recomputed after the purchase, as in the
                    // destroy and item update cases.
                    CUI_DungeonEnter cui_dungeonenter = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_DungeonEnter>("DungeonEnterWin");
                    if (cui_dungeonenter != null)
                        cui_dungeonenter.SetTotalSweepData();
                }
                return true;
            case PACKET.X2G_IT_SELL_ITEM_ACK:
                {
                    X2G_IT_SELL_ITEM_ACK rev = message_.GetData<X2G_IT_SELL_ITEM_ACK>();

                    // A late sale reply only opens the timeout popup, and the result is still
                    // checked.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_SELL_ITEM_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                    }

                    // The loader is closed before the result check, so it is hidden on both the
                    // failure and the success path.
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                   COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // Each sold item is removed from the local player's inventory by item index.
                    // The count is narrowed to a byte, so counts from 0 to 255 pass unchanged.
                    // SaleItem runs once for each sold entry.
                    for (int i = 0; rev.sellitem.Count > i; ++i)
                    {
                        _stSellItem sellitem = rev.sellitem[i];
                        CInventoryManager.GetInstance.SellItem(CPlayerManager.GetInstance.MyPlayerData.MemID, sellitem.itemindex_, (byte)sellitem.itemcount); // 팔때 고유 인덱스 보내줌

                        CGUIInventoryMngr.GetInstance.SaleItem();
                    }

                    // Sold cards are deleted using each entry's itemindex_ as the soldier pk.
                    // SaleSoldier runs once for each card.
                    for (int i = 0; rev.sellcard.Count > i; ++i)
                    {
                        _stSellCard sellcard = rev.sellcard[i];
                        SoldierBaseData.GetInstance.Delete(sellcard.itemindex_);
                        CGUIInventoryMngr.GetInstance.SaleSoldier();
                    }

                    // charmoney is the balance after the sale and replaces the stored balance.
                    CPlayerManager.GetInstance.MyPlayerData.SetMoney(rev.charmoney);

                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(1211),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);

                    // The right scroll is resized from the inventory count only after all removals
                    // are done.
                    CGUIInventoryMngr.GetInstance.SetRightScrollCount( CInventoryManager.GetInstance.MemInven.MemInven.Count);
                }
                return true;
            case PACKET.X2G_IT_PICKUP_ITEM_ACK:
                {
                    X2G_IT_PICKUP_ITEM_ACK rev = message_.GetData<X2G_IT_PICKUP_ITEM_ACK>();
                    // A failure shows the raw result and closes the loader but does not return.
                    // The item list is walked in both cases.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_IT_PICKUP_ITEM_ACK = " + rev.result,
               COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                    }

                    // For each known item, the player's option values 1 and 2 are first set from
                    // that item, and then the item is added. With several items, the values left
                    // stored are those of the last known item.
                    for (int n = 0; rev.itemdata.Count > n; n++)
                    {
                        _stItemData itemdata = rev.itemdata[n];
                        CBaseItem bitem = COtherXMLParser.GetInstance.GetItemData((int)itemdata.itemcode_);

                        if (bitem != null)
                        {
                            CPlayerManager.GetInstance.MyPlayerData.SetItemOpVlue1(itemdata.itemslotvlue1);
                            CPlayerManager.GetInstance.MyPlayerData.SetItemOpVlue2(itemdata.itemslotvlue2);

                            CInventoryData inven = CInventoryManager.GetInstance.MemInven;
                            inven.AddItem(bitem,
                                          itemdata.equippart_,
                                          itemdata.itemindex_,
                                          itemdata.itemcount_,
                                          itemdata.enchantslot_,
                                          itemdata.itemslot1,
                                          itemdata.itemslot2,
                                          itemdata.itemslot3,
                                          itemdata.itemslot4,
                                          itemdata.itemslot5,
                                          itemdata.itemslotvlue1,
                                          itemdata.itemslotvlue2,
                                          itemdata.itemslotvlue3,
                                          itemdata.itemslotvlue4,
                                          itemdata.itemslotvlue5,
                                          itemdata.durability,
                                          itemdata.grade,
                                          itemdata.pk_);

                            CEtcItem etc = bitem as CEtcItem;
                            CEquipItem equi = bitem as CEquipItem;

                            
                        }                        
                    }
                }
                return true;
            case PACKET.X2G_IT_UPDATE_ITEM_NTF:
                {
                    X2G_IT_UPDATE_ITEM_NTF rev = message_.GetData<X2G_IT_UPDATE_ITEM_NTF>();

                    // itemName tracks the item from the last processed entry. It is reassigned on
                    // each entry for the local player, so a missing item on the final such entry
                    // leaves it null even if earlier entries were found.
                    COwnItem itemName = null;

                    for (int n = 0; rev.updateitem.Count > n; n++)
                    {
                        _stUpdateItemcard updateitem = rev.updateitem[n];
                        // Entries for other characters are skipped, so only the local player's
                        // inventory changes.
                        if (CPlayerManager.GetInstance.MyID != updateitem.charpk)
                            continue;

                        itemName = CInventoryManager.GetInstance.MemInven.FindItemByIndexNum(updateitem.itemindex_);
                        // An unknown item index adds a chat notice showing the index, and the loop
                        // moves on.
                        if (itemName == null)
                        {
                            CChatManager.GetInstance.AddNotice("ItemCodeError : " + updateitem.itemindex_);
                            continue;
                        }
                        // itemcount_ is the new count, not a change, so it replaces the stored
                        // count.
                        itemName.MemCount = updateitem.itemcount_;                       
                    }

                    CUI_DungeonEnter cui_dungeonenter = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_DungeonEnter>("DungeonEnterWin");
                    if (cui_dungeonenter != null)
                        cui_dungeonenter.SetTotalSweepData();

                    // After the sweep refresh, the case ends quietly when no entry matched an
                    // item.
                    if (itemName == null)
                    {
                        return true;
                    }

                    // Items with codes 10601 to 10603 inclusive are updated without the
                    // purchase-complete popup. Any other code shows the popup, and only for the
                    // last updated item.
                    if(itemName.MemBaseItem.MemItemCode >= 10601 && itemName.MemBaseItem.MemItemCode <= 10603)
                    {
                        return true;
                    }

                    CPopupManager.GetInstance.PopUpOpen(ePopupType.BUYCOMPLETE, COtherGameTextXml.GetInstance.GetGameTextData(1519), 
                                                                                itemName.MemBaseItem.MemItemName,
                                                                                COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                                                                String.Empty,
                                                                                ePopUpWhere.BUYCOMPLETE,
                                                                                itemName.MemBaseItem);
                }
                return true;
            case PACKET.X2G_IT_USE_ITEM_ACK:
                {
                    X2G_IT_USE_ITEM_ACK rev = message_.GetData<X2G_IT_USE_ITEM_ACK>();
                    COwnItem itemName = null;

                    // This walk matches the update notification: only the local player's entries,
                    // counts set to the reported totals, and unknown indices noted in chat. No
                    // popup follows.
                    for (int n = 0; rev.useitem.Count > n; n++)
                    {
                        _stUseItemChar useitem = rev.useitem[n];
                        if (CPlayerManager.GetInstance.MyID != useitem.charpk)
                            continue;

                        itemName = CInventoryManager.GetInstance.MemInven.FindItemByIndexNum(useitem.itemindex_);
                        if (itemName == null)
                        {
                            CChatManager.GetInstance.AddNotice("ItemCodeError : " + useitem.itemindex_);
                            continue;
                        }

                        itemName.MemCount = useitem.itemcount_;
                    }

                    CUI_DungeonEnter cui_dungeonenter = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_DungeonEnter>("DungeonEnterWin");
                    if (cui_dungeonenter != null)
                        cui_dungeonenter.SetTotalSweepData();
                }
                return true;
            case PACKET.X2G_IT_EQUIP_UPDATE_ACK:
                {
                    X2G_IT_EQUIP_UPDATE_ACK rev = message_.GetData<X2G_IT_EQUIP_UPDATE_ACK>();

                    // A failed equip change closes the loader, shows the explanation and stops
                    // before any equip or inventory change.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                   COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // New equips switch the inventory manager to equip type 1. Each item is added
                    // to equip storage and to the player's equipData list, then the equip panel is
                    // redrawn and the right filter reset to all.
                    if (0 < rev.equipdata.Count)
                    { 
                        CUI_SoldierInventory UI_Inven = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
                        CGUIInventoryMngr.GetInstance.SetEquipType(1);

                        foreach (_stItemData itemdata in rev.equipdata)
                        {
                            CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)itemdata.itemcode_);

                            CInventoryManager.GetInstance.MemEquip.AddEquipItem(item, itemdata.equippart_, itemdata.itemindex_, itemdata.itemcount_,
                                                                                itemdata.enchantslot_, itemdata.itemslot1, itemdata.itemslot2, itemdata.itemslot3,
                                                                                itemdata.itemslot4, itemdata.itemslot5, itemdata.itemslotvlue1, itemdata.itemslotvlue2,
                                                                                itemdata.itemslotvlue3, itemdata.itemslotvlue4, itemdata.itemslotvlue5, itemdata.durability,
                                                                                itemdata.grade, itemdata.pk_);

                            CPlayerManager.GetInstance.MyPlayerData.equipData.Add(itemdata);
                        }
                        UI_Inven.MemCenter.ItemEquipUpdate();
                        CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_All);
                    }

                    // Unequips first remove at most one matching entry from equipData, then move
                    // every unequipped item back into the inventory.
                    if (0 < rev.unequipdata.Count)
                    {
                        CUI_SoldierInventory UI_Inven = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
                        if (UI_Inven != null)
                        {
                            for (int i = 0; i < CPlayerManager.GetInstance.MyPlayerData.equipData.Count; i++)
                            {
                                // Removal from equipData runs only while the equip type is 0.
                                // Because the equip block above sets type 1 whenever it ran,
                                // removal happens only when the packet carried no new equips.
                                if (CGUIInventoryMngr.GetInstance.GetEquipTyoe() == 0 /*장착상태변경시*/)
                                {
                                    // Unequip type 2 removes the entry matching either render slot
                                    // 0 or 1. Type 1 removes the entry shown in the clicked tab,
                                    // whose number is one-based, so tab 2 maps to render slot 1.
                                    // Every removal breaks out of the loop, so at most one entry
                                    // leaves equipData per packet.
                                    if (CGUIInventoryMngr.GetInstance.GetUEquipType() == 2)
                                    {
                                        // 교체해제인 경우 하나만 지면 됨
                                        if (UI_Inven.MemCenter.GetEquipItemRender(0) != null)
                                            if (CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_ == UI_Inven.MemCenter.GetEquipItemRender(0).MemItemIndex)
                                            {
                                                CPlayerManager.GetInstance.MyPlayerData.equipData.RemoveAt(i);
                                                break;
                                            }
                                        if (UI_Inven.MemCenter.GetEquipItemRender(1) != null)
                                            if (CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_ == UI_Inven.MemCenter.GetEquipItemRender(1).MemItemIndex)
                                            {
                                                CPlayerManager.GetInstance.MyPlayerData.equipData.RemoveAt(i);
                                                break;
                                            }
                                    }
                                    else if (CGUIInventoryMngr.GetInstance.GetUEquipType() == 1)
                                    {
                                        if (CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_ == UI_Inven.MemCenter.GetEquipItemRender(UI_Inven.MemCenter.GetClickTapNumber() - 1).MemItemIndex)
                                        {
                                            CPlayerManager.GetInstance.MyPlayerData.equipData.RemoveAt(i);
                                            break;
                                        }
                                    }
                                    // After the type checks, the clicked-tab comparison runs again
                                    // for any unequip type. A type other than 1 or 2 therefore
                                    // still removes the clicked tab's item.
                                    if (CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_ == UI_Inven.MemCenter.GetEquipItemRender(UI_Inven.MemCenter.GetClickTapNumber() - 1).MemItemIndex)
                                    {
                                        CPlayerManager.GetInstance.MyPlayerData.equipData.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                        }

                        // Each unequipped item clears whichever render slot holds its index and
                        // then goes back into the inventory. AddItem gets an extra false argument
                        // here that the other inventory adds do not pass.
                        foreach (_stItemData itemdata in rev.unequipdata)
                        {
                            if (UI_Inven.MemCenter.GetEquipItemRender(0) != null && itemdata.itemindex_ == UI_Inven.MemCenter.GetEquipItemRender(0).MemItemIndex)
                            {
                                UI_Inven.MemCenter.SetEquipItemRender(null, 0);
                            }
                            if (UI_Inven.MemCenter.GetEquipItemRender(1) != null && itemdata.itemindex_ == UI_Inven.MemCenter.GetEquipItemRender(1).MemItemIndex)
                            {
                                UI_Inven.MemCenter.SetEquipItemRender(null, 1);
                            }
                            CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)itemdata.itemcode_);
                            CInventoryManager.GetInstance.MemInven.AddItem(item, itemdata.equippart_, itemdata.itemindex_, itemdata.itemcount_,
                                                                        itemdata.enchantslot_, itemdata.itemslot1, itemdata.itemslot2, itemdata.itemslot3,
                                                                        itemdata.itemslot4, itemdata.itemslot5, itemdata.itemslotvlue1, itemdata.itemslotvlue2,
                                                                        itemdata.itemslotvlue3, itemdata.itemslotvlue4, itemdata.itemslotvlue5, itemdata.durability, itemdata.grade, itemdata.pk_, false);
                           
                        }

                        UI_Inven.MemCenter.ItemEquipUpdate();
                        CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_All);
                    }

                    // The equip type returns to 0 once both lists are processed, so the next
                    // packet starts in the state where unequip removal is allowed.
                    CGUIInventoryMngr.GetInstance.SetEquipType(0);

                    // The local player's zone object has its change state put back to Ready and
                    // its load state to None, restarting both after the equipment changed.
                    CZoneMyPlayer zone = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID) as CZoneMyPlayer;

                    zone.MemChangeObjectState = CZoneObject.eChangeObjectState.Ready;
                    zone.MemCharacterLoadState = CZoneObject.eCharacterLoadState.None;
                    CNGUIMngr.GetInstance.CloseSmallLoad();

                    // The inventory preview character is flagged to load again, and its model is
                    // marked as not ready.
                    CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
                    CGUIInventoryRender.GetInstance.MemInvenModelState = false;

                    // The equip error flag is cleared and the item group buttons are rebuilt,
                    // closing out the equip change.
                    CGUIInventoryMngr.GetInstance.MemItemEquipErrors = false;
                    CGUIInventoryMngr.GetInstance.ItemGroupAllBtnSetting();
                }
                return true;
                
            case PACKET.X2G_TUTORIALEND_ACK:
                {
                    X2G_TUTORIALEND_ACK rev = message_.GetData<X2G_TUTORIALEND_ACK>();

                    // A late tutorial reply opens the timeout popup and stops before the state is
                    // stored.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_TUTORIALEND_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }
                    // Only the local character's tutorial state is stored. A state of 10 or above
                    // also destroys the tutorial and reports full progress through GPGSMng.
                    if (rev.charPk_ == ObleBex.CPlayerManager.GetInstance.MyID)
                    {
                        ObleBex.CPlayerManager.GetInstance.MyPlayerData.MemTutorial = (eTutorialState)rev.state_;

                        if (10 <= rev.state_)
                        {
                            // GameObject.Find returns null when no active object has that name. In
                            // that case the destroy step is skipped, and the progress report still
                            // goes out.
                            var cTutorial =  UnityEngine.GameObject.Find("TutorialManager");
                            if(null != cTutorial)
                            {
                                cTutorial.GetComponent<CTutorialManager>().DestroyTutorial();
                            }

                            Singleton<GPGSMng>.INSTANCE.ReportProgress("YOUR_GPGS_ACHIEVEMENT_ID_TUTORIAL_CLEAR", 100.0);
                        }
                    }
                }
                return true;
            case PACKET.X2G_CH_HONORPOINT_NTF:
                {
                    X2G_CH_HONORPOINT_NTF rev = message_.GetData<X2G_CH_HONORPOINT_NTF>();

                    // honorpoint is the new total and replaces the stored honor.
                    CPlayerManager.GetInstance.MyPlayerData.SetHonor(rev.honorpoint);
                }
                return true;
            case PACKET.X2G_CH_CASH_NTF:
                {
                    X2G_CH_CASH_NTF rev = message_.GetData<X2G_CH_CASH_NTF>();
                    // cash is the new total and replaces the stored cash.
                    CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(rev.cash);
                }
                return true;
            case PACKET.X2G_WD_BATTLEOPTION_ACK:
                {
                    X2G_WD_BATTLEOPTION_ACK rev = message_.GetData<X2G_WD_BATTLEOPTION_ACK>();
                    // A failed battle option shows the explanation and stops before the money is
                    // changed.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // 주는 돈 값으로 변경처리
                    int MoneyResult = CPlayerManager.GetInstance.MyPlayerData.GetMoney();
                    // MoneyResult holds the balance from before this update. SetMoneyByBuff then
                    // stores the server's amount as the new balance.
                    CPlayerManager.GetInstance.MyPlayerData.SetMoneyByBuff(rev.money);

                    // A chat line is added only when the new amount is above the old one, for
                    // example 1000 to 1300. An equal or smaller amount adds no line.
                    if (0 < rev.money - MoneyResult)
                    { 
                        CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData(1083) + CNotices.GetInstance.GetMoney(MoneyResult.ToString()), string.Empty, CHAT_TYPE.eChat_Type_Notice);
                    }

                    MoneyResult = rev.money - MoneyResult;

                    // The chat view is redrawn whether or not a line was added, unless the whisper
                    // tab is current.
                    if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                    {
                        CChatManager.GetInstance.RenderChatting();
                    }
                }
                return true;
            // 보상 획득
            case PACKET.X2G_CH_PICKUP_BONUS_NTF:
                {
                    X2G_CH_PICKUP_BONUS_NTF rev = message_.GetData<X2G_CH_PICKUP_BONUS_NTF>();
                    CATEGORIZE type = (CATEGORIZE)rev.categorize;
                    // categorize chooses which field bonus replaces, and each value is a new
                    // total. Hell tickets change nothing here, and categories not listed are
                    // ignored.
                    switch (type)
                    {
                        case CATEGORIZE.CATEGORIZE_MONEYTYPE:
                            // The old balance is kept so the chat line can be added only on an
                            // increase. Rendering follows unless the whisper tab is current.
                            int NoticeMoney = CPlayerManager.GetInstance.MyPlayerData.GetMoney();
                            CPlayerManager.GetInstance.MyPlayerData.SetMoney(rev.bonus);

                            if(rev.bonus > NoticeMoney)
                                CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData(1083) + CNotices.GetInstance.GetMoney(NoticeMoney.ToString()), string.Empty, CHAT_TYPE.eChat_Type_Notice);

                            NoticeMoney = rev.bonus - NoticeMoney;

                            if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                            {
                                CChatManager.GetInstance.RenderChatting();
                            }
                            break;
                        case CATEGORIZE.CATEGORIZE_CASHTYPE:
                            CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(rev.bonus);
                            break;
                        case CATEGORIZE.CATEGORIZE_HONORPOINTTYPE:
                            CPlayerManager.GetInstance.MyPlayerData.SetHonor(rev.bonus);
                            break;
                        case CATEGORIZE.CATEGORIZE_HELLTICKET:
                            break;
                    }
                }
                return true;
            case PACKET.X2G_IT_LOADMYZONELIST_ACK:
                {
                    X2G_IT_LOADMYZONELIST_ACK rev = message_.GetData<X2G_IT_LOADMYZONELIST_ACK>();
                    // The zone code dictionary from the server replaces the open map list
                    // outright. The best difficulty is reset to 0 and rebuilt from its keys.
                    CMapDataManager.GetInstance.MemOpenMapList = rev.zonecodelist;

                    bool indefinite = false;
                    long minMap = 1001;
                    
                    CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest = 0;

                    // Key 1 marks the indefinite entry. Key 21814 sets best difficulty 3. A key of
                    // 20000 or more sets 2 while best is below 3, and 10000 or more sets 1 while
                    // best is below 2. Each branch only raises the value, so the result is the
                    // highest tier present in any key order. Keys 10500 then 20500 give 2, and
                    // 20500 then 10500 also give 2.
                    foreach (uint key in CMapDataManager.GetInstance.MemOpenMapList.Keys)
                    {
                        if (key == 1u)
                        {
                            indefinite = true;
                        }
                        else if (key == 21814u)
                        {
                            //마스터 던전 오픈 완료 패킷
                            CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest = 3;
                        }
                        else if (20000u <= key && (CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest < 3))
                        {
                            //난이도 최대 오픈(중간 패킷) 해당 경우가 되기전 마스터던전에 도달하면 리셋하며 이 중간상태로 오지 않음.
                            CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest = 2;
                        }
                        else if (10000u <= key && CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest < 2)
                        {
                            //헬 오픈 여부
                            CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest = 1;
                        }

                        // minMap keeps the largest key seen, starting from 1001. A list holding
                        // only smaller keys, such as the key 1, still leaves 1001.
                        minMap = (minMap < key) ? key : minMap;
                    }

                    // The tier offset is capped at 2 and multiplied by 10000, then subtracted to
                    // turn the highest code into a base code. A highest key of 11012 at tier 1
                    // becomes 1012. Key 21814 at tier 3 uses the capped offset 20000 and becomes
                    // 1814.
                    int offset = CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest;
                    
                    offset = (offset <= 2) ? offset : 2;

                    offset *= 10000;

                    minMap -= offset;

                    //던전에서 최고로 오픈 된 던전의 상점 내 페이지를 매칭.
                    for (int i = 0; i < CDungeonIconData.GetInstance.MemDunCntList.Count; ++i)
                    {
                        // Each page has 3 rows of 6 dungeon positions. The break only leaves the
                        // innermost loop, so scanning continues and the last page containing the
                        // base code wins. With no match, MemNowDunPage keeps its previous value.
                        for (int j = 0; j < 3; ++j)
                        {
                            for (int k = 0; k < 6; ++k)
                            {
                                if (minMap == CDungeonIconData.GetInstance.MemDunCntList[i].DunPosList[j][k])
                                {
                                    CMapDataManager.GetInstance.MemNowDunPage = i;
                                    break;
                                }
                            }
                        }
                    }
                    // Key 1 is added with value 0 after the foreach has finished, not while the
                    // keys are being enumerated, and only when the server list lacked it.
                    if (indefinite == false)
                    {
                        CMapDataManager.GetInstance.MemOpenMapList.Add(1u, (byte)0);
                    }

                    // The selected difficulty is the best tier capped at 2. Tier 3 therefore still
                    // selects 2, and tiers 0 to 2 select themselves.
                    CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = Math.Min((byte)2, CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest);
                }
                return true;
            case PACKET.X2G_IT_LOAD_CARDCOLLECTION_ACK:
                {
                    X2G_IT_LOAD_CARDCOLLECTION_ACK rev = message_.GetData<X2G_IT_LOAD_CARDCOLLECTION_ACK>();

                    // Failure shows the raw result and closes the loader. The collection list
                    // below is applied anyway.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_IT_LOAD_CARDCOLLECTION_ACK = " + rev.result,
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                    }

                    // Every collection entry from the server is stored with its code and max
                    // level.
                    for( int i = 0; i < rev.cardcollection.Count; ++ i )
                    {
                        ServerNet.Protocol.Tcp._stCardCollection data = rev.cardcollection[i];

                        CMercenaryCollectionDataManager.GetInstance.AddServerData(data.code_, data.maxlevel_);
                    }
                }
                return true;
            case PACKET.X2G_IT_CARD_COLLECTION_UPDATE_ACK:
                {
                    X2G_IT_CARD_COLLECTION_UPDATE_ACK rev = message_.GetData<X2G_IT_CARD_COLLECTION_UPDATE_ACK>();

                    // Failure shows the raw result and closes the loader, and the update loop
                    // still runs.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_IT_CARD_COLLECTION_UPDATE_ACK = " + rev.result,
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                    }
                    bool is30 = false;
                    string name = string.Empty;
                    // Each card is updated in the collection manager. name keeps the table name of
                    // the last card. is30 becomes true if any entry has maxlevel_ of 1 or more.
                    for ( int i = 0; i < rev.cardcollection.Count; ++ i )
                    {
                        ServerNet.Protocol.Tcp._stCardCollection data = rev.cardcollection[i];

                        CMercenaryCollectionDataManager.GetInstance.UpdateCard(data.code_, data.maxlevel_);

						// 한번에 몇마리가 와도 30레벨 카드컬렉션 보상 팝업이 단일로 나오기 때문에, 
						// 2마리 이상이 레벨업했을 시, 마릿수 만큼 내 보유 카드를 체크해서 보상하도록 구현
						CMercenaryBase mergetType = COtherXMLParser.GetInstance.GetMercenaryData(data.code_);
                        name = mergetType.MemName;

                        if ( 1 <= data.maxlevel_ )
                        {
                            // 컬렉션 30레벨 달성에 따른 보상 연출 
							is30 = true;                            
                        }					
                    }

                    // When no entry set the flag, the case ends here with no popup or counter
                    // change.
                    if (!is30)
                    {
                        return true;
                    }

                    // 중첩 보상 처리
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainStatusWin"))
                    {
                        // With the main status window registered, the level-up text window shows
                        // the name stored in MemSoldierLevel30Name between texts 932 and 639. The
                        // window is opened and the pending count drops to 0. This branch reads the
                        // stored name and does not store this packet's name.
                        if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LevelUpTextWin"))
                        {
                            CDebug.GetInstance.Yh("용병 30레벨 카드컬렉션패킷");
							(CNGUIMngr.GetInstance.MemGUIList["LevelUpTextWin"] as CGUILevelUpText).SetTextData(
                                    CGUILevelUpText.eTextDataType.SOLDIER_30_LEVEP_UP, 
								COtherGameTextXml.GetInstance.GetGameTextData(932) + CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Name + 
                                COtherGameTextXml.GetInstance.GetGameTextData(639));
                        }
                        CNGUIMngr.GetInstance.OpenGUI(("LevelUpTextWin"));
                        CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Count = 0;
                    }                    
                    else if (0 != CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Count )
                    {
                        // Without the main status window, the popup is deferred. The first
                        // deferred card stores its own name and count 1. A further card raises the
                        // count and replaces the name with the count followed by text 1750, so a
                        // second deferred card leaves count 2 and a name starting with 2.
                        CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Count += 1;
                        CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Name = CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Count + COtherGameTextXml.GetInstance.GetGameTextData(1750);
                    }
                    else
                    {
                        CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Count += 1;
                        CMercenaryCollectionDataManager.GetInstance.MemSoldierLevel30Name = name;
                    }
                }
                return true;
            case PACKET.X2G_IT_ITEM_COLLECTION_INSERT_ACK:
                {
                    
                    X2G_IT_ITEM_COLLECTION_INSERT_ACK rev = message_.GetData<X2G_IT_ITEM_COLLECTION_INSERT_ACK>();
                    // A failed insert closes the loader, shows the explanation and adds nothing.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
               COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // Each inserted item collection code is added to the equipment collection
                    // manager.
                    for (int i = 0; i < rev.itemcollection.Count; i++)
                    {
                        _stItemCollection itemcollectiondata = rev.itemcollection[i];
                        CEquipCollectionDataManager.GetInstance.AddItem(itemcollectiondata.code);
                    }
                }
                return true;
            case PACKET.X2G_IT_LOAD_ITEMCOLLECTION_ACK:
                {
                    X2G_IT_LOAD_ITEMCOLLECTION_ACK rev = message_.GetData<X2G_IT_LOAD_ITEMCOLLECTION_ACK>();

                    // A failed load shows the raw result, closes the loader and stops.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_IT_LOAD_ITEMCOLLECTION_ACK = " + rev.result,
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }

                    // Server collection codes are stored through AddServerData, and then the
                    // loader is closed.
                    for( int i = 0; i < rev.itemcollection.Count; ++ i )
                    {
                        _stItemCollection data = rev.itemcollection[i];

                        CEquipCollectionDataManager.GetInstance.AddServerData(data.code); 
                    }

                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_IT_CARD_COLLECTION_INSERT_ACK:
                {
                    X2G_IT_CARD_COLLECTION_INSERT_ACK rev = message_.GetData<X2G_IT_CARD_COLLECTION_INSERT_ACK>();
                    // A failed card collection insert shows the explanation, closes the loader and
                    // stops.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }

                    // Each inserted card code is added to the mercenary collection, and the loader
                    // is closed afterwards.
                    for (int i = 0; i < rev.cardcollection.Count; i++)
                    {
                        ServerNet.Protocol.Tcp._stCardCollection carcollectiondata = rev.cardcollection[i];
                        CMercenaryCollectionDataManager.GetInstance.AddCard(carcollectiondata.code_);
                    }
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_CH_CHAR_KEY_UPDATE_NTF:
                {
                    X2G_CH_CHAR_KEY_UPDATE_NTF rev = message_.GetData<X2G_CH_CHAR_KEY_UPDATE_NTF>();

                    // Failure shows the explanation but does not stop. The key entries below are
                    // still applied.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                         CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                      COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                    }

                    for (int n = 0; rev.vecKeyData.Count > n; n++)
                    {
                        TimeSpan connetKeyTimer = CPlayerManager.GetInstance.MyPlayerData.PointTimer(rev.vecKeyData[n].remaintime);

                        _stKeyData KeyData = rev.vecKeyData[n];

                        // Type 1 resets satiation and type 2 resets the battle key, each with its
                        // value and remaining time. Other types are ignored.
                        if(KeyData.type == 1)
                        {
                            CPlayerManager.GetInstance.MyPlayerData.ResettingSatiation(KeyData.value, KeyData.remaintime);
                        }
                        else if(KeyData.type == 2)
                        {
                            CPlayerManager.GetInstance.MyPlayerData.ResettingBattleKey(KeyData.value, KeyData.remaintime);
                        }
                    }
                }
                return true;
            case PACKET.X2G_MAILBOX_RECEIPT_ACK:
                {
                    X2G_MAILBOX_RECEIPT_ACK rev = message_.GetData<X2G_MAILBOX_RECEIPT_ACK>();
                    

                    // A failed mail receipt shows the explanation, closes the loader and stops
                    // before any reward is applied.
                    if (RET.ERR_SUCCESS != rev.result_)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result_),
                      COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }

                    // type_ decides whether value_ or the item list is applied, and to which
                    // field.
                    switch ((eMailIncludeItemType)rev.type_)
                    {
                        case eMailIncludeItemType.ITEM:

                            // Mail item data is cleared first. Then every item with a non-zero
                            // index is added with all its fields, and entries with index 0 are
                            // skipped.
                            CInventoryManager.GetInstance.MaillItemDataClear();

                            foreach (var node in rev.vecItemData)
                            {
                                if (0 != node.itemindex_)
                                {
                                    CInventoryManager.GetInstance.MemInven.AddItem(COtherXMLParser.GetInstance.GetItemData((int)node.itemcode_),
                                              node.equippart_,
                                              node.itemindex_,
                                              node.itemcount_,
                                              node.enchantslot_,
                                              node.itemslot1,
                                              node.itemslot2,
                                              node.itemslot3,
                                              node.itemslot4,
                                              node.itemslot5,
                                              node.itemslotvlue1,
                                              node.itemslotvlue2,
                                              node.itemslotvlue3,
                                              node.itemslotvlue4,
                                              node.itemslotvlue5,
                                              node.durability,
                                              node.grade,
                                              node.pk_);
                                }
                            }
                            break;

                        case eMailIncludeItemType.MONEY:
                            // value_ is taken as the new money total. Convert.ToInt32 throws an
                            // OverflowException when value_ is outside the int range.
                            CPlayerManager.GetInstance.MyPlayerData.SetMoney(Convert.ToInt32(rev.value_));
                            break;

                        case eMailIncludeItemType.OPERATIONMONEY:
                            CPlayerManager.GetInstance.MyPlayerData.SetMoney(Convert.ToInt32(rev.value_));
                            break;

                        case eMailIncludeItemType.SOULJAM:
                            // Soul jam mail replaces the stored honor with value_, converted the
                            // same way as money.
                            CPlayerManager.GetInstance.MyPlayerData.SetHonor(Convert.ToInt32(rev.value_));
                            break;

                        // Both key mail types only refresh the main status top menu. No stored
                        // value changes in this case.
                        case eMailIncludeItemType.D_KEY:
                            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).TopMenuUpDate();
                            break;
                        case eMailIncludeItemType.P_KEY:
                            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).TopMenuUpDate();
                            break;

                        case eMailIncludeItemType.CASH:
                            // Cash mail types replace the stored cash total with value_ cast to
                            // int.
                            CPlayerManager.GetInstance.MyPlayerData.SetCashMoney((int)rev.value_);
                            break;

                        case eMailIncludeItemType.OPERATIONCASH:
                            CPlayerManager.GetInstance.MyPlayerData.SetCashMoney((int)rev.value_);
                            break;

                        case eMailIncludeItemType.ITEMGATCHA:
                            // Gacha mail sends a follow-up request with value_ narrowed to ushort,
                            // so only its low 16 bits are sent. The item variant also writes a
                            // debug line first.
                            CDebug.GetInstance.ItemGacha("##가챠우편REQ전송 =" + CPlayerManager.GetInstance.MyPlayerData.MemID + "/" + rev.value_);
                            AsyncSocketSampleApp.FrmClient.GetInstance.OnGachaSystem_Item(CPlayerManager.GetInstance.MyPlayerData.MemID, (ushort)rev.value_);
                            break;
                        case eMailIncludeItemType.SOLDIERGATCHA:
                            AsyncSocketSampleApp.FrmClient.GetInstance.OnGachaSystem_Card(CPlayerManager.GetInstance.MyPlayerData.MemID, (ushort)rev.value_);
                            break;

                        case eMailIncludeItemType.COMSUMEONE:
                            // value_ is the slot's new total, and only the difference from the
                            // current count is added. A slot holding 3 with value_ 5 adds 2. Slots
                            // two to four repeat this with item codes 10202 to 10204.
                            CBaseItem item1 = COtherXMLParser.GetInstance.GetItemData(10201);
                            int nresult1 = (int)rev.value_ - CConSumeManager.GetInstance.GetConSumeOne().MemItemCount;
                            CConSumeManager.GetInstance.ConSumeOneAdd(item1, 1, nresult1);
                            break;
                        case eMailIncludeItemType.COMSUMETWO:
                            CBaseItem item2 = COtherXMLParser.GetInstance.GetItemData(10202);
                            int nresult2 = (int)rev.value_ - CConSumeManager.GetInstance.GetConSumeTwo().MemItemCount;
                            CConSumeManager.GetInstance.ConSumeTwoAdd(item2, 2, nresult2);
                            break;
                        case eMailIncludeItemType.COMSUMETHREE:
                             CBaseItem item3 = COtherXMLParser.GetInstance.GetItemData(10203);
                            int nresult3 = (int)rev.value_ - CConSumeManager.GetInstance.GetConSumeThree().MemItemCount;
                            CConSumeManager.GetInstance.ConSumeThreeAdd(item3, 3, nresult3);
                            break;
                        case eMailIncludeItemType.COMSUMEFOUR:
                            CBaseItem item4 = COtherXMLParser.GetInstance.GetItemData(10204);
                            int nresult4 = (int)rev.value_ - CConSumeManager.GetInstance.GetConSumeFour().MemItemCount;
                            CConSumeManager.GetInstance.ConSumeFourAdd(item4, 4, nresult4);
                            break;
                    }
                    // The loader is closed for every mail type, including types not listed.
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_RECOMMENDER_REWARD_ACK:
                {
                    X2G_RECOMMENDER_REWARD_ACK rev = message_.GetData<X2G_RECOMMENDER_REWARD_ACK>();

                    // A late reward reply opens the timeout popup and stops before the loader is
                    // closed.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_RECOMMENDER_REWARD_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }

                    // Failure and success both close the loader. No reward data is applied in this
                    // case.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_CH_ATTENDANCE_ACK:
                {
                    X2G_CH_ATTENDANCE_ACK rev = message_.GetData<X2G_CH_ATTENDANCE_ACK>();
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPlayerManager.GetInstance.MyPlayerData.MemAttendance = 0; //패킷 오류 처리(0은 팝업 안 뜸)
                        return true;
                    }
                    // The count, reward flag and type are stored. MemPackgaeOpen and
                    // MemIsAttendance both take the same reward value.
                    CPlayerManager.GetInstance.MyPlayerData.MemAttendance = rev.count;
                    CPlayerManager.GetInstance.MyPlayerData.MemPackgaeOpen = rev.reward;
                    CPlayerManager.GetInstance.MyPlayerData.MemIsAttendance = rev.reward;//일단 출석 패킷이 도착하면 무조건 상자를 주는 상태임.
                    CPlayerManager.GetInstance.MyPlayerData.MemAttendanceType = (ATTENDANCE_CHECK_TYPE)rev.type;
                    // The attendance window opens only when a reward is due and the player data's
                    // Reconnect flag is true.
                    if (CPlayerManager.GetInstance.MyPlayerData.MemIsAttendance && CPlayerManager.GetInstance.MyPlayerData.Reconnect == true)
                        CNGUIMngr.GetInstance.OpenGUI("AttendanceWin");
                }
                return true;
            case PACKET.X2G_WD_RANDOMBUFFINFO_ACK:
                {
                    X2G_WD_RANDOMBUFFINFO_ACK rev = message_.GetData<X2G_WD_RANDOMBUFFINFO_ACK>();

                    // A late reply only opens the timeout popup, and the result is still checked.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_WD_RANDOMBUFFINFO_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                    }

                    // A failed random buff request closes the loader, shows the explanation and
                    // stops.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // The random buff count is stored first. Then the dungeon entry window, if
                    // registered as a CUI_DungeonEnter, redraws its random texture using the money
                    // and save type.
                    CBuffManager.GetInstance.SetRandomCount(rev.randbufftype, rev.savetype);

                    bool recast = CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin");
                    
                    if (recast)
                    {
                        CUI_DungeonEnter check = CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter; 
                        
                        if (check != null)
                        {
                            check.ChangeRandomTex(rev.money, rev.savetype);    
                        }
                    }
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_BD_SCOREBOARD_NTF:
                {
                    X2G_BD_SCOREBOARD_NTF rev = message_.GetData<X2G_BD_SCOREBOARD_NTF>();
                    
                    // 마을이 아니라면 통과
                    if ((false == (CFrameManager.GetInstance.CurrentFrame is CFrameGame)) && (false == (CFrameManager.GetInstance.CurrentFrame is CFrameDungeon)))
                    {
                        return true;
                    }

                    // Scoreboard news is shown only while the current frame is a CFrameGame or a
                    // CFrameDungeon and LED_Mngr's OpenCheck is true. Otherwise the packet is
                    // consumed with no output.
                    if (false == LED_Mngr.GetInstance.OpenCheck)
                    {
                        return true;
                    }

                    // LED Win 이 없으면 생성
                    if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("LED_Win"))
                    {
                        // The LED window is created and registered on first use, with frame value
                        // 4 and a centre anchor. It is opened at the end of the case.
                        CNGUI_LED_Win GUI = new CNGUI_LED_Win();
                        CNGUIMngr.GetInstance.SetUIClass("LED_Win", GUI, 4, UIAnchor.Side.Center);
                    }

                    //({0}님이 {1}의 돌파에 성공하였습니다.)
					//({0}님이 {1} 영웅카드 뽑기에서 {2}를 획득하셨습니다.)
					//({0}님이 {1} 획득에 성공하셨습니다.)
					//({0}님이 {1} {2}획득에 성공하셨습니다)
					//({0}님이 {1}{2}강화에 성공하셨습니다.)

					string String = string.Empty;

                    // 월드 보스
                    if (0b0101 == rev.getplace)
                    {
                        // A getplace of 0b0101 (5) marks a world boss result. An unknown boss code
                        // falls back to text 933; otherwise text 108 is formatted with nickname,
                        // grade and boss name.
                        CMonsterData bossScore = CWorldBossManager.GetInstance.GetWorldBossData(rev.code);
						if(null == bossScore)
						{
							String = COtherGameTextXml.GetInstance.GetGameTextData(933);
						}
						else
						{
							String = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(108), rev.nick, rev.grade.ToString(), bossScore.MemName);
						}

                        // The text goes to the world boss LED queue, not the general one, and into
                        // chat as a notice.
                        LED_Mngr.GetInstance.EnQueueWorldBossList(String);

                        CChatManager.GetInstance.AddChatting(String, string.Empty, CHAT_TYPE.eChat_Type_Notice);
                        if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                        {
                            CChatManager.GetInstance.RenderChatting();
                        }

                        // LastBossRoomTime is a tick difference: now plus 30 minutes, minus the
                        // player's MemCompTick. Thirty minutes is 18,000,000,000 ticks at 100
                        // nanoseconds per tick.
                        CWorldBossManager.GetInstance.LastBossRoomTime = DateTime.Now.AddMinutes(30).Ticks - CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
                    }
                    // 아이템 카드
                    else
                    {
                        // Any other getplace is read by the reward category in type.
                        switch ((CATEGORIZE)rev.type)
                        {
                            case CATEGORIZE.CATEGORIZE_ITEMTYPE:
                                // For items the grade is raised by one before it is shown, so a
                                // server grade of 4 appears as 5. The card case shows its grade
                                // unchanged. An item code missing from the table leaves the text
                                // empty.
                                rev.grade++;
                                CBaseItem itemScore = COtherXMLParser.GetInstance.GetItemData((int)rev.code);
                                if(null == itemScore)
                                {
                                    break;
                                }
                                string strScore = itemScore.MemItemName;

                                // Item place 0b0100 uses text 111. Place 0b0010 uses text 110 for
                                // item type 0 and text 254 with the value for other types. The
                                // [FF5628] prefix is an NGUI colour tag placed before the
                                // nickname.
                                if (0b0100 == rev.getplace)
                                {
                                    String = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(111),   "[FF5628]" + rev.nick, rev.grade + " " + strScore);
                                }
                                else if (0b0010 == rev.getplace)
                                {
                                    if(0 == itemScore.MemItemType) // 장비
                                    {
                                        String = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(110), "[FF5628]" + rev.nick, rev.grade + " " + strScore);
                                    }
                                    else
                                    {
                                        String = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(254), rev.nick, strScore, rev.value);
                                    }
                                }
                                break;

                            case CATEGORIZE.CATEGORIZE_CARDTYPE:
                                // Card places 0b0001, 0b0010 and 0b0110 use texts 112, 109 and
                                // 262. Each shows the grade followed by the card's table name.
                                string scoreText = COtherXMLParser.GetInstance.GetMercenaryData(rev.code).MemName;

                                if (0b0001 == rev.getplace)
                                {
                                    String = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(112), rev.nick, rev.grade + " " + scoreText);
                                }
                                else if (0b0010 == rev.getplace)
                                {
                                    String = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(109), rev.nick, rev.grade + " " + scoreText);
                                }
                                else if (0b0110 == rev.getplace)
                                {
                                    String = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(262), rev.nick, rev.grade + " " + scoreText);
                                }
                                break;

                            case CATEGORIZE.CATEGORIZE_MONEYTYPE:

                                // Money and honor messages show the value with texts 252 and 253.
                                // Cash produces no text.
                                String = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(252), rev.nick, rev.value);
                                break;

                            case CATEGORIZE.CATEGORIZE_CASHTYPE:
                                break;

                            case CATEGORIZE.CATEGORIZE_HONORPOINTTYPE:
                                String = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(253), rev.nick, rev.value);
                                break;
                        }

                        // The text goes to the general LED queue and to chat as a notice, and chat
                        // is redrawn unless the whisper tab is current.
                        LED_Mngr.GetInstance.EnqueueLedText(String);

						CChatManager.GetInstance.AddChatting(String, string.Empty, CHAT_TYPE.eChat_Type_Notice);
						if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
						{
							CChatManager.GetInstance.RenderChatting();
						}
					}

                    // LED Win 열기
                    CNGUIMngr.GetInstance.OpenGUI("LED_Win");
                }
                return true;
            case PACKET.X2G_AC_LOGIN_ACK:
                {
                    X2G_AC_LOGIN_ACK rev = message_.GetData<X2G_AC_LOGIN_ACK>();
                    // CheckLoginEff decides from the result code whether login continues. False
                    // ends the case before the account pk is stored.
                    if (false == AsyncSocketSampleApp.FrmClient.GetInstance.CheckLoginEff(((ushort)rev.result)))
                    {
                        return true;
                    }
                   
                    // The account pk is stored before the reconnect check, so both paths keep it.
                    AsyncSocketSampleApp.FrmClient.GetInstance.MemAccountPK = rev.accountpk;
                  
                    // During a reconnect, the item state is cleared, the reconnect packets are
                    // sent, and MemTown is set. The world enter acknowledgement then takes its
                    // town reconnect path.
                    if (CReconnectManager.GetInstance.MemisReconnet)
                    {
                        CReconnectManager.GetInstance.ItemAllClear();
                        CReconnectManager.GetInstance.CReconnectPaket();
                        CReconnectManager.GetInstance.MemTown = true;
                        return true;
                    }
                }
                return true;
            case PACKET.X2G_AC_CHAR_ACHIEVEMENT_LOAD_ACK:
                {
                    X2G_AC_CHAR_ACHIEVEMENT_LOAD_ACK rev = message_.GetData<X2G_AC_CHAR_ACHIEVEMENT_LOAD_ACK>();

                    // The achievement list is released and rebuilt in full from the server list.
                    CAchievementManager.GetInstance.Release();
                    CAchievementManager.GetInstance.SetMyAchievementList(rev.vecAchievement);

                    // The tower and field windows are refreshed only when registered, holding a
                    // window, and active in the hierarchy. The main top-left window only needs to
                    // be registered. Each one is cast to its class and skipped if the cast gives
                    // null.
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InfinityTower_BackWin") &&
                        null != CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"].MemWin &&
                        CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"].MemWin.activeInHierarchy)
                    {
                        var wnd = CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"] as CUITowerOfGhostsWinBack;
                        if (null != wnd)
                        {
                            wnd.SetAchievementActive();
                        }
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainTopLeftWin"))
                    {
                        var wnd = CNGUIMngr.GetInstance.MemGUIList["MainTopLeftWin"] as CGUIMainLeft;
                        if (null != wnd)
                        {
                            wnd.SetAchievementActive();
                        }
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FieldBackWin") &&
                        null != CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin &&
                        CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin.activeInHierarchy)
                    {
                        var wnd = CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"] as CUIFieldBackWin;
                        if (null != wnd)
                        {
                            wnd.SetAchievementActive();
                        }
                    }
                }
                return true;
            case PACKET.X2G_AC_CHAR_ACHIEVEMENT_UPDATE_ACK:
                {
                    X2G_AC_CHAR_ACHIEVEMENT_UPDATE_ACK rev = message_.GetData<X2G_AC_CHAR_ACHIEVEMENT_UPDATE_ACK>();

                    // The completion effect list and count are reset and the update flags raised
                    // before the loop. Only achievements completed in this packet get effects.
                    CAchievementManager.GetInstance.MemAchievementEftList.Clear();
                    CAchievementManager.GetInstance.SetEftCount(0);
                    CAchievementManager.GetInstance.SetUpDateStart(true);
                    CAchievementManager.GetInstance.SetUpDateState(true);
                    foreach (_stAchievement stAchievement in rev.vecAchievement)
                    {
                        // Achievements whose status equals COMPLETED are queued for the effect.
                        // Every entry, completed or not, is stored.
                        if(stAchievement.status == (int)ACHIEVEMENT_STATUS.COMPLETED)
                        {
                            CAchievementManager.GetInstance.MemAchievementEftList.Add(stAchievement);
                        }
                        CAchievementManager.GetInstance.UpdateMyAchievementList(stAchievement);
                    }

                    // The achievement window's scroll is reselected when the window passes
                    // activeSelf, which ignores whether its parents are active. The other windows
                    // use activeInHierarchy.
                    if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("AchievementWin") && ( null != CNGUIMngr.GetInstance.MemGUIList["AchievementWin"].MemWin) &&
                        CNGUIMngr.GetInstance.MemGUIList["AchievementWin"].MemWin.activeSelf)
                    {
                        (CNGUIMngr.GetInstance.MemGUIList["AchievementWin"] as CGUIAchievement).ReSelectScroll();
                    }
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InfinityTower_BackWin") &&
                        null != CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"].MemWin &&
                        CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"].MemWin.activeInHierarchy)
                    { 
                        var wnd = CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"] as CUITowerOfGhostsWinBack;
                        if (null != wnd)
                        {
                            wnd.SetAchievementActive();
                        }
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainTopLeftWin"))
                    {
                        var wnd = CNGUIMngr.GetInstance.MemGUIList["MainTopLeftWin"] as CGUIMainLeft;
                        if (null != wnd)
                        {
                            wnd.SetAchievementActive();
                        }
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FieldBackWin") &&
                        null != CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin &&
                        CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin.activeInHierarchy)
                    {
                        var wnd = CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"] as CUIFieldBackWin;
                        if (null != wnd)
                        {
                            wnd.SetAchievementActive();
                        }
                    }
                }
                return true;
            case PACKET.X2G_AC_CHAR_ACHIEVEMENT_REWARD_ACK:
                {
                    X2G_AC_CHAR_ACHIEVEMENT_REWARD_ACK rev = message_.GetData<X2G_AC_CHAR_ACHIEVEMENT_REWARD_ACK>();
                    // A failed reward closes the loader, shows the explanation and stops before
                    // any reward is stored.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }


                    // index and value end up from the last achievement in the list. value is that
                    // achievement's MemIndemnification from the table, and it is the number the
                    // popup shows.
                    uint index = 0;
                    uint value = 0;
                    string strAchievement = string.Empty;
                    foreach (_stAchievement stAchievement in rev.vecAchievement)
                    {
                        CAchievementManager.GetInstance.SelectAchievementList(stAchievement);
                        index = (uint)stAchievement.achievementcode;
                        value = COtherXMLParser.GetInstance.GetAchievement(index).MemIndemnification;
                    }
                    
                    // The popup window is looked up once. A null cast skips only the popup; the
                    // stored reward still changes.
                    var wnd = CNGUIMngr.GetInstance.MemGUIList["AchievementPopupWin"] as CUIAchievementPopupWin;
                    switch (rev.type)
                    {
                        // Money, honor and cash store rev.value as the new total. The popup
                        // formats value with a thousands separator, so 12345 appears as 12,345 in
                        // an English culture. Title rewards only set the label and open no popup.
                        case (int)ACHIEVEMENT_REWARD_TYPE.MONEY:
                            strAchievement = COtherGameTextXml.GetInstance.GetGameTextData(1759);
                            CPlayerManager.GetInstance.MyPlayerData.SetMoney((int)rev.value);

                            if (null != wnd)
                            {
                                wnd.SetPopupData(COtherGameTextXml.GetInstance.GetGameTextData(1499), string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1247), string.Format("{0:#,0}", value) + " " + strAchievement), (int)RESULT.OK);
                            }
                            break;

                        case (int)ACHIEVEMENT_REWARD_TYPE.HONOR:
                            strAchievement = COtherGameTextXml.GetInstance.GetGameTextData(1751);
                            CPlayerManager.GetInstance.MyPlayerData.SetHonor((int)rev.value);
                            
                            if (null != wnd)
                            {
                                wnd.SetPopupData(COtherGameTextXml.GetInstance.GetGameTextData(1499), string.Format("{0:#,0}", value) + " " + strAchievement + COtherGameTextXml.GetInstance.GetGameTextData(1171), (int)RESULT.HONOROK);
                            }
                            break;

                        case (int)ACHIEVEMENT_REWARD_TYPE.CASH:
                            strAchievement = COtherGameTextXml.GetInstance.GetGameTextData(1747);
                            CPlayerManager.GetInstance.MyPlayerData.SetCashMoney((int)rev.value);

                            if (null != wnd)
                            {
                                wnd.SetPopupData(COtherGameTextXml.GetInstance.GetGameTextData(1499), string.Format(COtherGameTextXml.GetInstance.GetGameTextData(1244), string.Format("{0:#,0}", value) + " " + strAchievement), (int)RESULT.CASHOK);
                            }
                            break;

                        case (int)ACHIEVEMENT_REWARD_TYPE.TITLE:
                            strAchievement = COtherGameTextXml.GetInstance.GetGameTextData(1632);
                            break;
                    }

                    // The same three window refreshes as the update case follow, and then the
                    // loader is closed.
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("AchievementWin") && (null != CNGUIMngr.GetInstance.MemGUIList["AchievementWin"].MemWin) &&
                        CNGUIMngr.GetInstance.MemGUIList["AchievementWin"].MemWin.activeSelf)
                    {
                        (CNGUIMngr.GetInstance.MemGUIList["AchievementWin"] as CGUIAchievement).ReSelectScroll();
                    }
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("InfinityTower_BackWin") &&
                        null != CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"].MemWin &&
                        CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"].MemWin.activeInHierarchy)
                    {
                        var wnd1 = CNGUIMngr.GetInstance.MemGUIList["InfinityTower_BackWin"] as CUITowerOfGhostsWinBack;
                        if (null != wnd1)
                        {
                            wnd1.SetAchievementActive();
                        }
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainTopLeftWin"))
                    {
                        var wnd2 = CNGUIMngr.GetInstance.MemGUIList["MainTopLeftWin"] as CGUIMainLeft;
                        if (null != wnd2)
                        {
                            wnd2.SetAchievementActive();
                        }
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FieldBackWin") &&
                        null != CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin &&
                        CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin.activeInHierarchy)
                    {
                        var wnd3 = CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"] as CUIFieldBackWin;
                        if (null != wnd3)
                        {
                            wnd3.SetAchievementActive();
                        }
                    }

                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_AC_CHAR_ACHIEVEMENT_CLIENT_UPDATE_ACK:
                {
                    X2G_AC_CHAR_ACHIEVEMENT_CLIENT_UPDATE_ACK rev = message_.GetData<X2G_AC_CHAR_ACHIEVEMENT_CLIENT_UPDATE_ACK>();
                    // Only failures produce output in this case. Success applies nothing.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }
                }
                return true;
            case PACKET.X2G_CH_LOAD_ALL_CHAR_ACK:
                {
                    X2G_CH_LOAD_ALL_CHAR_ACK rev = message_.GetData<X2G_CH_LOAD_ALL_CHAR_ACK>();

                    // ERR_SUCCESS_CHANNEL sends world entry with argument 0 and ends the case.
                    // Plain success below uses argument 1.
                    if (RET.ERR_SUCCESS_CHANNEL == rev.result)
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldEnter(0);
                        return true;
                    }

                    // A blocked user gets texts 100 and 101, with OkDelegate as the button
                    // callback. Other errors show the raw result. Both stop here.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        switch (rev.result)
                        {
                            case RET.ERR_BLOCK_USER:
                                {
                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(100), COtherGameTextXml.GetInstance.GetGameTextData(101), 
                                                                        COtherGameTextXml.GetInstance.GetGameTextData(1533), null, ePopUpWhere.NONE, null, OkDelegate);
                                }
                                break;

                            default:
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_CH_LOAD_ALL_CHAR_ACK = " + rev.result, COtherGameTextXml.GetInstance.GetGameTextData(1630));
                                break;
                        }                        
                        return true;
                    }

                    // Only the first character entry is used, because the loop breaks after it.
                    // Find runs before Remove so the object is still available to be added back
                    // under the new MemID before world entry.
                    for (int i = 0; i < rev.chardata.Count; i++)
                    {
                        _stCharData chardata = rev.chardata[i];
                        var obj = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyPlayerData.MemID);

                        AllObjectManager.GetInstance.MemObjectList.Remove(CPlayerManager.GetInstance.MyPlayerData.MemID);

                        CPlayerManager.GetInstance.MyPlayerData.MemID = chardata.charpk;

                        AllObjectManager.GetInstance.MemObjectList.Add(CPlayerManager.GetInstance.MyPlayerData.MemID, obj);
                        
                        AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldEnter(1);
                        break;
                    }                    
                }
                return true;
            case PACKET.X2G_IT_INCREASECARDINVEN_ACK:
            {
                    X2G_IT_INCREASECARDINVEN_ACK rev = message_.GetData<X2G_IT_INCREASECARDINVEN_ACK>();

                    // A late reply opens the timeout popup and stops before the loader is closed.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_INCREASECARDINVEN_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }
                    
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(rev.cash);
                    // maxinventorycount becomes the card inventory size. The scroll row count is
                    // that size divided by 3, truncated, plus 1: both 30 and 31 give 11.
                    Global.GetInstance.CardInventory = rev.maxinventorycount;

                    int Count = (int)(Global.GetInstance.CardInventory / 3) + 1;

                    CGUIInventoryRender.GetInstance.SetSoldierCount(Count);

                    // The left scroll count comes from the number of soldiers held.
                    // ReSelectDataSavePos then receives the new row count.
                    CGUIInventoryMngr.GetInstance.SetLeftScrollCount(SoldierBaseData.GetInstance.MemMercenaryData.Count);
                    CGUIInventoryRender.GetInstance.GetSoldierScroll().ReSelectDataSavePos(CGUIInventoryRender.GetInstance.GetSoldierCount());
                }
                return true;
            case PACKET.X2G_IT_INCREASEITEMINVEN_ACK:
            {
                    X2G_IT_INCREASEITEMINVEN_ACK rev = message_.GetData<X2G_IT_INCREASEITEMINVEN_ACK>();

                    // A late reply opens the timeout popup and stops before the loader is closed.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_INCREASEITEMINVEN_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }

                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(rev.cash);
                    // The item inventory uses the same row formula. A size of 45 gives 16 rows,
                    // and the right scroll count comes from the inventory entry count.
                    Global.GetInstance.Inventory = rev.maxinventorycount;

                    int Count = (int)(Global.GetInstance.Inventory / 3) + 1;
                    
                    CGUIInventoryRender.GetInstance.SetItemCount(Count);

                    CGUIInventoryMngr.GetInstance.SetRightScrollCount(CInventoryManager.GetInstance.MemInven.MemInven.Count);
                    CGUIInventoryRender.GetInstance.GetItemScrollview().ReSelectDataSavePos( CGUIInventoryRender.GetInstance.GetItmeCount());
                }
                return true;
            case PACKET.X2G_RE_REQUEST_REWARD_ACK:
            {
                    X2G_RE_REQUEST_REWARD_ACK rev = message_.GetData<X2G_RE_REQUEST_REWARD_ACK>();

                   
                    // Failure shows the raw result, closes the loader and stops before any item is
                    // added.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_RE_REQUEST_REWARD_ACK = " + rev.result,
                 COtherGameTextXml.GetInstance.GetGameTextData(1630), null);

                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }

                    // Items in vecItemData and vecUpdateData are both added to the inventory with
                    // all their fields. vecShowData entries are only looked up, and they feed the
                    // popups below.
                    for(int i=0 ; i < rev.vecItemData.Count ; i++)
                    {
                        CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)rev.vecItemData[i].itemcode_);

                        CInventoryManager.GetInstance.MemInven.AddItem(item,
                                      rev.vecItemData[i].equippart_,
                                      rev.vecItemData[i].itemindex_,
                                      rev.vecItemData[i].itemcount_,
                                      rev.vecItemData[i].enchantslot_,
                                      rev.vecItemData[i].itemslot1,
                                      rev.vecItemData[i].itemslot2,
                                      rev.vecItemData[i].itemslot3,
                                      rev.vecItemData[i].itemslot4,
                                      rev.vecItemData[i].itemslot5,
                                      rev.vecItemData[i].itemslotvlue1,
                                      rev.vecItemData[i].itemslotvlue2,
                                      rev.vecItemData[i].itemslotvlue3,
                                      rev.vecItemData[i].itemslotvlue4,
                                      rev.vecItemData[i].itemslotvlue5,
                                      rev.vecItemData[i].durability,
                                      rev.vecItemData[i].grade,
                                      rev.vecItemData[i].pk_);
                    }

                    for (int i = 0; i < rev.vecShowData.Count; i++)
                    {
                        CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)rev.vecShowData[i].itemcode_);
                    }

                    for (int i = 0; i < rev.vecUpdateData.Count; i++)
                    {
                        CBaseItem item = COtherXMLParser.GetInstance.GetItemData((int)rev.vecUpdateData[i].itemcode_);

                        CInventoryManager.GetInstance.MemInven.AddItem(item,
                                      rev.vecUpdateData[i].equippart_,
                                      rev.vecUpdateData[i].itemindex_,
                                      rev.vecUpdateData[i].itemcount_,
                                      rev.vecUpdateData[i].enchantslot_,
                                      rev.vecUpdateData[i].itemslot1,
                                      rev.vecUpdateData[i].itemslot2,
                                      rev.vecUpdateData[i].itemslot3,
                                      rev.vecUpdateData[i].itemslot4,
                                      rev.vecUpdateData[i].itemslot5,
                                      rev.vecUpdateData[i].itemslotvlue1,
                                      rev.vecUpdateData[i].itemslotvlue2,
                                      rev.vecUpdateData[i].itemslotvlue3,
                                      rev.vecUpdateData[i].itemslotvlue4,
                                      rev.vecUpdateData[i].itemslotvlue5,
                                      rev.vecUpdateData[i].durability,
                                      rev.vecUpdateData[i].grade, 
                                      rev.vecUpdateData[i].pk_);
                    }

                    // type chooses the popup. Most branches read vecCRR[0]: a non-zero detailtype
                    // shows that type and value, while 0 means the reward is described by the
                    // show-data items.
                    switch (rev.type)
                    {
                        case (int)RECOMMENDER_REWARD_TYPE.OK_RECOMMENDER:
                            {
                                // The request multi-count drops by one, and RequestWin redraws it
                                // against the maximum.
                                CRequestManager.GetInstance.MemMultiCount -= 1;
                                (CNGUIMngr.GetInstance.MemGUIList["RequestWin"] as CGUIRequest).SetMultiCount(CRequestManager.GetInstance.MemMultiCount, CRequestManager.GetInstance.MemMultiMaxCount);

                                _stClientRequestReward d = rev.vecCRR[0];

                                // The popup for a non-zero detailtype is guarded by RequestWin
                                // being registered, and it then opens through RequestPopupWin.
                                if (0 != d.detailtype)
                                {
                                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("RequestWin"))
                                    {
                                        (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).RequestRewardTwoPopUpOpen(rev.vecCRR[0].detailtype, rev.vecCRR[0].value);
                                    }
                                }
                                else
                                {
                                    // GetItem starts as a new empty CBaseItem and ends as the last
                                    // show-data item. With no show data it stays that empty
                                    // object, and a code missing from the table makes it null.
                                    CBaseItem GetItem = new CBaseItem();
                                    foreach (var node in rev.vecShowData)
                                    {
                                        GetItem = COtherXMLParser.GetInstance.GetItemData((int)node.itemcode_);
                                    }

                                    // The request table row for the current reward level supplies
                                    // the count. An item named exactly like text 1423 uses
                                    // MemMaterialCount, a name containing text 1660 uses
                                    // MemSoulStone, and any other item opens no popup.
                                    CRequest requestList = COtherXMLParser.GetInstance.GetRequest(CRequestManager.GetInstance.MemRewardLevel);

                                    if (GetItem != null && requestList != null)
                                    {
                                        if (GetItem.MemItemName == COtherGameTextXml.GetInstance.GetGameTextData(1423))
                                        {
                                            (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).RequestRewardTwoPopUpOpen(GetItem, requestList.MemMaterialCount);
                                        }
                                        else if(GetItem.MemItemName.Contains(COtherGameTextXml.GetInstance.GetGameTextData(1660)))
                                        {
                                            (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).RequestRewardTwoPopUpOpen(GetItem, requestList.MemSoulStone);
                                        }
                                    }
                                }
                            }
                            break;
                        case (int)RECOMMENDER_REWARD_TYPE.REQUEST_OK:
                            {
                                // REQUEST_OK also lowers the multi-count. Its item popup uses the
                                // number of show-data entries as the count.
                                CRequestManager.GetInstance.MemMultiCount -= 1;
                                (CNGUIMngr.GetInstance.MemGUIList["RequestWin"] as CGUIRequest).SetMultiCount(CRequestManager.GetInstance.MemMultiCount, CRequestManager.GetInstance.MemMultiMaxCount);
                                
                                _stClientRequestReward d = rev.vecCRR[0];

                                if (0 != d.detailtype)
                                {
                                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("RequestWin"))
                                    {
                                        (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).RequestRewardTwoPopUpOpen(rev.vecCRR[0].detailtype, rev.vecCRR[0].value);
                                    }
                                }
                                else
                                {
                                    CBaseItem GetItem = new CBaseItem();
                                    foreach (var node in rev.vecShowData)
                                    {
                                        GetItem = COtherXMLParser.GetInstance.GetItemData((int)node.itemcode_);
                                    }
                                    if(GetItem != null)
                                    {
                                        (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).RequestRewardTwoPopUpOpen(GetItem, rev.vecShowData.Count);
                                    }
                                }
                            }
                            break;
                        case (int)RECOMMENDER_REWARD_TYPE.REQUEST_MOVE_OK:
                            {
                                // REQUEST_MOVE_OK leaves the multi-count unchanged and uses the
                                // one-popup variants.
                                if (0 != rev.vecCRR[0].detailtype)
                                {
                                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("RequestWin"))
                                    {
                                        (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).MoveRequestRewardOnePopUpOpen(rev.vecCRR[0].detailtype, rev.vecCRR[0].value);
                                    }
                                }
                                else
                                {
                                    // Count takes the item count of the last show-data entry. It
                                    // is used when the item name matches neither text.
                                    int Count = 0;
                                    CBaseItem GetItem = new CBaseItem();
                                    foreach (var node in rev.vecShowData)
                                    {
                                        GetItem = COtherXMLParser.GetInstance.GetItemData((int)node.itemcode_);
                                        Count = node.itemcount_;
                                    }

                                    CRequest requestList = COtherXMLParser.GetInstance.GetRequest(CRequestManager.GetInstance.MemMyRequestInfo.level_);

                                    if (GetItem != null && requestList != null)
                                    {
                                        if (GetItem.MemItemName == COtherGameTextXml.GetInstance.GetGameTextData(1423))
                                        {
                                            (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).MoveRequestRewardOnePopUpOpen(GetItem, requestList.MemMaterialCount);
                                        }
                                        else if (GetItem.MemItemName.Contains(COtherGameTextXml.GetInstance.GetGameTextData(1660)))
                                        {
                                            (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).MoveRequestRewardOnePopUpOpen(GetItem, requestList.MemSoulStone);
                                        }
                                        else
                                        {
                                            (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).MoveRequestRewardOnePopUpOpen(GetItem, Count);
                                        
                                        }
                                    }

                                }

                                // The reward prefab's manager receives the stored reward data
                                // after either popup branch.
                                CRequestManager.GetInstance.MemRewardPrefab.MemManager.RecieveReward(CRequestManager.GetInstance.MemRewardData);
                            }
                            break;
                        case (int)RECOMMENDER_REWARD_TYPE.FRIEND_MOVE_OK:
                            {
                                // FRIEND_MOVE_OK uses the one-popup form. For item rewards, the
                                // number of show-data entries is passed as the count.
                                if (0 != rev.vecCRR[0].detailtype)
                                {
                                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("RequestWin"))
                                    {
                                        (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).MoveRequestRewardOnePopUpOpen(rev.vecCRR[0].detailtype, rev.vecCRR[0].value);
                                    }
                                }
                                else
                                {
                                    CBaseItem GetItem = new CBaseItem();
                                    foreach (var node in rev.vecShowData)
                                    {
                                        GetItem = COtherXMLParser.GetInstance.GetItemData((int)node.itemcode_);
                                    }
                                    if (GetItem != null)
                                    {
                                        (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).MoveRequestRewardOnePopUpOpen(GetItem, rev.vecShowData.Count);

                                    }
                                }
                            }
                            break;
                        case (int)RECOMMENDER_REWARD_TYPE.FRIEND_REWARD_ALL_TAKE:
                            {
                                // Reward-all builds one text line per reward. Show-data items give
                                // their name, count and text 1702. Each vecCRR entry with
                                // detailtype 1, 2 or 3 is prefixed by text 1534, 1562 or 1697.
                                // Other detail types and update-data items add no line, and the
                                // list goes to one popup.
                                List<string> tempList = new List<string>();
                                
                                foreach(var node in rev.vecShowData)
                                {
                                    CBaseItem showItem = COtherXMLParser.GetInstance.GetItemData((int)node.itemcode_);
                                    if(showItem != null)
                                    {
                                        tempList.Add(showItem.MemItemName + node.itemcount_ + COtherGameTextXml.GetInstance.GetGameTextData(1702));
                                    }
                                }
                                foreach (var node in rev.vecUpdateData)
                                {
                                    CBaseItem updateItem = COtherXMLParser.GetInstance.GetItemData((int)node.itemcode_);
                                    if (updateItem != null)
                                    {

                                    }
                                }
                                for(int i =0; i < rev.vecCRR.Count; i++)
                                {
                                    if(rev.vecCRR[i].detailtype == 1)
                                    {
                                        tempList.Add(COtherGameTextXml.GetInstance.GetGameTextData(1534) + rev.vecCRR[i].value + COtherGameTextXml.GetInstance.GetGameTextData(1702));
                                    }
                                    else if(rev.vecCRR[i].detailtype == 2)
                                    {
                                        tempList.Add(COtherGameTextXml.GetInstance.GetGameTextData(1562) + rev.vecCRR[i].value + COtherGameTextXml.GetInstance.GetGameTextData(1702));
                                    }
                                    else if (rev.vecCRR[i].detailtype == 3)
                                    {
                                        tempList.Add(COtherGameTextXml.GetInstance.GetGameTextData(1697) + rev.vecCRR[i].value + COtherGameTextXml.GetInstance.GetGameTextData(1702));

                                    }
                                }
                                (CNGUIMngr.GetInstance.MemGUIList["RequestPopupWin"] as CGUIRequest_PopUp).RewardAllPopUpOpen(tempList);
                            }
                            break;
                    }
                    // This case returns from inside its block after the switch, for every type
                    // including unmatched ones.
                    return true;
                }
            case PACKET.X2G_VS_CHAR_RANK_BATTLE_LOAD_ACK:
                {
                    X2G_VS_CHAR_RANK_BATTLE_LOAD_ACK rev = message_.GetData<X2G_VS_CHAR_RANK_BATTLE_LOAD_ACK>();
                    // Failure shows the raw result, closes the loader and stops.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_VS_CHAR_RANK_BATTLE_LOAD_ACK = " + rev.result,
                 COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }

                    // Each rank entry is passed to SetMyRankInfo in list order.
                    for(int i=0 ; i < rev.vecCharRankBattle.Count; ++i)
                    {
                       _stCharRankBattle data = rev.vecCharRankBattle[i];
                        CRankBattleManager.GetInstance.SetMyRankInfo(data);
                    }
                }
                return true;
            case PACKET.X2G_VS_CHAR_RANK_MATCH_ACK:
                {
                    X2G_VS_CHAR_RANK_MATCH_ACK rev = message_.GetData<X2G_VS_CHAR_RANK_MATCH_ACK>();

                    // A late match reply opens the timeout popup and stops before any battle state
                    // changes.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_VS_CHAR_RANK_MATCH_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }

                    // Redis-down and clear-time results get their own texts, and other results
                    // show the raw value. All of them close the loader and stop.
                    if (RET.ERR_SUCCESS != rev.result_)
                    {
                        if (rev.result_ == RET.ERR_REDIS_SERVER_DOWN)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherGameTextXml.GetInstance.GetGameTextData(1076),
                                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        }
                        else if (rev.result_ == RET.ERR_RANK_BATTLE_CLEAR_TIME)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1720), COtherGameTextXml.GetInstance.GetGameTextData(1225),
                                   COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        }
                        else
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_VS_CHAR_RANK_MATCH_ACK = " + rev.result_,
                                                COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        }
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }

                    // MemBattleUser ends as the last user in the list, while the job and skills
                    // below come from the first user. With one opponent these are the same entry.
                    for (int i = 0; rev.vecUserInfo.Count > i; ++i )
                    {
                        _stBattleUserInfo data = rev.vecUserInfo[i];
                        CRankBattleManager.GetInstance.MemBattleUser = data;
                    }

                    // The opponent's skills are rebuilt from scratch. Both skill lists are cleared
                    // and then refilled from the character data of the first user's job.
                    CCharacterData BaseInfo = COtherXMLParser.GetInstance.GetCharacterData(rev.vecUserInfo[0].job_);

                    SoldierBaseData.GetInstance.ActiveSkillClear();
                    SoldierBaseData.GetInstance.PassiveSkillClear();

                    for (int i = 0; rev.vecUserInfo[0].skillinfo_.Count > i; ++i)
                    {
                        // Active skills are also added as a pair, only when slots 1 and 2 are both
                        // non-zero. Slot values are one-based indexes into MemSkillList, so slot 3
                        // reads element 2.
                        if (0 != rev.vecUserInfo[0].skillinfo_[i].skillslot1)
                        {
                            if (0 != rev.vecUserInfo[0].skillinfo_[i].skillslot2)
                            {
                                CSkillData activeSkill = COtherXMLParser.GetInstance.GetSkillData(BaseInfo.MemSkillList[rev.vecUserInfo[0].skillinfo_[i].skillslot1 - 1]);
                                SoldierBaseData.GetInstance.ActiveSkillAdd(activeSkill);

                                CSkillData activeSkill2 = COtherXMLParser.GetInstance.GetSkillData(BaseInfo.MemSkillList[rev.vecUserInfo[0].skillinfo_[i].skillslot2 - 1]);
                                SoldierBaseData.GetInstance.ActiveSkillAdd(activeSkill2);
                            }
                        }

                        // Passive skills are added as a pair, and only when both slot 3 and slot 4
                        // are set.
                        if (0 != rev.vecUserInfo[0].skillinfo_[i].skillslot3)
                        {
                            if (0 != rev.vecUserInfo[0].skillinfo_[i].skillslot4)
                            {
                                // Passive slots index MemPassiveList in the same one-based way, so
                                // slot 1 reads element 0.
                                CPassiveSkill pasiveSkill = COtherXMLParser.GetInstance.GetPassiveSkill(BaseInfo.MemPassiveList[rev.vecUserInfo[0].skillinfo_[i].skillslot3 - 1]);
                                SoldierBaseData.GetInstance.PassiveSkillAdd(pasiveSkill);

                                CPassiveSkill pasiveSkill2 = COtherXMLParser.GetInstance.GetPassiveSkill(BaseInfo.MemPassiveList[rev.vecUserInfo[0].skillinfo_[i].skillslot4 - 1]);
                                SoldierBaseData.GetInstance.PassiveSkillAdd(pasiveSkill2);
                            }
                        }
                    }

                    // Enemy team passives are checked only when the opponent has exactly 3 battle
                    // mercenaries.
                    if(CRankBattleManager.GetInstance.MemBattleUser.battlemer_.Count == 3)
                    {
                        CTeamBuffManager.GetInstance.EnemyPassiveCheck(CRankBattleManager.GetInstance.MemBattleUser);
                    }

                    CNGUIMngr.GetInstance.CloseSmallLoad();

                    // In revenge mode the loop records the last index whose revengepk_ matches
                    // MemRevengePk, and that entry is then removed from the revenge list.
                    if (CRankBattleManager.GetInstance.MemRevengeFlag)
                    {
                        int iList = 0;
                        for(int i =0;  i < CRankBattleManager.GetInstance.MemRevengeUserList.Count; ++ i )
                        {
                            if(CRankBattleManager.GetInstance.MemRevengeUserList[i].revengepk_ == CRankBattleManager.GetInstance.MemRevengePk)
                            {
                                iList = i;
                            }
                        }
                        CRankBattleManager.GetInstance.MemRevengeUserList.RemoveAt(iList);
                    }

                    // The ready window is created and registered with frame value 1 the first
                    // time. Both branches open it.
                    if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("RankBattleReadyWin"))
                    {
                        CGUIRankBattleReady GUI = new CGUIRankBattleReady();
                        CNGUIMngr.GetInstance.SetUIClass("RankBattleReadyWin", GUI, 1, UIAnchor.Side.Center);
                        CNGUIMngr.GetInstance.OpenGUI("RankBattleReadyWin");
                    }
                    else
                    {
                        CNGUIMngr.GetInstance.OpenGUI("RankBattleReadyWin");
                    }
                    // Close delegates are cleared and NotCoercively is set true. The create
                    // dungeon failure case sets it back to false.
                    CNGUIMngr.GetInstance.CloseDelegateClear();
                    CNGUIMngr.GetInstance.NotCoercively = true;
                }
                return true;
            case PACKET.X2G_VS_CHAR_RANK_BATTLE_REVENGE_LOAD_ACK:
                {
                    X2G_VS_CHAR_RANK_BATTLE_REVENGE_LOAD_ACK rev = message_.GetData<X2G_VS_CHAR_RANK_BATTLE_REVENGE_LOAD_ACK>();
                    // Failure shows the raw result and closes the loader. The revenge list is
                    // still cleared and refilled afterwards.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_VS_CHAR_RANK_BATTLE_REVENGE_LOAD_ACK = " + rev.result,
                 COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                    }

                    // The revenge list is replaced in full, in server order.
                    CRankBattleManager.GetInstance.MemRevengeUserList.Clear();

                    for (int i = 0; i < rev.vecCharRankBattleRevenge.Count; ++i)
                    {
                        _stCharRankBattleRevenge data = rev.vecCharRankBattleRevenge[i];
                        CRankBattleManager.GetInstance.MemRevengeUserList.Add(data);
                    }
                }
                return true;
            case PACKET.X2G_VS_CHAR_RANK_BATTLE_REWARD_LOAD_ACK:
                {
                    X2G_VS_CHAR_RANK_BATTLE_REWARD_LOAD_ACK rev = message_.GetData<X2G_VS_CHAR_RANK_BATTLE_REWARD_LOAD_ACK>();
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_VS_CHAR_RANK_BATTLE_REWARD_LOAD_ACK = " + rev.result,
                 COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                    }
                    // MemRewardFlag is raised here only when rewards exist. It is lowered after
                    // the reward acknowledgement.
                    if (0 < rev.vecCharRankBattleReward.Count)
                    {
                        CRankBattleManager.GetInstance.MemRewardFlag = true;
                    }
                }
                return true;
            case PACKET.X2G_VS_CHAR_RANK_BATTLE_REWARD_ACK:
                {
                    X2G_VS_CHAR_RANK_BATTLE_REWARD_ACK rev = message_.GetData<X2G_VS_CHAR_RANK_BATTLE_REWARD_ACK>();
                    // A failed reward claim shows the raw result, closes the loader and stops. The
                    // reward flag stays raised.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_VS_CHAR_RANK_BATTLE_REWARD_ACK = " + rev.result,
                 COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }
                    // The default rate text, used for grades outside 1 to 9, formats text 2072
                    // with 61 and 100. Grade 1 uses text 2070 alone. Grades 2 to 4 format text
                    // 2071 with bounds 2-10, 11-50 and 51-100. Grades 5 to 9 format text 2072 with
                    // 0-1, 2-5, 6-10, 11-20 and 21-60.
                    string strRate = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 61, 100);

                    switch (rev.grade)
                    {
                        case 1:
                            strRate = COtherGameTextXml.GetInstance.GetGameTextData(2070);
                            break;
                        case 2:
                            strRate = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2071), 2, 10);
                            break;
                        case 3:
                            strRate = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2071), 11, 50);
                            break;
                        case 4:
                            strRate = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2071), 51, 100);
                            break;
                        case 5:
                            strRate = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 0, 1);
                            break;
                        case 6:
                            strRate = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 2, 5);
                            break;
                        case 7:
                            strRate = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 6, 10);
                            break;
                        case 8:
                            strRate = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 11, 20);
                            break;
                        case 9:
                            strRate = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2072), 21, 60);
                            break;
                        default:
                            break;
                    }

                    // Score, rank and the rate text fill text 2148. They are shown in a two-reward
                    // popup together with the lucky box and honor amounts.
                    string strData = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2148), rev.score, rev.rank, strRate);
                    
                    CPopupManager.GetInstance.TwoRewardPopUpOpen(ePopupType.TWOREWARD, COtherGameTextXml.GetInstance.GetGameTextData(2147),
                    strData
                    , (int)rev.luckybox, (int)rev.honor, COtherGameTextXml.GetInstance.GetGameTextData(1630), ePopUpWhere.NONE, null);

                    (CNGUIMngr.GetInstance.MemGUIList["RankBattleWin"] as CGUIRankBattle).MemRewardacceptBlock.gameObject.SetActive(true);
                    // After the popup, the reward accept block object is activated and the reward
                    // flag is lowered.
                    CRankBattleManager.GetInstance.MemRewardFlag = false;
                }
                return true;
            case PACKET.X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_ACK:
                {
                    X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_ACK rev = message_.GetData<X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_ACK>();
                    // Clear-time results get texts 1733 and 1225, and other results show the
                    // explanation. Both stop without closing the loader.
                    if(RET.ERR_SUCCESS != rev.result)
                    {
                        switch(rev.result)
                        {
                            case RET.ERR_RANK_BATTLE_CLEAR_TIME:
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(1225),
                                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                                break;
                            default:
                                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                                break;
                        }
                        
                        return true;
                    }

                    // The rank percent is rank divided by total, times 100. Rank 25 of 200 gives
                    // 12.5. A rank of 0 or less keeps 0.
                    CRankBattleManager.GetInstance.MemMyRankingInfo.MemRank = rev.MemRank;
                    CRankBattleManager.GetInstance.MemMyRankingInfo.MemRankPercent = 0.0f;
                    if (0 < CRankBattleManager.GetInstance.MemMyRankingInfo.MemRank)
                    {
                        CRankBattleManager.GetInstance.MemMyRankingInfo.MemRankPercent = ((float)rev.MemRank / (float)rev.MemTotalCnt) * 100.0f;
                    }


                    (CNGUIMngr.GetInstance.MemGUIList["RankBattleWin"] as CGUIRankBattle).MemRankingUsers.Clear();

                    // The ranking list, cleared above, is refilled from lstRankInfo in order.
                    for (int i=0 ; i < rev.lstRankInfo.Count; ++i)
                    {
                        (CNGUIMngr.GetInstance.MemGUIList["RankBattleWin"] as CGUIRankBattle).MemRankingUsers.Add(rev.lstRankInfo[i]);
                    }

                    // The random buff type is set to rank battle before the window opens.
                    CBuffManager.GetInstance.MemRandomType = CUI_DungeonEnter.eDungeonType.RANKBATTLE;

                    CNGUIMngr.GetInstance.OpenGUI("RankBattleWin");
                    // Clear type Soldier is simply reset to 0. ReChallenge turns rank battle mode
                    // on and revenge mode off, registers DungeonEnterWin if missing or opens it if
                    // present, and then resets the clear type to 0.
                    if(CClearItemData.GetInstance.MemClearType == (int)eClearType.RankBattle_Soldier)
                    {
                        CClearItemData.GetInstance.MemClearType = 0;
                    }
                    else if(CClearItemData.GetInstance.MemClearType == (int)eClearType.RankBattle_ReChallenge)
                    {
                        CRankBattleManager.GetInstance.MemRankBattleFlag = true;
                        CRankBattleManager.GetInstance.MemRevengeFlag = false;
                        if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin"))
                        { 
                            CUI_DungeonEnter GUI = new CUI_DungeonEnter();
                            CNGUIMngr.GetInstance.SetUIClass("DungeonEnterWin", GUI, (int)eGUIFRAME.GUIFRAME_DOUBLE, UIAnchor.Side.Center);
                        }
                        else
                        {
                            CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
                        }
                        CClearItemData.GetInstance.MemClearType = 0;
                    }
                }
                return true;
            case PACKET.X2G_UR_USER_INFORMATION_ACK:
                {
                    X2G_UR_USER_INFORMATION_ACK rev = message_.GetData<X2G_UR_USER_INFORMATION_ACK>();
                    
                    // A late reply opens the timeout popup and stops before any friend data is
                    // cleared.
                    if (AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_UR_USER_INFORMATION_ACK"))
                    {
                        AsyncSocketSampleApp.FrmClient.GetInstance.OverTimePopUpOpen();
                        return true;
                    }

                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                        COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // Friend mercenaries, friend data and the viewed mercenary list are cleared
                    // before the new information is added.
                    CMyFriendDataBase.GetInstance.GetMyFriendMercenary().Clear();
                    CMyFriendDataBase.GetInstance.GetMyFriendsData().Clear();

                    CMessengerManager.GetInstance.MemViewMercenaryList.Clear();

                    // Every entry is added to the friend data. The viewed level, name, job and
                    // revenge user end up taken from the last entry.
                    for (int i = 0; i < rev.vecUserInformation.Count; i++)
                    {
                        _stUserInformation data = rev.vecUserInformation[i];
                        CMyFriendDataBase.GetInstance.Add(data);

                        CRankBattleManager.GetInstance.MemRevengeUser = data;
                        CMessengerManager.GetInstance.MemViewFriendInfoLevel = data.level_.ToString();
                        CMessengerManager.GetInstance.MemViewFriendInfoName = data.nickname_;
                        CMessengerManager.GetInstance.MemViewFriendJob = data.job_;
                    }

                    CFriendMercenary MercenData = new CFriendMercenary();

                    // Mercenaries and equipment come from the first entry only. Every mercenary is
                    // stored in the friend data.
                    for (int i = 0; i < rev.vecUserInformation[0].mercenary.Count; i++)
                    {
                        CMyFriendDataBase.GetInstance.MercenaryAdd(rev.vecUserInformation[0].mercenary[i]);

                        // Mercenaries with slot 0 are stored but not shown, nor is one whose code the
                        // mercenary table lacks, as it has no model or name to show.
                        if (rev.vecUserInformation[0].mercenary[i].slot_ != 0)
                        {
                            CFriendMercenary Viewed = CMyFriendDataBase.GetInstance.MercenaryDataParsing_2(rev.vecUserInformation[0].mercenary[i]);
                            if (null != Viewed.MemMercenary)
                            {
                                CMessengerManager.GetInstance.MemViewMercenaryList.Add(Viewed);
                            }
                        }
                    }
                    // Each equipped item is parsed and appended to the viewed equipment list.
                    for (int i = 0; i < rev.vecUserInformation[0].equip.Count; i++)
                    {
                        CMessengerManager.GetInstance.MemViewFriendEquipItemList.Add(CMyFriendDataBase.GetInstance.ItemDAtaParsing(rev.vecUserInformation[0].equip[i]));
                    }

                    // The window that opens depends on flags set elsewhere. With MemUserListFlag
                    // false, MemUserInfoFlag (set by the user level reply) leads to friend
                    // windows; otherwise the dungeon entry window opens. With MemUserListFlag
                    // true, only friend windows are considered. State 1 opens the lobby, creating
                    // it on first use, state 2 opens the inventory, and any other state opens
                    // nothing.
                    if (true != CRankBattleManager.GetInstance.MemUserListFlag)
                    {
                        if (CRankBattleManager.GetInstance.MemUserInfoFlag)
                        {
                            if (1 == CMyFriendDataBase.GetInstance.MemFriendInvenOpenState)         // 친구정보
                            {
                                if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FriendLobbyWin"))
                                {
                                    CNGUIFriendLobby GUI = new CNGUIFriendLobby();
                                    CNGUIMngr.GetInstance.SetUIClass("FriendLobbyWin", GUI, (int)eGUIFRAME.GUIFRAME_DOUBLE, UIAnchor.Side.Center);
                                    CNGUIMngr.GetInstance.OpenGUI("FriendLobbyWin");
                                }
                                else
                                {
                                    CNGUIMngr.GetInstance.OpenGUI("FriendLobbyWin");
                                }
                            }
                            else if (2 == CMyFriendDataBase.GetInstance.MemFriendInvenOpenState)   // 친구장비정보
                            {
                                CNGUIMngr.GetInstance.OpenGUI("FriendInventoryWin");
                            }
                        }
                        else
                        {
                            if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin"))
                            {
                                CUI_DungeonEnter GUI = new CUI_DungeonEnter();
                                CNGUIMngr.GetInstance.SetUIClass("DungeonEnterWin", GUI, (int)eGUIFRAME.GUIFRAME_DOUBLE, UIAnchor.Side.Center);
                                CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
                            }
                            else
                            {
                                CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");
                            }
                        }
                    }
                    else
                    {
                        if (CRankBattleManager.GetInstance.MemUserListFlag)    // 정보 상대방화면
                        {
                            if (1 == CMyFriendDataBase.GetInstance.MemFriendInvenOpenState)         // 친구정보
                            {
                                if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FriendLobbyWin"))
                                {
                                    CNGUIFriendLobby GUI = new CNGUIFriendLobby();
                                    CNGUIMngr.GetInstance.SetUIClass("FriendLobbyWin", GUI, (int)eGUIFRAME.GUIFRAME_DOUBLE, UIAnchor.Side.Center);
                                    CNGUIMngr.GetInstance.OpenGUI("FriendLobbyWin");
                                }
                                else
                                {
                                    CNGUIMngr.GetInstance.OpenGUI("FriendLobbyWin");
                                }
                            }
                            else if (2 == CMyFriendDataBase.GetInstance.MemFriendInvenOpenState)   // 친구장비정보
                            {
                                CNGUIMngr.GetInstance.OpenGUI("FriendInventoryWin");
                            }
                        }
                    }
                    // The loader is closed once, after the window routing.
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_UR_USER_LEVEL_ACK:
                {
                    X2G_UR_USER_LEVEL_ACK rev = message_.GetData<X2G_UR_USER_LEVEL_ACK>();
                    // A failed level lookup shows the explanation, closes the loader and stops.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }

                    // MemUserInfoFlag is set here, so a later user information reply opens the
                    // friend windows rather than the dungeon entry window.
                    CRankBattleManager.GetInstance.MemUserInfoFlag = true;
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    (CNGUIMngr.GetInstance.MemGUIList["InfoPopupWin"] as CGUIInfoPopup).SetUserInfo((int)rev.level, rev.nickname);
                    CNGUIMngr.GetInstance.OpenGUI("InfoPopupWin");
                }
                return true;
            case PACKET.X2G_VS_CHAR_RANK_BATTLE_IN_OUT_ACK:
                {
                    X2G_VS_CHAR_RANK_BATTLE_IN_OUT_ACK rev = message_.GetData<X2G_VS_CHAR_RANK_BATTLE_IN_OUT_ACK>();
                    // Failure shows the raw result and closes the loader. Success applies nothing.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", "X2G_VS_CHAR_RANK_BATTLE_IN_OUT_ACK = " + rev.result,
                        COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                    }
                }
                return true;
            case PACKET.X2G_DEL_CHAR_ACK:
                {
                    X2G_DEL_CHAR_ACK rev = message_.GetData<X2G_DEL_CHAR_ACK>();
                    // A successful deletion ends in LogOutRelease. A failure only shows the
                    // explanation.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }
                    LogOutRelease();
                }
                return true;
            case PACKET.X2G_NOTICE_CHAT_NTF:
                {
                    X2G_NOTICE_CHAT_NTF rev = message_.GetData<X2G_NOTICE_CHAT_NTF>();
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // The message is added both as a notice and as a chat line prefixed by text
                    // 1083. The redraw passes 1 to RenderChatting, unlike the other cases.
                    CChatManager.GetInstance.AddNotice(rev.message);
                    CChatManager.GetInstance.AddChatting(COtherGameTextXml.GetInstance.GetGameTextData(1083) + rev.message, string.Empty, CHAT_TYPE.eChat_Type_Notice);

                    if (CChatManager.GetInstance.GetCurrentChat() != eCurrentChat.Wisper)
                    {
                        CChatManager.GetInstance.RenderChatting(1);
                    }
                }
                return true;
            case PACKET.X2G_WD_USE_COUPON_ACK:
                {
                    X2G_WD_USE_COUPON_ACK rev = message_.GetData<X2G_WD_USE_COUPON_ACK>();
                    
                    // The coupon popup is used only when it is registered, holding a window, and
                    // active in the hierarchy. Otherwise error texts go to the chat notice
                    // instead.
                    CUI_CouponPopup cui_couponpopup = null;
                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("CouPonPopupWin") && null != CNGUIMngr.GetInstance.MemGUIList["CouPonPopupWin"].MemWin 
                        && CNGUIMngr.GetInstance.MemGUIList["CouPonPopupWin"].MemWin.activeInHierarchy)
                    {
                        cui_couponpopup = CNGUIMngr.GetInstance.MemGUIList["CouPonPopupWin"] as CUI_CouponPopup;
                    }

                    // Expired, not-found and coupon-system errors show text 1098. Already-used
                    // shows 1175, and too-large values show 1122. Result codes not listed show
                    // nothing. The loader is closed on every failure.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        if (rev.result == RET.ERR_DB_EXPIRATION_COUPON)
                        {
                            if(cui_couponpopup != null)
                            {
                                cui_couponpopup.MailsendFalse(COtherGameTextXml.GetInstance.GetGameTextData(1098));
                            }
                            else
                            {
                                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1098));
                            }
                        }
                        else if (rev.result == RET.ERR_DB_NOTFIND_COUPON)
                        {
                            if (cui_couponpopup != null)
                            {
                                cui_couponpopup.MailsendFalse(COtherGameTextXml.GetInstance.GetGameTextData(1098));
                            }
                            else
                            {
                                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1098));
                            }
                        }
                        else if (rev.result == RET.ERR_DB_ALEADYUSED_COUPON)
                        {
                            if (cui_couponpopup != null)
                            {
                                cui_couponpopup.MailsendFalse(COtherGameTextXml.GetInstance.GetGameTextData(1175));
                            }
                            else
                            { 
                                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1175));
                            }
                        }
                        else if (rev.result == RET.ERR_DB_COUPONSYSTEM)
                        {
                            if (cui_couponpopup != null)
                            {
                                cui_couponpopup.MailsendFalse(COtherGameTextXml.GetInstance.GetGameTextData(1098));
                            }
                            else
                            {
                                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1098));
                            }
                        }
                        else if (rev.result == RET.ERR_DB_COUPONSYSTEM)
                        {
                            if (cui_couponpopup != null)
                            {
                                cui_couponpopup.MailsendFalse(COtherGameTextXml.GetInstance.GetGameTextData(1176));
                            }
                            else
                            {
                                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1176));
                            }
                        }
                        else if (rev.result == RET.ERR_GET_VALUE_IS_TOO_LARGE)
                        {
                            if (cui_couponpopup != null)
                            {
                                cui_couponpopup.MailsendFalse(COtherGameTextXml.GetInstance.GetGameTextData(1122));
                            }
                            else
                            {
                                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1122));
                            }
                        }
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }
                    // Success only closes the loader here.
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                }
                return true;
            case PACKET.X2G_EVENT_REWARD_LOAD_ACK:
                {
                    X2G_EVENT_REWARD_LOAD_ACK rev = message_.GetData<X2G_EVENT_REWARD_LOAD_ACK>();

                    // A failed load shows the explanation and stops before any list or counter is
                    // reset.
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                     COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // The event reward list and both new counters are reset before the totals are
                    // stored and the list rebuilt.
                    CPlayerManager.GetInstance.MemEventCashRewardList.Clear();

                    CPlayerManager.GetInstance.MemAccrueCashEventNewCnt = 0;
                    CPlayerManager.GetInstance.MemUsedCashEventNewCnt = 0;

                    CPlayerManager.GetInstance.MyPlayerData.MemTotalAccCash = rev.totalacccash;
                    CPlayerManager.GetInstance.MyPlayerData.MemTotalUseCash = rev.totalusecash;
                    
                    // Each reward entry is stored, and its new state is counted through
                    // SetSpecialRewardTwoNewCnt with its code, event type, 0 and its state.
                    for (int i = 0; i < rev.lstEventReward.Count; i++)
                    {
                        CPlayerManager.GetInstance.MemEventCashRewardList.Add(rev.lstEventReward[i]);
                        CPlayerManager.GetInstance.SetSpecialRewardTwoNewCnt(rev.lstEventReward[i].code, rev.lstEventReward[i].eventtype, 0, rev.lstEventReward[i].state);
                    }

                    // The top-right marker shows when the total new count is above 0. The accrue
                    // cash event window refreshes its counts if it is open.
                    CGUIMainTopRight cui_maintopright = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainTopRight>("MainTopRightWin");
                    if( cui_maintopright != null)
                    {
                        cui_maintopright.SetNewAccrueCashEvent(CPlayerManager.GetInstance.GetTotalSpecialRewardTwoNewCnt > 0);
                    }

                    CAccrueCashEventWin cui_accruecasheventwin = CNGUIMngr.GetInstance.GetClassAtOpen<CAccrueCashEventWin>("AccrueCashEventWin");
                    if(cui_accruecasheventwin != null)
                    {
                        cui_accruecasheventwin.UpdateNewCount();
                    }
                }
                return true;
            case PACKET.X2G_EVENT_REWARD_UPDATE_ACK:
                {
                    X2G_EVENT_REWARD_UPDATE_ACK rev = message_.GetData<X2G_EVENT_REWARD_UPDATE_ACK>();

                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                     COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // The update replaces the two cash totals and updates each reward entry in
                    // place, followed by the same UI refresh as the load.
                    CPlayerManager.GetInstance.MyPlayerData.MemTotalAccCash = rev.totalacccash;
                    CPlayerManager.GetInstance.MyPlayerData.MemTotalUseCash = rev.totalusecash;

                    for (int i = 0; i < rev.lstEventReward.Count; i++)
                    {
                        CPlayerManager.GetInstance.UpdateEventCashReward(rev.lstEventReward[i]);
                    }

                    CGUIMainTopRight cui_maintopright = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainTopRight>("MainTopRightWin");
                    if (cui_maintopright != null)
                    {
                        cui_maintopright.SetNewAccrueCashEvent(CPlayerManager.GetInstance.GetTotalSpecialRewardTwoNewCnt > 0);
                    }

                    CAccrueCashEventWin cui_accruecasheventwin = CNGUIMngr.GetInstance.GetClassAtOpen<CAccrueCashEventWin>("AccrueCashEventWin");
                    if (cui_accruecasheventwin != null)
                    {
                        cui_accruecasheventwin.UpdateNewCount();
                    }
                }
                return true;
            case PACKET.X2G_EVENT_REWARD_COMPENSATE_ACK:
                {
                    X2G_EVENT_REWARD_COMPENSATE_ACK rev = message_.GetData<X2G_EVENT_REWARD_COMPENSATE_ACK>();

                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                     COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // Compensation updates the entries and refreshes the markers, then opens text
                    // 2104 as a confirmation.
                    for (int i = 0; i < rev.lstEventReward.Count; i++)
                    {
                        CPlayerManager.GetInstance.UpdateEventCashReward(rev.lstEventReward[i]);
                    }

                    CGUIMainTopRight cui_maintopright = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainTopRight>("MainTopRightWin");
                    if (cui_maintopright != null)
                    {
                        cui_maintopright.SetNewAccrueCashEvent(CPlayerManager.GetInstance.GetTotalSpecialRewardTwoNewCnt > 0);
                    }

                    CAccrueCashEventWin cui_accruecasheventwin = CNGUIMngr.GetInstance.GetClassAtOpen<CAccrueCashEventWin>("AccrueCashEventWin");
                    if (cui_accruecasheventwin != null)
                    {
                        cui_accruecasheventwin.UpdateNewCount();
                    }

                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(2104), 
                        COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                }
                return true;
            case PACKET.X2G_SR_SPESIAL_REWARD_LOAD_ACK:
                {
                    X2G_SR_SPESIAL_REWARD_LOAD_ACK rev = message_.GetData<X2G_SR_SPESIAL_REWARD_LOAD_ACK>();

                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                     COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }
                    // The special reward list and all four counters are reset before the rebuild.
                    CPlayerManager.GetInstance.MemSpecialRewardList.Clear();

                    CPlayerManager.GetInstance.MemSpecialRwdAccessCnt = 0;
                    CPlayerManager.GetInstance.MemSpecialRwdLevelCnt = 0;
                    CPlayerManager.GetInstance.MemSpecialRwdDungeonCnt = 0;
                    CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt = 0;

                    for (int i = 0; i < rev.lstSpesialReward.Count; i++)
                    {
                        // Codes below 4000 are ordinary special rewards. Codes of 4000 and above
                        // are equipment collection events, matched on MemEventCode and skipped
                        // when no group entry has that code.
                        if (rev.lstSpesialReward[i].code < 4000) 
                        {
                            CPlayerManager.GetInstance.MemSpecialRewardList.Add(rev.lstSpesialReward[i]);
                            CPlayerManager.GetInstance.SetSpecialRewardNewCnt(rev.lstSpesialReward[i].code, 0, rev.lstSpesialReward[i].state);    
                        }
                        else
                        {
                            EquipCollectionData findData = CEquipCollectionDataManager.GetInstance.MemCollectionGroup.Find(p => (p.MemEventCode == rev.lstSpesialReward[i].code));

                            if(findData == null)
                            {
                                continue;
                            }


                            // MemSpecialRwdEquipCnt follows state changes of matched entries. It
                            // rises by one when a stored non-COMPLETED state becomes COMPLETED,
                            // and falls by one when a COMPLETED state leaves it. A stored
                            // COMPLETED that arrives as COMPLETED again changes nothing.
                            if( findData.MemState != (int)REWARD_STATE.COMPLETED &&  rev.lstSpesialReward[i].state == (int)REWARD_STATE.COMPLETED)
                            {
                                // 최초 보상.
                                CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt += 1;
                            }
                            
                            if(findData.MemState == (int)REWARD_STATE.COMPLETED &&  rev.lstSpesialReward[i].state != (int)REWARD_STATE.COMPLETED)
                            {
                                CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt = CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt - 1;
                            }
                            
                            // pk and state are written after the two comparisons, because both
                            // tests need the old stored state.
                            findData.MemPK = rev.lstSpesialReward[i].pk;
                            findData.MemState = rev.lstSpesialReward[i].state;
                        }
                    }
                    
                    // The three UI refreshes come after all data changes, so the markers read the
                    // new counts.
                    CGUIMainTopRight cui_maintopright = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainTopRight>("MainTopRightWin");
                    if (cui_maintopright != null)
                    {
                        cui_maintopright.SetNewMissionReward(CPlayerManager.GetInstance.GetTotalSpecialRewardNewCnt > 0);
                    }

                    CNGUIMissionRewardPopUp cui_missionrewardpopupwin = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUIMissionRewardPopUp>("MissionRewardPopUpWin");
                    if(cui_missionrewardpopupwin != null)
                    {
                        cui_missionrewardpopupwin.UpdateNewCount();
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomRightWin"))
                    {
                        var cui_ctrl_right = CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right;
                        if(cui_ctrl_right != null)
                        {
                            cui_ctrl_right.SetCollectionNewActive();
                        }
                    }
                }
                return true;

            case PACKET.X2G_SR_SPESIAL_REWARD_UPDATE_ACK:
                {
                    X2G_SR_SPESIAL_REWARD_UPDATE_ACK rev = message_.GetData<X2G_SR_SPESIAL_REWARD_UPDATE_ACK>();

                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                     COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // The alive minutes are stored together with the current time in ticks, which
                    // records when they were received.
                    CPlayerManager.GetInstance.MyPlayerData.MemConnetTime = rev.aliveminute;
                    CPlayerManager.GetInstance.MyPlayerData.MemConnetUpdateTime = DateTime.Now.Ticks;

                    // Entries are split the same way as in the load case, but ordinary rewards are
                    // updated in place rather than added again.
                    for (int i = 0; i < rev.lstSpesialReward.Count; i++)
                    {
                        if (rev.lstSpesialReward[i].code < 4000)
                        {
                            CPlayerManager.GetInstance.UpdateSpecialReward(rev.lstSpesialReward[i]);
                        }
                        else
                        {
                            EquipCollectionData findData = CEquipCollectionDataManager.GetInstance.MemCollectionGroup.Find(p => (p.MemEventCode == rev.lstSpesialReward[i].code));

                            if(findData == null)
                            {
                                continue;
                            }

                            if (findData.MemState != (int)REWARD_STATE.COMPLETED && rev.lstSpesialReward[i].state == (int)REWARD_STATE.COMPLETED)
                            {
                                // 최초 보상.
                                CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt += 1;
                            }
                            
                            if (findData.MemState == (int)REWARD_STATE.COMPLETED && rev.lstSpesialReward[i].state != (int)REWARD_STATE.COMPLETED)
                            {
                                CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt = CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt - 1;
                            }
                            
                            findData.MemPK = rev.lstSpesialReward[i].pk;
                            findData.MemState = rev.lstSpesialReward[i].state;
                           
                            // An equipment collection change is also pushed to
                            // SoldierCollectionWin2 when that window exists and is active in the
                            // hierarchy.
                            if(null != CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"].MemWin && CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"].MemWin.activeInHierarchy)
                            {
                                (CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"] as CGUICollection).UpdateEquipRewardState(findData.MemPK , findData.MemState);
                            }

                            
                        }
                    }
                    
                    CGUIMainTopRight cui_maintopright = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainTopRight>("MainTopRightWin");
                    if (cui_maintopright != null)
                    {
                        cui_maintopright.SetNewMissionReward(CPlayerManager.GetInstance.GetTotalSpecialRewardNewCnt > 0);
                    }

                    CNGUIMissionRewardPopUp cui_missionrewardpopupwin = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUIMissionRewardPopUp>("MissionRewardPopUpWin");
                    if (cui_missionrewardpopupwin != null)
                    {
                        cui_missionrewardpopupwin.UpdateNewCount();
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomRightWin"))
                    {
                        var cui_ctrl_right = CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right;
                        if (cui_ctrl_right != null)
                        {
                            cui_ctrl_right.SetCollectionNewActive();
                        }
                    }
                }
                return true;
            case PACKET.X2G_SR_SPESIAL_REWARD_COMPENSATE_ACK:
                {
                    X2G_SR_SPESIAL_REWARD_LOAD_ACK rev = message_.GetData<X2G_SR_SPESIAL_REWARD_LOAD_ACK>();

                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                     COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // Compensation applies the same per-entry updates and UI refresh as the update
                    // case, then adds the text 2104 popup.
                    for (int i = 0; i < rev.lstSpesialReward.Count; i++)
                    {
                        if (rev.lstSpesialReward[i].code < 4000)
                        {
                            CPlayerManager.GetInstance.UpdateSpecialReward(rev.lstSpesialReward[i]);
                        }
                        else
                        {
 
                            EquipCollectionData findData = CEquipCollectionDataManager.GetInstance.MemCollectionGroup.Find(p => (p.MemEventCode == rev.lstSpesialReward[i].code));

                            if(findData == null)
                            {
                                continue;
                            }


                            if (findData.MemState != (int)REWARD_STATE.COMPLETED && rev.lstSpesialReward[i].state == (int)REWARD_STATE.COMPLETED)
                            {
                                // 최초 보상.
                                CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt += 1;
                            }
                            
                            if (findData.MemState == (int)REWARD_STATE.COMPLETED && rev.lstSpesialReward[i].state != (int)REWARD_STATE.COMPLETED)
                            {
                                CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt = CEquipCollectionDataManager.GetInstance.MemSpecialRwdEquipCnt - 1;
                            }
                            
                            findData.MemPK = rev.lstSpesialReward[i].pk;
                            findData.MemState = rev.lstSpesialReward[i].state;

                            if(null != CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"].MemWin && CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"].MemWin.activeInHierarchy)
                            {
                                (CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"] as CGUICollection).UpdateEquipRewardState(findData.MemPK , findData.MemState);
                            }
                            
                        }
                    }

                    CGUIMainTopRight cui_maintopright = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainTopRight>("MainTopRightWin");
                    if (cui_maintopright != null)
                    {
                        cui_maintopright.SetNewMissionReward(CPlayerManager.GetInstance.GetTotalSpecialRewardNewCnt > 0);
                    }

                    CNGUIMissionRewardPopUp cui_missionrewardpopupwin = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUIMissionRewardPopUp>("MissionRewardPopUpWin");
                    if (cui_missionrewardpopupwin != null)
                    {
                        cui_missionrewardpopupwin.UpdateNewCount();
                    }

                    if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomRightWin"))
                    {
                        var cui_ctrl_right = CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right;
                        if (cui_ctrl_right != null)
                        {
                            cui_ctrl_right.SetCollectionNewActive();
                        }
                    }

                    CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), COtherGameTextXml.GetInstance.GetGameTextData(2104),
                        COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                }
                return true;
            case PACKET.X2G_ET_EVENT_LIST_ACK:
                {
                    X2G_ET_EVENT_LIST_ACK rev = message_.GetData<X2G_ET_EVENT_LIST_ACK>();
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // The event list is replaced in full, and the event info popup is opened.
                    CPlayerManager.GetInstance.MemEventInfoList.Clear();

                    for (int i = 0; i < rev.lstGameEvent.Count; i++)
                    {
                        CPlayerManager.GetInstance.MemEventInfoList.Add(rev.lstGameEvent[i]);
                    }

                    CNGUIMngr.GetInstance.OpenGUI("EventInfoPopUpWin");
                }
                return true;
            case PACKET.X2G_TL_TITLE_LIST_ACK:
                {
                    X2G_TL_TITLE_LIST_ACK rev = message_.GetData<X2G_TL_TITLE_LIST_ACK>();
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    // The normal-state counter and the title list are reset. Codes 1061 to 1078
                    // inclusive are left out of the list.
                    CPlayerManager.GetInstance.MemTitleNormalStateCnt = 0;
                    CPlayerManager.GetInstance.MemTitleInfoList.Clear();

                    bool IsClearTitleMission = false;

                    for (int i = 0; i < rev.lstTitle.Count; i++)
                    {
                        if (1061 <= rev.lstTitle[i].code && rev.lstTitle[i].code <= 1078)
                        {
                            continue;
                        }

                        stTitleConditionInfo s_TitleCondition = new stTitleConditionInfo(rev.lstTitle[i]);

                        // Any non-zero state marks a cleared title mission. State 1 also counts
                        // toward MemTitleNormalStateCnt.
                        if (0 != rev.lstTitle[i].state )
                        {
                            if (1 == rev.lstTitle[i].state )
                            {
                                CPlayerManager.GetInstance.MemTitleNormalStateCnt += 1;
                            }

                            IsClearTitleMission = true;
                        }

                        CPlayerManager.GetInstance.MemTitleInfoList.Add(s_TitleCondition);
                    }

                    var wnd = CNGUIMngr.GetInstance.GetClassAtOpen<CGUITitleInfo>("TitleInfoWin");
                    if (null != wnd)
                    {
                        wnd.OpenScroll();
                    }

                    var bottomRightWnd = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Controller_Right>("MainBottomRightWin");
                    if (null != bottomRightWnd)
                    {
                        bottomRightWnd.SetTitleNewActive();
                    }

                    // Full progress is reported through GPGSMng when any listed title has a
                    // non-zero state.
                    if (true == IsClearTitleMission)
                    {
                        Singleton<GPGSMng>.INSTANCE.ReportProgress("YOUR_GPGS_ACHIEVEMENT_ID_TITLE_COLLECT", 100.0);
                    }

                }
                return true;
            case PACKET.X2G_TL_TITLE_UPDATE_ACK:
                {
                    X2G_TL_TITLE_UPDATE_ACK rev = message_.GetData<X2G_TL_TITLE_UPDATE_ACK>();
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    bool IsClearTitleMission = false;

                    for (int i = 0; i < rev.lstTitle.Count; i++)
                    {
                        if (1061 <= rev.lstTitle[i].code && rev.lstTitle[i].code <= 1078)
                        {
                            continue;
                        }

                        // Titles are matched on pk. A new title with state 1 raises the normal
                        // count. For a known title, the count rises when state 1 replaces a stored
                        // non-NORMAL state, and falls when another state replaces a stored NORMAL
                        // one; either change sets the mission flag. For example, a stored NORMAL
                        // title arriving with state 2 lowers the count by one.
                        int findIndex = CPlayerManager.GetInstance.MemTitleInfoList.FindIndex( p => (p.MemPk == rev.lstTitle[i].pk));

                        // 추가
                        if (findIndex == -1)
                        {
                            if (rev.lstTitle[i].state == 1)
                            {
                                CPlayerManager.GetInstance.MemTitleNormalStateCnt += 1;
                                IsClearTitleMission = true;
                            }
                            CPlayerManager.GetInstance.MemTitleInfoList.Add(new stTitleConditionInfo(rev.lstTitle[i]));
                        }
                        else
                        {
                            if(rev.lstTitle[i].state == 1)
                            {
                                var titleInfo = CPlayerManager.GetInstance.MemTitleInfoList[findIndex];
                                if (titleInfo.MemState != stTitleConditionInfo.eSTATE.NORMAL)
                                {
                                    CPlayerManager.GetInstance.MemTitleNormalStateCnt += 1;
                                    IsClearTitleMission = true;
                                }
                            }


                            if(rev.lstTitle[i].state != 1)
                            {
                                var titleInfo = CPlayerManager.GetInstance.MemTitleInfoList[findIndex];
                                if (titleInfo.MemState == stTitleConditionInfo.eSTATE.NORMAL)
                                {
                                    CPlayerManager.GetInstance.MemTitleNormalStateCnt--;
                                    IsClearTitleMission = true;
                                }
                            }

                            // 수정
                            CPlayerManager.GetInstance.MemTitleInfoList[findIndex] = new stTitleConditionInfo(rev.lstTitle[i]);
                        }
                    }

                    var wnd = CNGUIMngr.GetInstance.GetClassAtOpen<CGUITitleInfo>("TitleInfoWin");
                    if (null != wnd)
                    {
                        wnd.OpenScroll();
                    }

                    var bottomRightWnd = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Controller_Right>("MainBottomRightWin");
                    if (null != bottomRightWnd)
                    {
                        bottomRightWnd.SetTitleNewActive();
                    }
                    if (true == IsClearTitleMission)
                    {
                        Singleton<GPGSMng>.INSTANCE.ReportProgress("YOUR_GPGS_ACHIEVEMENT_ID_TITLE_COLLECT", 100.0);
                    }
                }
                return true;
            case PACKET.X2G_TL_TITLE_COMPENSATE_ACK:
                 {
                    X2G_TL_TITLE_COMPENSATE_ACK rev = message_.GetData<X2G_TL_TITLE_COMPENSATE_ACK>();
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }
                    
                    // This uses the same pk matching and counting as the update case, but it does
                    // not set any mission flag.
                    for (int i = 0; i < rev.lstTitle.Count; i++)
                    {
                        if (1061 <= rev.lstTitle[i].code && rev.lstTitle[i].code <= 1078)
                        {
                            continue;
                        }

                        int findIndex = CPlayerManager.GetInstance.MemTitleInfoList.FindIndex( p => (p.MemPk == rev.lstTitle[i].pk));

                        // 추가
                        if (findIndex == -1)
                        {
                            if (rev.lstTitle[i].state == 1)
                            {
                                CPlayerManager.GetInstance.MemTitleNormalStateCnt += 1;
                            }
                            CPlayerManager.GetInstance.MemTitleInfoList.Add(new stTitleConditionInfo(rev.lstTitle[i]));
                        }
                        else
                        {
                            if(rev.lstTitle[i].state == 1)
                            {
                                var titleInfo = CPlayerManager.GetInstance.MemTitleInfoList[findIndex];
                                if (titleInfo.MemState != stTitleConditionInfo.eSTATE.NORMAL)
                                {
                                    CPlayerManager.GetInstance.MemTitleNormalStateCnt += 1;
                                }
                            }

                            if(rev.lstTitle[i].state != 1)
                            {
                                var titleInfo = CPlayerManager.GetInstance.MemTitleInfoList[findIndex];
                                if (titleInfo.MemState == stTitleConditionInfo.eSTATE.NORMAL)
                                {
                                    CPlayerManager.GetInstance.MemTitleNormalStateCnt--;
                                }
                            }

                            // 수정
                            CPlayerManager.GetInstance.MemTitleInfoList[findIndex] = new stTitleConditionInfo(rev.lstTitle[i]);
                        }
                    }

                    // 보상
                    long tithleHonor = (long)(rev.titleHonor - CPlayerManager.GetInstance.MyPlayerData.MemTitleHonor);
                    // tithleHonor is the new title honor minus the stored one. A rise from 120 to
                    // 150 shows 30 in the reward popup, while no rise shows nothing.
                    if(0 < tithleHonor)
                    { 
                        var popWnd = CNGUIMngr.GetInstance.MemGUIList["AchievementPopupWin"] as CUIAchievementPopupWin;
                        if (null != popWnd)
                        {
                            popWnd.SetPopupData(COtherGameTextXml.GetInstance.GetGameTextData(1662),string.Format( COtherGameTextXml.GetInstance.GetGameTextData(2097),tithleHonor), (int)RESULT.REWARD);
                        }
                    }

                    // The stored honor is replaced after the difference is taken, so the next
                    // compensation compares against this value.
                    CPlayerManager.GetInstance.MyPlayerData.MemTitleHonor = rev.titleHonor;

                    var wnd = CNGUIMngr.GetInstance.GetClassAtOpen<CGUITitleInfo>("TitleInfoWin");
                    if (null != wnd)
                    {
                        wnd.OpenScroll();
                        wnd.ChackCount();
                    }

                    var bottomRightWnd = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Controller_Right>("MainBottomRightWin");
                    if (null != bottomRightWnd)
                    {
                        bottomRightWnd.SetTitleNewActive();
                    }
                }
                return true;
            case PACKET.X2G_TL_TITLE_EQUIP_ACK:
                {
                    X2G_TL_TITLE_EQUIP_ACK rev = message_.GetData<X2G_TL_TITLE_EQUIP_ACK>();
                    if (RET.ERR_SUCCESS != rev.result)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(rev.result),
                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
                        return true;
                    }

                    var zone = AllObjectManager.GetInstance.Find(CPlayerManager.GetInstance.MyID);
                    if(null != zone)
                    {

                        // A pk of 0 clears the shown title, with code 0 and an empty name.
                        // Otherwise the stored title with that pk supplies the code and name, and
                        // an unknown pk changes nothing. Nothing happens when the local player
                        // object is not found.
                        if(0 != rev.pk)
                        { 
                            int findIndex = CPlayerManager.GetInstance.MemTitleInfoList.FindIndex( p => (p.MemPk == rev.pk));
                            if(findIndex != -1)
                            {
                                zone.SetTitleTextObj(CPlayerManager.GetInstance.MemTitleInfoList[findIndex].MemCode, CPlayerManager.GetInstance.MemTitleInfoList[findIndex].DataInfo.MemName);
                            }
                        }
                        else
                        {
                            zone.SetTitleTextObj(0, string.Empty);
                        }
                    }
                }
                return true;

            case PACKET.X2G_TL_TITLE_CHANGE_NTF:
                {
                    X2G_TL_TITLE_CHANGE_NTF rev = message_.GetData<X2G_TL_TITLE_CHANGE_NTF>();
                    // Another character's title change is looked up in the title table by code. An
                    // unknown character or code leaves that title as it is.
                    var zone = AllObjectManager.GetInstance.Find(rev.charpk);
                    if (null != zone)
                    {
                        CTitleInfoData titleInfo = COtherXMLParser.GetInstance.GetTitleInfoData(rev.titleCode);
                        if(null != titleInfo)
                        { 
                            zone.SetTitleTextObj(titleInfo.MemCode, titleInfo.MemName);
                        }
                    }
                }
                return true;

            case PACKET.X2G_BILLING_EVENT_ACK:
                {
                    X2G_BILLING_EVENT_ACK rev = message_.GetData<X2G_BILLING_EVENT_ACK>();

                    // The billing event values are replaced in full. The shop scroll is redrawn
                    // only when the shop is open on the cash charge tab.
                    CPlayerManager.GetInstance.MemBillingEventValueList.Clear();
                    for (int i = 0; i < rev.billingEventList.Count; i++)
                    {
                        CPlayerManager.GetInstance.MemBillingEventValueList.Add( rev.billingEventList[i] );
                    }

                    var cui_gui = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIShop>("Shop_NormalWin");
                    if( null != cui_gui  &&
                        (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemShopState == eShopTabState.CASHCHARGE)
                    {
                        (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).UpdateScroll();
                    }
                }
                return true;

            case PACKET.X2G_EVENT_STATE_NOTIFY:
                {
                    X2G_EVENT_STATE_NOTIFY rev = message_.GetData<X2G_EVENT_STATE_NOTIFY>();

                    // The event types are replaced. A null or empty list also clears the values
                    // and, when the shop shows its cash charge tab, resets its event state to NONE
                    // before returning.
                    CPlayerManager.GetInstance.MemBillingEventTypeList.Clear();

                    if (null == rev.EventType || 0 == rev.EventType.Count)
                    {
                        CPlayerManager.GetInstance.MemBillingEventValueList.Clear();

                        var cui_gui = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIShop>("Shop_NormalWin");
                        if (null != cui_gui &&
                            (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemShopState == eShopTabState.CASHCHARGE)
                        {
                            (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).MemEventState = eCashEventType.NONE;
                            (CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop).UpdateScroll();
                        }
                        return true;
                    }

                    bool dobuleCheck = false;
                    for (int i = 0; i < rev.EventType.Count; ++i )
                    {
                        CPlayerManager.GetInstance.MemBillingEventTypeList.Add(rev.EventType[i]);

                        if (rev.EventType[i] == eEVENT_TYPE.EVENT_CASH_DOUBLE)
                        {
                            dobuleCheck = true;
                        }
                    }

                    // The billing values are kept only while a cash double event is active.
                    if(false == dobuleCheck)
                    {
                        CPlayerManager.GetInstance.MemBillingEventValueList.Clear();
                    }

                    // The shop and event markers are refreshed on both controllers when they are
                    // open.
                    var cui_ctrl_right = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Controller_Right>("MainBottomRightWin");
                    if(null != cui_ctrl_right)
                    {
                        cui_ctrl_right.SetShopEvent();
                    }

                    var cui_main_right = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainTopRight>("MainTopRightWin");
                    if (null != cui_main_right)
                    {
                        cui_main_right.SetEvent();

                    }
                }
                return true;

            case PACKET.X2G_REQUEST_COMPLETE_COUNT_ACK:
                {
                    X2G_REQUEST_COMPLETE_COUNT_ACK rev = message_.GetData<X2G_REQUEST_COMPLETE_COUNT_ACK>();

                    var cui_main_right = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Controller_Right>("MainBottomRightWin");
                    var cui_request = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIRequest>("RequestWin");

                    // Failure turns the request marker off and sets the window count to 0. Success
                    // shows the marker when completeCount is above 0 and passes the count to the
                    // request window.
                    if (RET.ERR_SUCCESS != rev.Result)
                    {
                        if (null != cui_main_right)
                        {
                            cui_main_right.SetEnableRequestNew(false);
                        }
                        if (null != cui_request)
                        {
                            cui_request.SetFrienRequestNewCount(0);    
                        }
                        return true;
                    }
                    else
                    {
                        if (null != cui_main_right)
                        {
                            cui_main_right.SetEnableRequestNew(0 < rev.completeCount);
                        }

                        if (null != cui_request)
                        {
                            cui_request.SetFrienRequestNewCount(rev.completeCount);
                        }
                    }
                }
                return true;
            case PACKET.X2G_IT_INSERT_ITEM_NTF:
            {
                    X2G_IT_INSERT_ITEM_NTF rev = message_.GetData<X2G_IT_INSERT_ITEM_NTF>();

                    for (int i = 0; i < rev.insertList.Count; ++ i)
                    {
                        _stItemData itemdata = rev.insertList[i];
                        CBaseItem bitem = COtherXMLParser.GetInstance.GetItemData((int)itemdata.itemcode_);

                        // Only items found in the item table are added. Unknown codes are skipped
                        // without a notice.
                        if (false == (null == bitem))
                        {
                            CInventoryManager.GetInstance.MemInven.AddItem(bitem, itemdata.equippart_, itemdata.itemindex_, itemdata.itemcount_,
                                                                        itemdata.enchantslot_, itemdata.itemslot1, itemdata.itemslot2, itemdata.itemslot3,
                                                                        itemdata.itemslot4, itemdata.itemslot5, itemdata.itemslotvlue1, itemdata.itemslotvlue2,
                                                                        itemdata.itemslotvlue3, itemdata.itemslotvlue4, itemdata.itemslotvlue5, itemdata.durability, itemdata.grade, itemdata.pk_);
                        }
                    }
                }
                return true;
        }

        // Packets that no case matched go to the base frame handler, and its result is returned.
        return (base.NetRecivePacket(message_));
    }
}
