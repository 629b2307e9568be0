using UnityEngine;

/// <summary>
/// Limits an int field to min..max in the inspector.
/// </summary>
public class MyRangeAttribute : PropertyAttribute
{
    public readonly int min;
    public readonly int max;

    public MyRangeAttribute(int min, int max)
    {
        this.min = min;
        this.max = max;
    }
}
