using System;
using UnityEngine;
using Random = UnityEngine.Random;

[ExecuteInEditMode]
public class TOD_Camera : MonoBehaviour
{
    public TOD_Sky sky;
    public bool ScaleToFarClip;
    public bool PositionToCamera = true;
    public float ScaleFactor = 0.95f;

    /// <summary>
    /// Runs before culling, so the dome is placed for this camera's view in the same frame.
    /// </summary>
    protected void OnPreCull()
    {
        // Abort here if we don't have sky.
        if (!sky) return;

        // Perform sky scaling.
        if (ScaleToFarClip)
        {
            // At the default 0.95 and a far clip of 1000, the dome is scaled to 950, keeping it
            // just inside the clip distance.
            var size = ScaleFactor * camera.farClipPlane;
            sky.transform.localScale = new Vector3(size, size, size);
        }

        // Position at the camera.
        if (PositionToCamera) sky.transform.position = transform.position;
    }
}
