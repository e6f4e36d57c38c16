using UnityEngine;

public class MathUtil
{
    /// <summary>
    /// Given a current value and an input range, outputs the current value mapped into the output range.
    /// </summary>
    /// <returns>The output value corresponding to our input value in the specified range.</returns>
    public static float Remap (float currentValue, float fromBegin, float fromEnd, float toBegin, float toEnd)
    {
        // Example: Remap(5, 0, 10, 100, 200) returns 150. Results are not clamped, so inputs
        // outside the range extrapolate.
        return (currentValue - fromBegin) / (fromEnd - fromBegin) * (toEnd - toBegin) + toBegin;
    }
    /// <summary>
    /// Unclamped fraction: 0 at fromBegin, 1 at fromEnd.
    /// </summary>
    public static float UnLerp (float currentValue, float fromBegin, float fromEnd)
    {
        return (currentValue - fromBegin) / (fromEnd - fromBegin);
    }
}
