/*
 * Turns Unity touch and right-mouse input into per-call deltas for a two-finger pinch and for
 * horizontal and vertical drags, and detects a single-finger double tap. CheckFinger keeps a
 * bitmask of touch indices that began over a GUI or GUI_LOAD collider, as seen by any camera in
 * CNGUIMngr's MemUICamera array. FingerGap, FingerGapX and FingerGapY reject or skip those
 * touches. Each gap method stores its last distance or position in a field and returns the
 * difference from it. Check clears those stored values whenever the touch count changes, so
 * lifting or adding a finger does not produce a jump. Because every result is relative to the
 * previous call, a second call in the same frame returns 0 for an unchanged input, and the mask
 * covers only touches CheckFinger has already seen.
 */
using UnityEngine;

public class CMultiTouchZoom
{
    /// <summary>
    /// Bit n is set when touch index n began over a GUI hit, and it is cleared when that touch
    /// ends.
    /// </summary>
    int MemUIFinger;
    float MemOldDoubleTime;
    /// <summary>
    /// Index of a first tap waiting for its second, or -1 when none is pending; MemOldDoubleTime
    /// counts the seconds since that tap.
    /// </summary>
    int MemOldDouble = -1;
    int MemOldCnt;
    /// <summary>
    /// Last two-finger distance in pixels; 0 means no baseline yet.
    /// </summary>
    float MemOldLen;
    float MemOldLenX;
    /// <summary>
    /// -1 means no touch is being tracked for the horizontal drag; MemOldIdx_Y plays the same role
    /// vertically.
    /// </summary>
    int MemOldIdx_X;
    float MemOldLenY;
    int MemOldIdx_Y;

    public CMultiTouchZoom()
    {
        
    }

    /// <summary>
    /// Only the drag baselines are reset, so the next FingerGapX or FingerGapY call returns 0; the
    /// other state is left as it is.
    /// </summary>
    public void Init()
    {
        MemOldLenX = 0.0f;
        MemOldLenY = 0.0f;
    }

    public void CheckFinger()
    {
        for( int count = 0; count < Input.touchCount; count++ )
        {
            for (int uicount = 0; uicount < CNGUIMngr.GetInstance.MemUICamera.Length; uicount++)
            {
                if (null != CNGUIMngr.GetInstance.MemUICamera[uicount])
                {
                    int BitCheck = (1 << count);
                    // When a flagged touch ends, its bit is cleared and the method returns at
                    // once, so the remaining touches wait for a later call.
                    if (Input.touches[count].phase == TouchPhase.Ended)
                    {
                        if (0 != (MemUIFinger & BitCheck))
                        {
                            int BitinverseCheck = ~BitCheck;
                            MemUIFinger &= BitinverseCheck;
                            return;
                        }
                    }

                    Ray touch_ray = CNGUIMngr.GetInstance.MemUICamera[uicount].ScreenPointToRay(new Vector3(Input.touches[count].position.x, Input.touches[count].position.y, 0.0f));
                    RaycastHit hitGui;
                    // Only colliders on the GUI and GUI_LOAD layers count, and only within 100000
                    // units of the camera.
                    int nLayerMask = 1 << LayerMask.NameToLayer("GUI");
                    nLayerMask |= (1 << LayerMask.NameToLayer("GUI_LOAD"));
                    if (true == Physics.Raycast(touch_ray, out hitGui, 100000, nLayerMask))
                    {
                        if (null != hitGui.transform)
                        {
                            // A touch is flagged only in its Began phase, so a finger that slides
                            // onto a GUI element later stays unflagged.
                            if (Input.touches[count].phase == TouchPhase.Began)
                            {
                                MemUIFinger |= BitCheck;
                            }
                        }
                    }
                }
            }
        }
    }

    public bool DoubleFinger()
    {
        // The pending tap expires after 0.8 seconds of accumulated frame time, for example about
        // 48 frames at 60 fps.
        if (-1 < MemOldDouble)
        {
            MemOldDoubleTime += Time.deltaTime;
            if (0.8f < MemOldDoubleTime)
            {
                MemOldDouble = -1;
                MemOldDoubleTime = 0.0f;
            }
        }

        // 터치
        if (Input.touchCount == 1)
        {
            // This runs only on single-touch frames, so count is always 0 and any two quick single
            // taps share that index.
            for (int count = 0; count < Input.touchCount; count++)
            {
                for (int uicount = 0; uicount < CNGUIMngr.GetInstance.MemUICamera.Length; uicount++)
                {
                    if (null != CNGUIMngr.GetInstance.MemUICamera[uicount])
                    {
                        Ray touch_ray = CNGUIMngr.GetInstance.MemUICamera[uicount].ScreenPointToRay(new Vector3(Input.touches[count].position.x, Input.touches[count].position.y, 0.0f));
                        RaycastHit hitGui;
                        int nLayerMask = 1 << LayerMask.NameToLayer("GUI");
                        nLayerMask |= (1 << LayerMask.NameToLayer("GUI_LOAD"));
                        // A tap counts only when its ray misses both GUI layers for the camera
                        // being tested.
                        if( false == Physics.Raycast(touch_ray, out hitGui, 100000, nLayerMask) )
                        {
                            if( Input.touches[count].phase == TouchPhase.Began )
                            {
                                // A second Began within the window reports the double tap and
                                // clears the pending state.
                                if (MemOldDouble == count)
                                {
                                    MemOldDouble = -1;
                                    MemOldDoubleTime = 0.0f;
                                    return true;
                                }
                                else
                                {
                                    MemOldDouble = count;
                                    break;
                                }
                            }
                            else
                            {
                                // Moving the pending finger cancels the double tap.
                                if ((MemOldDouble == count) && Input.touches[count].phase == TouchPhase.Moved)
                                {
                                    MemOldDouble = -1;
                                    MemOldDoubleTime = 0.0f;
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    // 두방향으로 움직였을때의 길이값
    public float FingerGap()
    {
        // Check runs first, so a change in finger count drops the baseline before it is used.
        Check();
        
        // -999999 is returned whenever there is no usable pinch, and the baseline is dropped.
        if (2 > Input.touchCount)
        {
            MemOldLen = 0;
            return -999999;
        }

        // 두개의 손가락
        for (int count = 0; count < Input.touchCount; count++)
        {
            if (0 != (MemUIFinger & (1 << count)))
            {
                MemOldLen = 0;
                return -999999;
            }
        }

        float Ret = 0;
        // Only touches 0 and 1 are measured, even when three or more fingers are down.
        float Len = (Input.touches[0].position - Input.touches[1].position).magnitude;

        // The first pinch frame returns 0. Later frames return the change: 200 px followed by 230
        // px gives 30 (spreading), while a negative value means the fingers are closing.
        if (0 < MemOldLen)
        {
            Ret = Len - MemOldLen;
        }

        MemOldLen = Len;
        return Ret;
    }

    public float FingerGapX()
    {
        Check();
        // Holding the right mouse button takes priority over touches. Because 0 means no baseline,
        // a cursor at x = 0 restarts tracking.
        if (Input.GetMouseButton(1))
        {
            float Ret = 0;
            float fPosX = Input.mousePosition.x;
            if (0 < MemOldLenX)
            {
                Ret = fPosX - MemOldLenX;
            }
            MemOldLenX = fPosX;
            return Ret;
        }

        // The first unflagged touch in the Moved phase is tracked. Switching to another index
        // drops the baseline, so the switch returns 0 instead of a jump.
        for (int count = 0; count < Input.touchCount; count++)
        {
            if (0 != (MemUIFinger & (1 << count)))
            {
                continue;
            }

            if (Input.touches[count].phase == TouchPhase.Moved)
            {
                if (MemOldIdx_X != count)
                {
                    MemOldLenX = 0.0f;
                }

                float Ret = 0;
                float fPosX = Input.touches[count].position.x;
                if (0 < MemOldLenX)
                {
                    Ret = fPosX - MemOldLenX;
                }
                MemOldIdx_X = count;
                MemOldLenX = fPosX;
                return Ret;
            }
        }

        // When no touch is moving, the baseline and index reset, so the next move starts from 0.
        MemOldLenX = 0.0f;
        MemOldIdx_X = -1;
        return 0;
    }


    public float FingerGapY()
    {
        Check();
        // Same steps as FingerGapX on the y axis, with its own baseline and index.
        if (Input.GetMouseButton(1))
        {
            float Ret = 0;
            float fPosY = Input.mousePosition.y;
            if (0 < MemOldLenY)
            {
                Ret = fPosY - MemOldLenY;
            }
            MemOldLenY = fPosY;
            return Ret;
        }

        for (int count = 0; count < Input.touchCount; count++)
        {
            if (0 != (MemUIFinger & (1 << count)))
            {
                continue;
            }

            if (Input.touches[count].phase == TouchPhase.Moved)
            {
                if (MemOldIdx_Y != count)
                {
                    MemOldLenY = 0.0f;
                }

                float Ret = 0;
                float fPosY = Input.touches[count].position.y;
                if (0 < MemOldLenY)
                {
                    Ret = fPosY - MemOldLenY;
                }
                MemOldLenY = fPosY;
                MemOldIdx_Y = count;
                return Ret;
            }
        }

        MemOldLenY = 0.0f;
        MemOldIdx_Y = -1;
        return 0;
    }    
    
    // 손가락을 뺐다 껴준경우 리셋
    void Check()
    {
        // Any change in touch count, up or down, clears all three baselines and both indices.
        if (Input.touchCount != MemOldCnt)
        {
            MemOldCnt = Input.touchCount;
            MemOldLen = 0;
            MemOldLenX = 0.0f;
            MemOldLenY = 0.0f;
            MemOldIdx_X = -1;
            MemOldIdx_Y = -1;
        }
    }
}
