/*
 * Each frame, moves a four-component cloud UV offset along two wind directions, 15 degrees either
 * side of WindDegrees.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TOD_Animation : MonoBehaviour
{
    public float WindDegrees;
    public float WindSpeed = 3f;

    internal Vector4 CloudUV { get; set; }

    protected void Update()
    {
        // Calculate wind direction vectors.
        var windVector0 = new Vector2(Mathf.Cos(1.0f * Mathf.Deg2Rad * (WindDegrees + 15.0f)), Mathf.Sin(1.0f * Mathf.Deg2Rad * (WindDegrees + 15.0f)));
        var windVector1 = new Vector2(Mathf.Cos(1.0f * Mathf.Deg2Rad * (WindDegrees - 15.0f)), Mathf.Sin(1.0f * Mathf.Deg2Rad * (WindDegrees - 15.0f)));

        // Modify cloud animation UVs.
        var windDirection = WindSpeed / 100.0f * new Vector4(windVector0.x, windVector0.y, windVector1.x, windVector1.y);
        // The offset builds up across frames and is never reset; for example, WindSpeed 3 moves
        // each pair 0.03 units per second.
        CloudUV += Time.deltaTime * windDirection;
    }
}
