/*
 * Forwards an animation event string, with this component's key data and message ID, to the event
 * message manager.
 */
using UnityEngine;

public class AnimationEffectKey : MonoBehaviour 
{
    public ObleBex.CEffectKeyData MemData;
    public ObleBex.CEvtMsgManager.eEVENT_MEAAGE_ID MemEvnetMessageID;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void EffectFuc(string parameter) 
	{
        ObleBex.CEvtMsgManager.EvtMessageRecive(MemEvnetMessageID, MemData, parameter );
    }
}
