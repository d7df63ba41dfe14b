/*
 * Holds one boss room's state, filled either from a room list record or from a boss drop reward
 * record. Each InputData overload copies only its own fields and leaves the rest as they were.
 * battlelist keeps the caller's list reference rather than a copy.
 */
using System.Collections.Generic;

namespace ObleBex
{
/// <summary>
/// 룸정보
/// </summary>
public struct stRoomData
{
    public uint charpk;
    public byte level;  //캐릭터 레벨
    public byte isbattle;   //배틀 유무 검사
    public long endtime;  //남은 시간 시간변화가 일어날때 이 타임에 
    public string ownernick;
    public byte isdead;
    public int ihp;  //전투중인 캐릭터들의 합산 hp
    public List<stDamageInfo> battlelist;
    public BOSSROONCDITN_TYPE isdeadtype;
    public long id; //보상일때만 줍니다  보스존 시리얼번
    public byte bosstype;   //보스 타입
    public int bosshp; //몬스터 hp
    public string killnick; //킬 닉
    public int bossdropbasepk1;
    public int bossdropbasepk2;
    public int bossdropbasepk3;
    public int bossdropbasepk4;

    /// <summary>
    /// As a struct, this and the other methods change only the variable they are called on; calling
    /// them on a copy, such as a value read from a List indexer, leaves the stored element
    /// unchanged.
    /// </summary>
    public void InputData(stRoomInfo inputdata_)   //전투시 리스트용
    {
        charpk = inputdata_.ownerpk;
        level = inputdata_.level;
        isbattle = inputdata_.isbattle;
        endtime = inputdata_.endtime;
        ownernick = inputdata_.ownernick;
        isdead = inputdata_.isdead;
        ihp = inputdata_.ihp;
        killnick = inputdata_.killnick;
        bosstype = inputdata_.bosstype;
        battlelist = inputdata_.battlelist;
        // isdeadtype is the isdead byte cast directly onto BOSSROONCDITN_TYPE, so the two agree
        // after this overload.
        isdeadtype = (BOSSROONCDITN_TYPE)isdead;
    }
    public void InputData(stBossDropInfo inputdata_)
    {
        charpk = inputdata_.ownerpk;
        id = inputdata_.zoneSerial; //보스룸 시리얼 
        bosstype = inputdata_.bosstype;
        level = inputdata_.level;
        ownernick = inputdata_.ownernick;
        killnick = inputdata_.killnick;
        bosshp = inputdata_.bosshp;
        bossdropbasepk1 = inputdata_.bossdropbasepk1;
        bossdropbasepk2 = inputdata_.bossdropbasepk2;
        bossdropbasepk3 = inputdata_.bossdropbasepk3;
        bossdropbasepk4 = inputdata_.bossdropbasepk4;
        battlelist = inputdata_.damageinfo;
        // Reward records always get the REWARD state, whatever isdead held before.
        isdeadtype = BOSSROONCDITN_TYPE.BOSSROONCDITN_REWARD;
    }
    public void ChangeDamageInfo( List<stDamageInfo> data_,string killnick_)
    {
        battlelist = data_;
        killnick = killnick_;
    }
}
}
