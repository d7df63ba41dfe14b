/*
 * Shakes the chosen camera between two string events and forwards every event as a message. A
 * "shake01" parameter records a base rotation and sets MemShakeFlag. While the flag is set, Update
 * rewrites the camera's Euler angles each frame as that base plus a random pitch and roll, and
 * "shake02" puts the base back and clears the flag. The camera is the one held by a
 * CBossStartDirect on an object named DirectCamera when that object exists, and otherwise the game
 * camera manager's current camera. Update also starts the death direction on every frame while
 * CCameraDirection's MemDieFlag is set.
 */
using UnityEngine;

using ObleBex;

public class AnimationEventKey : MonoBehaviour 
{
    public object			MemData;
    public CEvtMsgManager.eEVENT_MEAAGE_ID	MemEvnetMessageID;
    bool MemShakeFlag;
    Vector3 MemEulerAngles;

    /// <summary>
    /// Offset range for each of x and z. Random.Range with floats can return either end, so a base
    /// of (0,180,0) with draws of 0.3 and -0.2 gives (0.3,180,-0.2).
    /// </summary>
    float SHAKE_MIN_VALUE = -0.5f;
    float SHAKE_MAX_VALUE =  0.5f;

    void Start()
    { 
    }

    void Update()
    {
        Transform cameraTr = null;
        if (MemShakeFlag)
        {
            // The lookup repeats each frame, so the camera choice follows whether DirectCamera
            // exists now. If that object exists without a CBossStartDirect, cameraTr stays null
            // and nothing moves.
            GameObject objDirectCamera = GameObject.Find("DirectCamera");
            if (null != objDirectCamera)
            {
                CBossStartDirect DirectCamera = objDirectCamera.GetComponent<CBossStartDirect>();
                if (null != DirectCamera)
                {
                    cameraTr = DirectCamera.MemDirectCamera.transform;
                }
            }
            else
            { 
                cameraTr = CGameCameraManager.GetInstance.MemCurrentCamera.transform;
            }

            if (null != cameraTr)
            {
                cameraTr.eulerAngles = MemEulerAngles + new Vector3(Random.Range(SHAKE_MIN_VALUE, SHAKE_MAX_VALUE), 0.0f, Random.Range(SHAKE_MIN_VALUE, SHAKE_MAX_VALUE));
            }
        }

        if (CCameraDirection.GetInstace.MemDieFlag)
        {
            CCameraDirection.GetInstace.DieDirectionStart();
        }
    }

	void EvtTextKeyCharAni(string parameter)
	{
        // Shaking is handled first, then every parameter, shake or not, is forwarded with MemData
        // under MemEvnetMessageID.
        CameraShaking(parameter);
        CEvtMsgManager.EvtMessageRecive(MemEvnetMessageID, MemData, parameter);
	}

    private void CameraShaking(string parameter)
    { 
        if(parameter == "shake01")
        {
            MemShakeFlag = true;

            if(MemShakeFlag)
            {
                GameObject objDirectCamera = GameObject.Find("DirectCamera");
                if (null != objDirectCamera)
                {
                    CBossStartDirect DirectCamera = objDirectCamera.GetComponent<CBossStartDirect>();
                    if (null != DirectCamera)
                    {
				        // With a boss direct camera the base is a fixed half turn about y rather
				        // than the camera's current angles, so shake02 restores that fixed facing.
				        MemEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
                    }
                }
                else
				{
					MemEulerAngles = CGameCameraManager.GetInstance.MemCurrentCamera.transform.eulerAngles;					
				}
            }
        }
        else if(parameter == "shake02")
        {
            // Restoring runs only after shake01. The flag is cleared only when a camera was found,
            // so otherwise the shaking goes on.
            if (MemShakeFlag)
            {             
                if(MemShakeFlag)
                {
                    Transform TargetObject = null;

                    GameObject objDirectCamera = GameObject.Find("DirectCamera");
                    if (null != objDirectCamera)
                    {
                        CBossStartDirect DirectCamera = objDirectCamera.GetComponent<CBossStartDirect>();
                        if (null != DirectCamera)
                        {
                            TargetObject = DirectCamera.MemDirectCamera.transform;
                        }
                    }
                    else
					{
                        TargetObject = CGameCameraManager.GetInstance.MemCurrentCamera.transform;
					}

                    if (null != TargetObject)
                    {
                        TargetObject.eulerAngles = MemEulerAngles;
                        MemShakeFlag = false;
                    }
                }
            }
        }
        
    }
}
