/*
 * Defines the data records that the client exchanges with the game server: characters, NPCs,
 * portals, items, cards, exchange listings, mercenary rentals, boss rooms and achievements. Each
 * record moves to or from a CNewMassage through its own methods, which use `message - field` to
 * take the next value into a field and `message + field` or `+=` to append one. Only the order of
 * statements in those methods ties a record to its wire layout, so packing and unpacking must list
 * fields in the same sequence the other side uses. The nested lists in _stRantalList and
 * stRoomInfo are read as a ushort count followed by that many entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ServerModule
{
    /// <summary>
    /// Client-side copy of a full character record: identity, appearance, stats, position and
    /// movement, timers and progress counters. Only the fields read in Pack are filled from a
    /// message; the rest keep their current values, which are zero or null on a new instance.
    /// </summary>
    public class _stCharData
    {
        public UInt64 id_;
        public byte slot_;
        public string nickname_;
        public byte charcode_;
        public byte level_;
        public byte norival_;
        public Int32 exp_;
        public Int32 money_;
        public byte inventory_;
        public byte cardinventory_;
        public float sstr_;
        public float ddex_;
        public float iint_;
        public float ccon_;
        public float wwis_;
        public UInt16 hp_;
        public UInt16 maxhp_;
        public UInt16 mp_;
        public UInt16 maxmp_;
        public byte hearstyle_;
        public UInt32 hearcolor_;
        public byte face_;
        public byte dress_;
        public float attack_;
        public float defence_;
        public float magicattack_;
        public float magicdefence_;
        public float activeop_;
        public float hit_;
        public float cri_;
        public float eva_;
        public UInt16 satiation; //(포만감)
        public UInt16 maxsatiation; //(포만감 총치)
        public UInt16 battlepower; //(만족감)
        public UInt16 maxbattlepower; //(만족감 총치)
        public byte action_;
        public float currentpos_x_;
        public float currentpos_y_;
        public float currentpos_z_;
        public float destpos_x_;
        public float destpos_y_;
        public float destpos_z_;
        public float forward_x_;
        public float forward_y_;
        public float forward_z_;
        public UInt64 movetime_;
        public byte tutorial_;
        public byte movie_;
        public uint partyindex_;
        public uint gameoption_;
        public int getsouljem_;		//(얻은, 소울젬 갯수)
        public int honorpoint_;		//(명예 포인트 (칭호 영웅이상))
        public int cash_;
        public byte exezonelevel;
        public uint triggerstate;
        public byte autobattle;
        public Int32 survey;
        public ulong satiationupdatetime;
        public ulong battlepowerupdatetime;
        public ulong crrntwldtime;// 현재 접속중인 월드 ( 0 = 이전, )
        public ulong luckygachatime;   // 럭키 가챠 시간
        public byte npcmerrentcheck;		//npc 용병 임대 체크 갯수 /  이동할때 한번만
        public UInt16 hellticket;
        public byte bufftype;
        public byte bufftype2;

        public Int16 currentfloor;
        public Int16 bestfloor;
        public byte isinitfloor;  // 플레이어 고용 10레벨 초기화

        public UInt32 charpk;

        public UInt32 shopeventcheck;

        public byte review;

        /// <summary>
        /// Fills this record from Data rather than writing to it. Each line takes the next value
        /// from the message into the field on its left, typed by that field. The 39 fields are read
        /// in a fixed order that must match the sender's layout. Hp, mp, appearance, base stats,
        /// combat values, the y coordinates and flags such as partyindex_, gameoption_ and
        /// hellticket are not read at all.
        /// </summary>
        public void Pack(CNewMassage Data)
        {
            // charcode_ comes first in the message, ahead of id_, even though id_ is declared
            // first.
            charcode_ = Data - charcode_;
            id_ = Data - id_;
            slot_ = Data - slot_;
            nickname_ = Data - nickname_;
            level_ = Data - level_;
            norival_ = Data - norival_;
            exp_ = Data - exp_;
            money_ = Data - money_;
            inventory_ = Data - inventory_;
            cardinventory_ = Data - cardinventory_;
            satiation = Data - satiation;
            maxsatiation = Data - maxsatiation;
            battlepower = Data - battlepower;
            maxbattlepower = Data - maxbattlepower;
            action_ = Data - action_;
            // Only x and z are read for the current, destination and facing vectors; the y
            // components keep whatever value they already had.
            currentpos_x_ = Data - currentpos_x_;
            currentpos_z_ = Data - currentpos_z_;
            destpos_x_ = Data - destpos_x_;
            destpos_z_ = Data - destpos_z_;
            forward_x_ = Data - forward_x_;
            forward_z_ = Data - forward_z_;
            movetime_ = Data - movetime_;
            tutorial_ = Data - tutorial_;
            movie_ = Data - movie_;
            getsouljem_ = Data - getsouljem_;
            honorpoint_ = Data - honorpoint_;
            cash_ = Data - cash_;
            satiationupdatetime = Data - satiationupdatetime;
            battlepowerupdatetime = Data - battlepowerupdatetime;
            luckygachatime = Data - luckygachatime;
            npcmerrentcheck = Data - npcmerrentcheck;
            bufftype = Data - bufftype;
            bufftype2 = Data - bufftype2;

            currentfloor = Data - currentfloor;
            bestfloor = Data - bestfloor;
            isinitfloor = Data - isinitfloor;

            charpk = Data - charpk;

            shopeventcheck = Data - shopeventcheck;

            review = Data - review;
        }
    }

    /// <summary>
    /// Lighter character record holding look, hp and mp, movement vectors, party-room info and
    /// equipped items; it has no pack or unpack method of its own.
    /// </summary>
    public class stCharacter
    {
        public UInt64 id_;			// 캐릭터 ID 
        public byte /*PC_TYPE*/ charcode;    // 0 : 캄만의 기사, 1 : 라니아크 레인져, 2 : 아델 스커넬
        public string name;                   // 캐릭터 명   
        public byte level_;
        public byte norival_;  // 천계, 마계
        public byte hearstyle_;       // 머리 스타일 번호
        public UInt32 hearcolor_;       // 머리 스타일 컬러 번호
        public byte face_;				// 얼굴 번호
        public byte dress_;			// 의상 번호
        public UInt16 hp;				// Hit Point - 체력    
        public UInt16 maxhp_;
        public UInt16 mp_;				// Magic Point - 마력
        public UInt16 maxmp_;
        public byte /*CHAR_ACTION*/ action;      // 케릭터 맵내에서의 활동 상태.(정지, 이동)
        public float currentpos_X;
        public float currentpos_Y;
        public float currentpos_Z;
        public float destpos_X;
        public float destpos_Y;
        public float destpos_Z;
        public float forward_X;
        public float forward_Y;
        public float forward_Z;

        public byte partystate_; // 파티 여부 체크변수
        public byte looting;     // 루팅 여부 체크변수

        public string roomname;       // 파티 리스트 창에 현재 파티 방 이름
        public byte roommembercount; // 파티 리스트 창에 현재 파티 방원의 멤버 수

        /// <summary>
        /// Null until assigned, so code that reads it must create the list or check for null first.
        /// </summary>
        public List<_stObjectItemData> equipitemdata_;
    }

    /// <summary>
    /// Input for creating a character. The appearance and five stat fields are held here, but
    /// PackInfo writes only the slot, the nickname and the class code.
    /// </summary>
    public class _stCreateCharInfo
    {
        public byte slot_;
        public string nickname_;
        public byte charcode_;
        public byte hearstyle_;		// 머리 스타일 번호
        public UInt32 hearcolor_;		// 머리 스타일 컬러 번호
        public byte face_;			// 얼굴 번호
        public byte dress_;           // 의상 번호
        public float sstr_;           // 근력스텟
        public float ddex_;           // 기교스텟
        public float iint_;           // 지력스텟
        public float ccon_;           // 체력스텟
        public float wwis_;           // 지혜 스텟

        /// <summary>
        /// Appends slot_, then the nickname bytes, then charcode_ to Ms, and returns the result of
        /// the last append, so callers should continue with the returned message.
        /// </summary>
        public CNewMassage PackInfo(CNewMassage Ms)
        {
            Ms += slot_;
            // The nickname is encoded as UTF-16 little-endian, two bytes per character; for
            // example, a 4-character name without surrogates becomes 8 bytes. A null nickname_
            // makes GetBytes throw ArgumentNullException.
            byte[] TempByte = System.Text.Encoding.Unicode.GetBytes(nickname_);
            Ms += TempByte;
            Ms += charcode_;

            return Ms;
        }
    }

    /// <summary>
    /// One entry of a server list: address, port, state and current user count.
    /// </summary>
    public class stRemoteServerInfo
    {
        public UInt32 ip;
        public UInt16 port1;
        public byte /*SERVER_STATE*/ serverstate;
        public Int16 currentuser;
        public int serverno;

        /// <summary>
        /// Reads serverno first, although it is declared last, then ip, port1, serverstate and
        /// currentuser. The ip stays a raw UInt32 here. Returns the message it was given so reads
        /// can continue on it.
        /// </summary>
        public CNewMassage UnPackInfo(CNewMassage Ms)
        {
            serverno = Ms - serverno;
            ip = Ms - ip;
            port1 = Ms - port1;
            serverstate = Ms - serverstate;
            currentuser = Ms - currentuser;

            return Ms;
        }
    }

    /// <summary>
    /// Town NPC state received from the server: code, id, movement, side and speed. This class
    /// never fills nStraightPath.
    /// </summary>
    public class _stTownNpcData
    {
        // 몬스터 시될때 보내줄 데이터
        public UInt16 npccode_;
        public UInt64 id_;

        // 상태에 따라 변동되는 데이터
        public byte action_;
        public float currentpos_x;
        public float currentpos_y;
        public float currentpos_z;
        public float destpos_x;
        public float destpos_y;
        public float destpos_z;
        public float forward_x;
        public float forward_y;
        public float forward_z;
        public UInt64 movetime_;
        public byte norival_;  // 천계, 마계

        // 대칭 서버에서 재계산된 이동경로...
        public Vector3D[] nStraightPath;
        public float speed_;

        /// <summary>
        /// Reads the code, id and action, then only x and z of the current, destination and facing
        /// vectors, then movetime_ and norival_. speed_ comes last on the wire even though it is
        /// declared after nStraightPath. The y fields are left as they were.
        /// </summary>
        public void UnpackInfo(CNewMassage Ms)
        {
            npccode_ = Ms - npccode_;
            id_ = Ms - id_;
            action_ = Ms - action_;
            currentpos_x = Ms - currentpos_x;
            currentpos_z = Ms - currentpos_z;
            destpos_x = Ms - destpos_x;
            destpos_z = Ms - destpos_z;
            forward_x = Ms - forward_x;
            forward_z = Ms - forward_z;
            movetime_ = Ms - movetime_;
            norival_ = Ms - norival_;
            speed_ = Ms - speed_;
        }
    }

    /// <summary>
    /// Portal record whose fields are all private, so the unpacked values can be reached only from
    /// inside this class.
    /// </summary>
    public class _stPortalData
    {
        UInt16 npccode_;
        UInt64 id_;
        float currentpos_x;
        float currentpos_y;
        float currentpos_z;

        /// <summary>
        /// Unlike the NPC and character readers, this one reads all three coordinates, y included.
        /// </summary>
        public void UnpackInfo(CNewMassage Ms)
        {
            npccode_ = Ms - npccode_;
            id_ = Ms - id_;
            currentpos_x = Ms - currentpos_x;
            currentpos_y = Ms - currentpos_y;
            currentpos_z = Ms - currentpos_z;
        }
    }

    /// <summary>
    /// This is a value type, so UnpackInfo changes only the instance it is called on. Calling it on
    /// a copy, such as an element read out of a List, leaves the stored element unchanged.
    /// </summary>
    public struct _stLoadShillFromEquipData
    {
        public uint pk_;
        public Int16 code_;
        public UInt16 slot_;
        public UInt16 option1_;
        public UInt16 option2_;

        public void UnpackInfo(CNewMassage Ms)
        {
            pk_ = Ms - pk_;
            code_ = Ms - code_;
            slot_ = Ms - slot_;
            option1_ = Ms - option1_;
            option2_ = Ms - option2_;
        }
    }

    /// <summary>
    /// PackInfo and UnpackInfo handle type, value and remaintime in the same order, so a record
    /// packed here unpacks to the same three values.
    /// </summary>
    public struct _stKeyData
    {
        public byte type;
        public UInt32 value;
        public UInt64 remaintime;

        /// <summary>
        /// Each + result is assigned back to msg and then returned; callers should keep using the
        /// returned message.
        /// </summary>
        public CNewMassage PackInfo(CNewMassage msg)
        {
            msg = msg + type;
            msg = msg + value;
            msg = msg + remaintime;
            return msg;
        }

        /// <summary>
        /// Returns msg so the caller can go on reading the next record from it.
        /// </summary>
        public CNewMassage UnpackInfo(CNewMassage msg)
        {
            type = msg - type;
            value = msg - value;
            remaintime = msg - remaintime;
            return msg;
        }
    }


    #region Shill

    /// <summary>
    /// Shill record whose Packing and UnpackInfo walk the same nine fields in the same order, so
    /// the two methods mirror each other.
    /// </summary>
    public struct _stShillData
    {
        public uint pk_;
        public UInt16 code_;
        public UInt16 slot_;
        public byte enchant_;
        public UInt64 revivaltime;
        public byte inserttype_;
        public UInt64 cubbyholetime_;
        public byte level;
        public byte overbreak;

        /// <summary>
        /// Appends the nine fields in the order UnpackInfo reads them, assigning each result back
        /// to msg_, and returns the final message.
        /// </summary>
        public CNewMassage Packing(CNewMassage msg_)
        {
            msg_ = msg_ + pk_;
            msg_ = msg_ + code_;
            msg_ = msg_ + slot_;
            msg_ = msg_ + enchant_;
            msg_ = msg_ + revivaltime;
            msg_ = msg_ + inserttype_;
            msg_ = msg_ + cubbyholetime_;
            msg_ = msg_ + level;
            msg_ = msg_ + overbreak;
            return msg_;
        }

        public void UnpackInfo(CNewMassage Ms)
        {
            pk_ = Ms - pk_;
            code_ = Ms - code_;
            slot_ = Ms - slot_;
            enchant_ = Ms - enchant_;
            revivaltime = Ms - revivaltime;
            inserttype_ = Ms - inserttype_;
            cubbyholetime_ = Ms - cubbyholetime_;
            level = Ms - level;
            overbreak = Ms - overbreak;
        }
    }
    #endregion

    /// <summary>
    /// Exchange application entry; UnpackInfo reads the six fields in declaration order, ending
    /// with money_ as a signed int.
    /// </summary>
    public struct _stExchangeApplyData
    {
        public byte typecheck_;
        public UInt64 objectindex_;
        public uint typeindex_;
        public byte itemcount_;
        public UInt64 applytime_;
        public int money_;

        public void UnpackInfo(CNewMassage Ms)
        {
            typecheck_ = Ms - typecheck_;
            objectindex_ = Ms - objectindex_;
            typeindex_ = Ms - typeindex_;
            itemcount_ = Ms - itemcount_;
            applytime_ = Ms - applytime_;
            money_ = Ms - money_;
        }
    }

    /// <summary>
    /// One item listing on the exchange, with four option/value pairs; the card listing below
    /// carries only two.
    /// </summary>
    public struct _stExchangeListItemData
    {
        public UInt32 exchangepk_;
        public UInt16 itemcode_;

        public byte order_;
        public byte count_;
        public byte enchant_;
        public UInt16 option1_;
        public UInt16 option1value_;
        public UInt16 option2_;
        public UInt16 option2value_;
        public UInt16 option3_;
        public UInt16 option3value_;
        public UInt16 option4_;
        public UInt16 option4value_;
        public UInt64 exchangetime_;
        public UInt32 sellprice_;
        public byte exchangestate_;

        /// <summary>
        /// Each option id is read directly before its value, so on the wire they alternate:
        /// option1_, option1value_, option2_ and so on. The time, price and state follow them.
        /// </summary>
        public void UnpackInfo(CNewMassage Ms)
        {
            exchangepk_ = Ms - exchangepk_;
            itemcode_ = Ms - itemcode_;
            order_ = Ms - order_;
            count_ = Ms - count_;
            enchant_ = Ms - enchant_;
            option1_ = Ms - option1_;
            option1value_ = Ms - option1value_;
            option2_ = Ms - option2_;
            option2value_ = Ms - option2value_;
            option3_ = Ms - option3_;
            option3value_ = Ms - option3value_;
            option4_ = Ms - option4_;
            option4value_ = Ms - option4value_;
            exchangetime_ = Ms - exchangetime_;
            sellprice_ = Ms - sellprice_;
            exchangestate_ = Ms - exchangestate_;
        }
    }

    /// <summary>
    /// Card listing; cardcode_ is a signed Int16, while the item listing's itemcode_ is unsigned.
    /// Both take two bytes, but they cover different ranges.
    /// </summary>
    public struct _stExchangeListCardData
    {
        public UInt32 exchangepk_;
        public Int16 cardcode_;

        public byte order_;
        public byte count_;
        public byte enchant_;
        public UInt16 option1_;
        public UInt16 option1value_;
        public UInt16 option2_;
        public UInt16 option2value_;
        public UInt64 exchangetime_;
        public UInt32 sellprice_;
        public byte exchangestate_;

        public void UnpackInfo(CNewMassage Ms)
        {
            exchangepk_ = Ms - exchangepk_;
            cardcode_ = Ms - cardcode_;
            order_ = Ms - order_;
            count_ = Ms - count_;
            enchant_ = Ms - enchant_;
            option1_ = Ms - option1_;
            option1value_ = Ms - option1value_;
            option2_ = Ms - option2_;
            option2value_ = Ms - option2value_;
            exchangetime_ = Ms - exchangetime_;
            sellprice_ = Ms - sellprice_;
            exchangestate_ = Ms - exchangestate_;
        }
    }


    public struct _stCardCollectionLoad
    {
        public int value;
        public int maxlevel;

        public void UnpackInfo(CNewMassage msg_)
        {
            value = msg_ - value;
            maxlevel = msg_ - value;
        }

        /// <summary>
        /// Appends value, then maxlevel, and returns the resulting message.
        /// </summary>
        public CNewMassage PackInfo(CNewMassage msg_)
        {
            msg_ += value;
            msg_ += maxlevel;
            return msg_;
        }
    }

    /// <summary>
    /// This struct and the two that follow have no access modifier, so they are internal and usable
    /// only within this assembly.
    /// </summary>
    struct _stItemCollection
    {
        public UInt16 code;

        public void UnpackInfo(CNewMassage msg_)
        {
            code = msg_ - code;
        }
    }

    /// <summary>
    /// Item collection progress, read as a single int.
    /// </summary>
    struct _stItemCollectionLoad
    {
        public int value;

        public void UnpackInfo(CNewMassage msg_)
        {
            value = msg_ - value;
        }
    }


    /// <summary>
    /// Card collection entry; code_ is read before the one-byte maxlevel.
    /// </summary>
    struct _stCardCollection
    {
        public Int16 code_;
        public byte maxlevel;

        public void UnpackInfo(CNewMassage msg_)
        {
            code_ = msg_ - code_;
            maxlevel = msg_ - maxlevel;
        }
    }


    //용병대여

    public struct _stRantalList
    {
        public string nickname;                                  //나에게 대여 요청하는 유저 닉네임        
        public uint spendmoney;                                   //요청된 대여 비용
        public sbyte userlevel;                                 //나에게 대여 요청하는 유저 레벨
        public List<_stMercenaryRantalData> listallmercenary; //요청하는 용병들 정보             

        /// <summary>
        /// Reads the nickname and spendmoney, then a ushort count, then that many mercenary
        /// records. userlevel is not read here.
        /// </summary>
        public void UnPack(CNewMassage msg_)
        {
            nickname = msg_ - nickname;
            spendmoney = msg_ - spendmoney;

            // A new list replaces any earlier one, so calling UnPack twice does not append to the
            // old entries.
            listallmercenary = new List<_stMercenaryRantalData>();
            ushort cnt = 0;
            cnt = msg_ - cnt;

            // Counts down from cnt to 1. A count of 0 skips the loop and leaves an empty list.
            // With cnt = 3, three records are read in wire order and added in that same order.
            for (; cnt > 0; cnt--)
            {
                _stMercenaryRantalData _merdata = new _stMercenaryRantalData();
                // _stMercenaryRantalData is a struct, so it must be unpacked before Add. Add
                // stores a copy, and later changes to _merdata would not reach the list.
                _merdata.UnpackInfo(msg_);

                listallmercenary.Add(_merdata);
            }
        }
    }
    /// <summary>
    /// One mercenary offered for rent, carrying its item-like stats plus the owner, rental time,
    /// requester and cost.
    /// </summary>
    public struct _stMercenaryRantalData
    {
        public uint pk_;
        public UInt16 code_;
        public UInt16 slot_;                  //로드시 결정
        public byte enchant_;
        public UInt64 revivaltime;
        public byte inserttype_;             //장착타입 = 무기칸, 갑옷칸, 추가칸
        public UInt64 cubbyholetime_;
        public int exp;
        public sbyte level;
        public sbyte overbreak;
        public uint charpk_;                      //유저 pk
        public UInt64 rantaltime;                 //대여시간              
        public string nickname;                   //나에게 대여 요청하는 유저 닉네임        
        public uint spendmoney;                   //요청된 대여 비용
        public sbyte selectid;                    //선택되었는지 구분하는 아이디 (대여자에게 체크용)        
        public sbyte merlevel;                    //새로운 용병인지 체크
        public List<_stItemData> itemlist;        //용병 장착 아이템

        /// <summary>
        /// Reads the sixteen scalar fields in declaration order, then a ushort item count; itemlist
        /// is replaced with a new list.
        /// </summary>
        public void UnpackInfo(CNewMassage msg_)
        {
            pk_ = msg_ - pk_;
            code_ = msg_ - code_;
            slot_ = msg_ - slot_;                  //로드시 결정
            enchant_ = msg_ - enchant_;
            revivaltime = msg_ - revivaltime;
            inserttype_ = msg_ - inserttype_;             //장착타입 = 무기칸, 갑옷칸, 추가칸
            cubbyholetime_ = msg_ - cubbyholetime_;
            exp = msg_ - exp;
            level = msg_ - level;
            overbreak = msg_ - overbreak;
            charpk_ = msg_ - charpk_;                      //유저 pk
            rantaltime = msg_ - rantaltime;                 //대여시간              
            nickname = msg_ - nickname;                   //나에게 대여 요청하는 유저 닉네임        
            spendmoney = msg_ - spendmoney;                   //요청된 대여 비용
            selectid = msg_ - selectid;                    //선택되었는지 구분하는 아이디 (대여자에게 체크용)        
            merlevel = msg_ - merlevel;                    //새로운 용병인지 체크

            itemlist = new List<_stItemData>();
            ushort cnt = 0;
            cnt = msg_ - cnt;

            while (cnt > 0)
            {
                cnt--;
            }
        }
    }
    /// <summary>
    /// Rental reward record; Packing and Unpackinfo use the same four-field order, so they mirror
    /// each other.
    /// </summary>
    public struct _stRentReward
    {
        public sbyte type;                                  //0 = 용병, 1 = 돈, 2 = 명예
        public Int16 rantcount;                               //대여횟수
        public Int32 gamemoney;
        public Int32 honorary;         

        /// <summary>
        /// Appends type, rantcount, gamemoney and honorary in turn, assigning each result back, and
        /// returns the final message.
        /// </summary>
        public CNewMassage Packing(CNewMassage msg_)
        {
            msg_ = msg_ + type;
            msg_ = msg_ + rantcount;
            msg_ = msg_ + gamemoney;
            msg_ = msg_ + honorary;
            return msg_;
        }
         
        public void Unpackinfo(CNewMassage msg_)
        {
            type = msg_ - type;
            rantcount = msg_ - rantcount;
            gamemoney = msg_ - gamemoney;
            honorary = msg_ - honorary;
        }
    }
    /// <summary>
    /// Wraps one mercenary key, read as a single uint.
    /// </summary>
    public struct _stMercenaryTradePk
    {
        public uint mercenarypk_;

        public void UnpackInfo(CNewMassage msg_)
        {
            mercenarypk_ = msg_ - mercenarypk_;
        }
    }

    /// <summary>
    /// Damage entry for one participant in a boss room. accountpk is private, so it is read from
    /// the message but not exposed to other code.
    /// </summary>
    public struct stDamageInfo
    {
        public uint charpk;
        public string nick;
        public int damage;
        public byte level;
        private uint accountpk;

        /// <summary>
        /// Reads charpk, nick, damage and level, then accountpk last.
        /// </summary>
        public void UnpackInfo(CNewMassage msg_)
        {
            charpk = msg_ - charpk;
            nick = msg_ - nick;
            damage = msg_ - damage;
            level = msg_ - level;
            accountpk = msg_ - accountpk;
        }
    }

    /// <summary>
    /// Boss room snapshot: owner, state, remaining hp, killer and the list of damage dealers.
    /// </summary>
    public struct stRoomInfo
    {
        public byte bosstype;
        public uint charpk;
        public byte level;
        public byte isbattle;
        public ulong endtime;
        public string ownernick;
        public byte isdead;
        public Int32 ihp;
        public string killnick;
        public List<stDamageInfo> battlelist;
        public BOSSROONCDITN_TYPE isdeadtype;               //추가한 변수임 (서버에서는 안 보냄)

        /// <summary>
        /// Wire order differs from declaration order: bosstype is read last among the scalars,
        /// after killnick and just before the ushort count of damage entries.
        /// </summary>
        public void UnpackInfo(CNewMassage msg_)
        {
            charpk = msg_ - charpk;
            level = msg_ - level;
            isbattle = msg_ - isbattle;
            endtime = msg_ - endtime;
            ownernick = msg_ - ownernick;
            isdead = msg_ - isdead;
            ihp = msg_ - ihp;
            killnick = msg_ - killnick;
            bosstype = msg_ - bosstype;

            battlelist = new List<stDamageInfo>();
            ushort cnt = 0;
            cnt = msg_ - cnt;

            // The ushort count caps the loop at 65535 entries. A zero count leaves battlelist
            // empty but not null.
            for (int i = 0; i < cnt; i++)
            {
                stDamageInfo _bossinfo = new stDamageInfo();
                // stDamageInfo is a struct, so it is unpacked before Add, which stores a copy.
                _bossinfo.UnpackInfo(msg_);
                battlelist.Add(_bossinfo);
            }

            // Must run after isdead has been read. An enum cast does no range check, so any byte
            // value becomes a BOSSROONCDITN_TYPE, defined or not.
            isdeadtype = (BOSSROONCDITN_TYPE)(isdead);
        }
    }

    /// <summary>
    /// Holds one supporter's character key, read as a single uint.
    /// </summary>
    public struct stSupport
    {
        public uint charpk;

        public void UnpackInfo(CNewMassage msg_)
        {
            charpk = msg_ - charpk;
        }
    }

    /// <summary>
    /// Boss kill history line: boss level, MVP and killer names, a count and the time taken, read
    /// in declaration order.
    /// </summary>
    public struct stKillBossHistory
    {
        public byte bosslevel;
        public string mvpnick;
        public string killnick;
        public byte count;
        public int taketime;

        public void UnpackInfo(CNewMassage msg_)
        {
            bosslevel = msg_ - bosslevel;
            mvpnick = msg_ - mvpnick;
            killnick = msg_ - killnick;
            count = msg_ - count;
            taketime = msg_ - taketime;
        }
    }

    /// <summary>
    /// Read in declaration order: target, then type, then code as a signed int.
    /// </summary>
    public struct stBossDropBase          //서버에서 보내주는 드랍 아이템들
    {
        public byte droptarget;
        public byte droptype;                       //카드 혹은 아이템
        public int code;

        public void UnpackInfo(CNewMassage msg_)
        {
            droptarget = msg_ - droptarget;
            droptype = msg_ - droptype;
            code = msg_ - code;
        }
    }


    //히든미션
    public struct _stAchievement
    {
        public UInt64 achievementpk;
        public UInt16 achievementcode;
        public byte status;                        //0 = 새로운 미션, 1 = 이미 본 미션, 2= 완료
        public uint currentvalue;

        /// <summary>
        /// Pack and UnPack use the same four-field order, so an achievement packed here reads back
        /// identically.
        /// </summary>
        public CNewMassage Pack(CNewMassage msg_)
        {

            msg_ += achievementpk;
            msg_ += achievementcode;
            msg_ += status;
            msg_ += currentvalue;
            return msg_;
        }

        public void UnPack(CNewMassage msg_)
        {
            achievementpk = msg_ - achievementpk;
            achievementcode = msg_ - achievementcode;
            status = msg_ - status;
            currentvalue = msg_ - currentvalue;
        }
    }


    //미션 요청
    public struct _stHiddenRequestAcceptUser
    {
        public byte level;
        public string nickname;                 //서버에서 이미 문자열을 백바이트로 바꾼 데이터임 

        /// <summary>
        /// Appends level, then nickname; UnPack reads them back in the same order.
        /// </summary>
        public CNewMassage Pack(CNewMassage msg_)
        {
            msg_ += level;
            msg_ += nickname;
            return msg_;
        }

        public void UnPack(CNewMassage msg_)
        {
            level = msg_ - level;
            nickname = msg_ - nickname;
        }
    }

    //요청에 답변
    public struct _stClientUserRequestReward
    {
        public long pk;
        public string friendnick;               //서버에서 이미 문자열을 백바이트로 바꾼 데이터임 

        /// <summary>
        /// pk is a signed 64-bit long appended before friendnick; UnPack reads them in the same
        /// order.
        /// </summary>
        public CNewMassage Pack(CNewMassage msg_)
        {
            msg_ += pk;
            msg_ += friendnick;
            return msg_;
        }

        public void UnPack(CNewMassage msg_)
        {
            pk = msg_ - pk;
            friendnick = msg_ - friendnick;
        }
    }
}
