using UnityEngine;

/// <summary> Used for mathematical calculations involving Unity Objects. </summary>
public static class Mathematics
{
    /// <summary> Given the angle of an expected radian circle and the radius, get the projected position of the point on the circle. This circle is assumed to share the same axes.</summary>
    public static Vector3 GetPointOnCircle(Vector3 center, float angle, float radius)
    {
        //Convert the angle to radians.
        float radians = angle * Mathf.Deg2Rad;

        //Use point on circle calculation, which for this implementation uses the x and z unit circle.
        return new Vector3()
        {
            x = center.x + (radius * Mathf.Sin(radians)),
            y = center.y,
            z = center.z + (radius * Mathf.Cos(radians))
        };
    }
}
