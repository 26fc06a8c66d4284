/*
 * Rotates a 2D vector counterclockwise by the given degrees with the standard rotation matrix; for
 * example, (1,0) by 90 gives about (0,1).
 */
using UnityEngine;

public static class Vector2Extension
{
    public static Vector2 Rotate(this Vector2 v, float degrees) {
        var   sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
        var   cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
        float tx = v.x;
        float ty = v.y;
        v.x = (cos * tx) - (sin * ty);
        v.y = (sin * tx) + (cos * ty);
        return v;
    }
}
