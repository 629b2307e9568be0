using System.Collections.Generic;

public static class MyExtention
{
    /// <summary>
    /// True when both lists hold the same number of items and equal items in the same order.
    /// </summary>
    public static bool ListEqual<T>(this List<T> a, List<T> b)
    {
        if (a.Count != b.Count)
        {
            return false;
        }
        for (int i = 0; i < a.Count; i++)
        {
            if (!EqualityComparer<T>.Default.Equals(a[i], b[i]))
            {
                return false;
            }
        }
        return true;
    }
}
