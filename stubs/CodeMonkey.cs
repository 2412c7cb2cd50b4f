// Stand-in for Code Monkey's utilities (CodeMonkey.Utils): the one helper that FieldOfView calls.
using System;
using UnityEngine;

namespace CodeMonkey.Utils
{
    public static class UtilsClass
    {
        // The unit vector at that angle, in degrees counter-clockwise from the x axis.
        public static Vector3 GetVectorFromAngle(float angle)
        {
            float radians = angle * MathF.PI / 180;
            return new Vector3(MathF.Cos(radians), MathF.Sin(radians));
        }
    }
}
