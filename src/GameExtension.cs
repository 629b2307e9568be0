/*
 * Tells whether an int equals any listed value; an empty list gives false.
 */
using UnityEngine;

public static class GameExtension
{
    public static bool CheckInteger(this int self, params int[] values)
    {
        bool bl = false;
        for (int i = 0; i < values.Length; i++)
        {
            bl |= (self == values[i]);
        }
        return bl;
    }
}
