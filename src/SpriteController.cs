using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one of its sprites on the SpriteRenderer beside it and remembers which.
/// </summary>
public class SpriteController : MonoBehaviour
{
    public List<Sprite> sprite;
    /// <summary> The sprite showing; the scene sets the one it starts with. </summary>
    [SerializeField] int now_num;

    public void ChangeNum(int num)
    {
        now_num = num;
        GetComponent<SpriteRenderer>().sprite = sprite[num];
    }

    public int GetNowSpriteNum()
    {
        return now_num;
    }
}
