using System;
namespace MagnificoOverrides
{
    /// <summary>
    /// All constants are floats. Epsilon is the smallest positive float, not a comparison
    /// tolerance.
    /// </summary>
    public struct Mathf
    {
        //
        // Summary:
        //     Degrees-to-radians conversion constant (Read Only).
        public const float Deg2Rad = 0.017453292f;
        //
        // Summary:
        //     The infamous ''1e-45'' value.
        public const float Epsilon = 1.401298E-45f;
        //
        // Summary:
        //     Radians-to-degrees conversion constant (Read Only).
        public const float Rad2Deg = 57.29578f;
        //
        // Summary:
        //     A representation of positive infinity (Read Only).
        public const float Infinity = float.PositiveInfinity;
        //
        // Summary:
        //     A representation of negative infinity (Read Only).
        public const float NegativeInfinity = float.NegativeInfinity;
        //
        // Summary:
        //     The well-known 3.14159265358979... value (Read Only).
        public const float PI = 3.1415927f;
        //
        // Summary:
        //     Rounds a floating-point value down to the nearest integer.
        //
        // Parameters:
        //   f:
        //     The value to floor.
        public static int FloorToInt(float f)
        {
            // Floors toward negative infinity, so -1.5 gives -2, whereas a plain cast would give
            // -1. NaN or floats outside the int range give an unspecified result.
            return (int)Math.Floor(f);
        }
        //
        // Summary:
        //     Returns the larger of two values.
        //
        // Parameters:
        //   a:
        //     The first value to compare.
        //
        //   b:
        //     The second value to compare.
        public static int Max(int a, int b)
        {
            return (a > b) ? a : b;
        }
        //
        // Summary:
        //     Returns the smaller of two values.
        //
        // Parameters:
        //   a:
        //     Input value 1.
        //
        //   b:
        //     Input value 2.
        public static int Min(int a, int b)
        {
            return (a < b) ? a : b;
        }
    }
}
