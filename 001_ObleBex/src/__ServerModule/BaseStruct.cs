using UnityEngine;
using System.Collections.Generic;
using System;

namespace ServerModule
{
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

        public void Pack(CNewMassage Data)
        {
            charcode_ = (byte)(Data - charcode_);
            id_ = (UInt64)(Data - id_);
            slot_ = (byte)(Data - slot_);
            nickname_ = (string)(Data - nickname_);
            level_ = (byte)(Data - level_);
            norival_ = (byte)(Data - norival_);
            exp_ = (Int32)(Data - exp_);
            money_ = (Int32)(Data - money_);
            inventory_ = (byte)(Data - inventory_);
            cardinventory_ = (byte)(Data - cardinventory_);
            satiation = (UInt16)(Data - satiation);
            maxsatiation = (UInt16)(Data - maxsatiation);
            battlepower = (UInt16)(Data - battlepower);
            maxbattlepower = (UInt16)(Data - maxbattlepower);
            action_ = (byte)(Data - action_);
            currentpos_x_ = (float)(Data - currentpos_x_);
            currentpos_z_ = (float)(Data - currentpos_z_);
            destpos_x_ = (float)(Data - destpos_x_);
            destpos_z_ = (float)(Data - destpos_z_);
            forward_x_ = (float)(Data - forward_x_);
            forward_z_ = (float)(Data - forward_z_);
            movetime_ = (UInt64)(Data - movetime_);
            tutorial_ = (byte)(Data - tutorial_);
            movie_ = (byte)(Data - movie_);
            getsouljem_ = (Int32)(Data - getsouljem_);
            honorpoint_ = (Int32)(Data - honorpoint_);
            cash_ = (int)(Data - cash_);
            satiationupdatetime = (UInt64)(Data - satiationupdatetime);
            battlepowerupdatetime = (UInt64)(Data - battlepowerupdatetime);
            luckygachatime = (UInt64)(Data - luckygachatime);
            npcmerrentcheck = (byte)(Data - npcmerrentcheck);
            bufftype = (byte)(Data - bufftype);
            bufftype2 = (byte)(Data - bufftype2);

            currentfloor = (Int16)(Data - currentfloor);
            bestfloor = (Int16)(Data - bestfloor);
            isinitfloor = (byte)(Data - isinitfloor);

            charpk = (UInt32)(Data - charpk);

            shopeventcheck = (uint)(Data - shopeventcheck);

            review = (byte)(Data - review);
        }
    }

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

        public List<_stObjectItemData> equipitemdata_;
    }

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

        public CNewMassage PackInfo(CNewMassage Ms)
        {
            Ms += slot_;
            byte[] TempByte = System.Text.Encoding.Unicode.GetBytes(nickname_);
            Ms += TempByte;
            Ms += charcode_;

            return Ms;
        }
    }

    public class stRemoteServerInfo
    {
        public UInt32 ip;
        public UInt16 port1;
        public byte /*SERVER_STATE*/ serverstate;
        public Int16 currentuser;
        public int serverno;

        public CNewMassage UnPackInfo(CNewMassage Ms)
        {
            serverno = (int)(Ms - serverno);
            ip = (UInt32)(Ms - ip);
            port1 = (UInt16)(Ms - port1);
            serverstate = (byte)(Ms - serverstate);
            currentuser = (Int16)(Ms - currentuser);

            return Ms;
        }
    }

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

        public void UnpackInfo(CNewMassage Ms)
        {
            npccode_ = (UInt16)(Ms - npccode_);
            id_ = (UInt64)(Ms - id_);
            action_ = (byte)(Ms - action_);
            currentpos_x = (float)(Ms - currentpos_x);
            currentpos_z = (float)(Ms - currentpos_z);
            destpos_x = (float)(Ms - destpos_x);
            destpos_z = (float)(Ms - destpos_z);
            forward_x = (float)(Ms - forward_x);
            forward_z = (float)(Ms - forward_z);
            movetime_ = (UInt64)(Ms - movetime_);
            norival_ = (byte)(Ms - norival_);
            speed_ = (float)(Ms - speed_);
        }
    }

    public class _stPortalData
    {
        UInt16 npccode_;
        UInt64 id_;
        float currentpos_x;
        float currentpos_y;
        float currentpos_z;

        public void UnpackInfo(CNewMassage Ms)
        {
            npccode_ = (UInt16)(Ms - npccode_);
            id_ = (UInt64)(Ms - id_);
            currentpos_x = (float)(Ms - currentpos_x);
            currentpos_y = (float)(Ms - currentpos_y);
            currentpos_z = (float)(Ms - currentpos_z);
        }
    }

    public struct _stLoadShillFromEquipData
    {
        public uint pk_;
        public Int16 code_;
        public UInt16 slot_;
        public UInt16 option1_;
        public UInt16 option2_;

        public void UnpackInfo(CNewMassage Ms)
        {
            pk_ = (uint)(Ms - pk_);
            code_ = (Int16)(Ms - code_);
            slot_ = (UInt16)(Ms - slot_);
            option1_ = (UInt16)(Ms - option1_);
            option2_ = (UInt16)(Ms - option2_);
        }
    }

    public struct _stKeyData
    {
        public byte type;
        public UInt32 value;
        public UInt64 remaintime;

        public CNewMassage PackInfo(CNewMassage msg)
        {
            msg = msg + type;
            msg = msg + value;
            msg = msg + remaintime;
            return msg;
        }

        public CNewMassage UnpackInfo(CNewMassage msg)
        {
            type = (byte)(msg - type);
            value = (uint)(msg - value);
            remaintime = (UInt64)(msg - remaintime);
            return msg;
        }
    }


    #region Shill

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
            pk_ = (uint)(Ms - pk_);
            code_ = (UInt16)(Ms - code_);
            slot_ = (UInt16)(Ms - slot_);
            enchant_ = (byte)(Ms - enchant_);
            revivaltime = (UInt64)(Ms - revivaltime);
            inserttype_ = (byte)(Ms - inserttype_);
            cubbyholetime_ = (UInt64)(Ms - cubbyholetime_);
            level = (byte)(Ms - level);
            overbreak = (byte)(Ms - overbreak);
        }
    }
    #endregion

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
            typecheck_ = (byte)(Ms - typecheck_);
            objectindex_ = (UInt64)(Ms - objectindex_);
            typeindex_ = (uint)(Ms - typeindex_);
            itemcount_ = (byte)(Ms - itemcount_);
            applytime_ = (UInt64)(Ms - applytime_);
            money_ = (int)(Ms - money_);
        }
    }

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

        public void UnpackInfo(CNewMassage Ms)
        {
            exchangepk_ = (UInt32)(Ms - exchangepk_);
            itemcode_ = (UInt16)(Ms - itemcode_);
            order_ = (byte)(Ms - order_);
            count_ = (byte)(Ms - count_);
            enchant_ = (byte)(Ms - enchant_);
            option1_ = (UInt16)(Ms - option1_);
            option1value_ = (UInt16)(Ms - option1value_);
            option2_ = (UInt16)(Ms - option2_);
            option2value_ = (UInt16)(Ms - option2value_);
            option3_ = (UInt16)(Ms - option3_);
            option3value_ = (UInt16)(Ms - option3value_);
            option4_ = (UInt16)(Ms - option4_);
            option4value_ = (UInt16)(Ms - option4value_);
            exchangetime_ = (UInt64)(Ms - exchangetime_);
            sellprice_ = (UInt32)(Ms - sellprice_);
            exchangestate_ = (byte)(Ms - exchangestate_);
        }
    }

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
            exchangepk_ = (UInt32)(Ms - exchangepk_);
            cardcode_ = (Int16)(Ms - cardcode_);
            order_ = (byte)(Ms - order_);
            count_ = (byte)(Ms - count_);
            enchant_ = (byte)(Ms - enchant_);
            option1_ = (UInt16)(Ms - option1_);
            option1value_ = (UInt16)(Ms - option1value_);
            option2_ = (UInt16)(Ms - option2_);
            option2value_ = (UInt16)(Ms - option2value_);
            exchangetime_ = (UInt64)(Ms - exchangetime_);
            sellprice_ = (UInt32)(Ms - sellprice_);
            exchangestate_ = (byte)(Ms - exchangestate_);
        }
    }


    public struct _stCardCollectionLoad
    {
        public int value;
        public int maxlevel;

        public void UnpackInfo(CNewMassage msg_)
        {
            value = (int)(msg_ - value);
            maxlevel = (int)(msg_ - value);
        }

        public CNewMassage PackInfo(CNewMassage msg_)
        {
            msg_ += value;
            msg_ += maxlevel;
            return msg_;
        }
    }

    struct _stItemCollection
    {
        public UInt16 code;

        public void UnpackInfo(CNewMassage msg_)
        {
            code = (UInt16)(msg_ - code);
        }
    }

    struct _stItemCollectionLoad
    {
        public int value;

        public void UnpackInfo(CNewMassage msg_)
        {
            value = (int)(msg_ - value);
        }
    }


    struct _stCardCollection
    {
        public Int16 code_;
        public byte maxlevel;

        public void UnpackInfo(CNewMassage msg_)
        {
            code_ = (Int16)(msg_ - code_);
            maxlevel = (byte)(msg_ - maxlevel);
        }
    }


    //용병대여

    public struct _stRantalList
    {
        public string nickname;                                  //나에게 대여 요청하는 유저 닉네임        
        public uint spendmoney;                                   //요청된 대여 비용
        public sbyte userlevel;                                 //나에게 대여 요청하는 유저 레벨
        public List<_stMercenaryRantalData> listallmercenary; //요청하는 용병들 정보             

        public void UnPack(CNewMassage msg_)
        {
            nickname = (string)(msg_ - nickname);
            spendmoney = (uint)(msg_ - spendmoney);

            listallmercenary = new List<_stMercenaryRantalData>();
            ushort cnt = 0;
            cnt = (ushort)(msg_ - cnt);

            for (; cnt > 0; cnt--)
            {
                _stMercenaryRantalData _merdata = new _stMercenaryRantalData();
                _merdata.UnpackInfo(msg_);

                listallmercenary.Add(_merdata);
            }
        }
    }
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

        public void UnpackInfo(CNewMassage msg_)
        {
            pk_ = (uint)(msg_ - pk_);
            code_ = (UInt16)(msg_ - code_);
            slot_ = (UInt16)(msg_ - slot_);                  //로드시 결정
            enchant_ = (byte)(msg_ - enchant_);
            revivaltime = (UInt64)(msg_ - revivaltime);
            inserttype_ = (byte)(msg_ - inserttype_);             //장착타입 = 무기칸, 갑옷칸, 추가칸
            cubbyholetime_ = (UInt64)(msg_ - cubbyholetime_);
            exp = (int)(msg_ - exp);
            level = (sbyte)(msg_ - level);
            overbreak = (sbyte)(msg_ - overbreak);
            charpk_ = (uint)(msg_ - charpk_);                      //유저 pk
            rantaltime = (UInt64)(msg_ - rantaltime);                 //대여시간              
            nickname = (string)(msg_ - nickname);                   //나에게 대여 요청하는 유저 닉네임        
            spendmoney = (uint)(msg_ - spendmoney);                   //요청된 대여 비용
            selectid = (sbyte)(msg_ - selectid);                    //선택되었는지 구분하는 아이디 (대여자에게 체크용)        
            merlevel = (sbyte)(msg_ - merlevel);                    //새로운 용병인지 체크

            itemlist = new List<_stItemData>();
            ushort cnt = 0;
            cnt = (ushort)(msg_ - cnt);

            while (cnt > 0)
            {
                cnt--;
            }
        }
    }
    public struct _stRentReward
    {
        public sbyte type;                                  //0 = 용병, 1 = 돈, 2 = 명예
        public Int16 rantcount;                               //대여횟수
        public Int32 gamemoney;
        public Int32 honorary;         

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
            type = (sbyte)(msg_ - type);
            rantcount = (Int16)(msg_ - rantcount);
            gamemoney = (int)(msg_ - gamemoney);
            honorary = (int)(msg_ - honorary);
        }
    }
    public struct _stMercenaryTradePk
    {
        public uint mercenarypk_;

        public void UnpackInfo(CNewMassage msg_)
        {
            mercenarypk_ = (uint)(msg_ - mercenarypk_);
        }
    }

    public struct stDamageInfo
    {
        public uint charpk;
        public string nick;
        public int damage;
        public byte level;
        private uint accountpk;

        public void UnpackInfo(CNewMassage msg_)
        {
            charpk = msg_ - charpk;
            nick = msg_ - nick;
            damage = msg_ - damage;
            level = msg_ - level;
            accountpk = msg_ - accountpk;
        }
    }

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

        public void UnpackInfo(CNewMassage msg_)
        {
            charpk = (uint)(msg_ - charpk);
            level = (byte)(msg_ - level);
            isbattle = (byte)(msg_ - isbattle);
            endtime = (ulong)(msg_ - endtime);
            ownernick = (string)(msg_ - ownernick);
            isdead = (byte)(msg_ - isdead);
            ihp = (Int32)(msg_ - ihp);
            killnick = (string)(msg_ - killnick);
            bosstype = (byte)(msg_ - bosstype);

            battlelist = new List<stDamageInfo>();
            ushort cnt = 0;
            cnt = (ushort)(msg_ - cnt);

            for (int i = 0; i < cnt; i++)
            {
                stDamageInfo _bossinfo = new stDamageInfo();
                _bossinfo.UnpackInfo(msg_);
                battlelist.Add(_bossinfo);
            }

            isdeadtype = (BOSSROONCDITN_TYPE)(isdead);
        }
    }

    public struct stSupport
    {
        public uint charpk;

        public void UnpackInfo(CNewMassage msg_)
        {
            charpk = msg_ - charpk;
        }
    }

    public struct stKillBossHistory
    {
        public byte bosslevel;
        public string mvpnick;
        public string killnick;
        public byte count;
        public int taketime;

        public void UnpackInfo(CNewMassage msg_)
        {
            bosslevel = (byte)(msg_ - bosslevel);
            mvpnick = (string)(msg_ - mvpnick);
            killnick = (string)(msg_ - killnick);
            count = (byte)(msg_ - count);
            taketime = (int)(msg_ - taketime);
        }
    }

    public struct stBossDropBase          //서버에서 보내주는 드랍 아이템들
    {
        public byte droptarget;
        public byte droptype;                       //카드 혹은 아이템
        public int code;

        public void UnpackInfo(CNewMassage msg_)
        {
            droptarget = (byte)(msg_ - droptarget);
            droptype = (byte)(msg_ - droptype);
            code = (int)(msg_ - code);
        }
    }


    //히든미션
    public struct _stAchievement
    {
        public UInt64 achievementpk;
        public UInt16 achievementcode;
        public byte status;                        //0 = 새로운 미션, 1 = 이미 본 미션, 2= 완료
        public uint currentvalue;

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
            achievementpk = (UInt64)(msg_ - achievementpk);
            achievementcode = (UInt16)(msg_ - achievementcode);
            status = (byte)(msg_ - status);
            currentvalue = (uint)(msg_ - currentvalue);
        }
    }


    //미션 요청
    public struct _stHiddenRequestAcceptUser
    {
        public byte level;
        public string nickname;                 //서버에서 이미 문자열을 백바이트로 바꾼 데이터임 

        public CNewMassage Pack(CNewMassage msg_)
        {
            msg_ += level;
            msg_ += nickname;
            return msg_;
        }

        public void UnPack(CNewMassage msg_)
        {
            level = (byte)(msg_ - level);
            nickname = (string)(msg_ - nickname);
        }
    }

    //요청에 답변
    public struct _stClientUserRequestReward
    {
        public long pk;
        public string friendnick;               //서버에서 이미 문자열을 백바이트로 바꾼 데이터임 

        public CNewMassage Pack(CNewMassage msg_)
        {
            msg_ += pk;
            msg_ += friendnick;
            return msg_;
        }

        public void UnPack(CNewMassage msg_)
        {
            pk = (long)(msg_ - pk);
            friendnick = (string)(msg_ - friendnick);
        }
    }
}
