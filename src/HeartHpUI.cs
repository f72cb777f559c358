using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row of hearts, one per HP point. Hearts are clones of HeartItem placed beside it; a heart's
/// child 0 is its filled image, hidden while that point is lost. Heart n stands for HP n.
/// </summary>
public class HeartHpUI : MonoBehaviour
{
    public GameObject HeartItem;
    private List<GameObject> hearts = new List<GameObject>();

    /// <summary>
    /// Rebuilds the row with maxHp full hearts.
    /// </summary>
    public void Init(int maxHp)
    {
        foreach (var heart in hearts)
        {
            Destroy(heart);
        }
        hearts.Clear();
        for (int i = 0; i < maxHp; i++)
        {
            GameObject go = Instantiate(HeartItem);
            go.transform.SetParent(HeartItem.transform.parent, false);
            go.SetActive(true);
            go.transform.GetChild(0).gameObject.SetActive(true);
            hearts.Add(go);
        }
        HeartItem.SetActive(false);
    }

    /// <summary>
    /// hp is the HP before the hit, so heart hp empties.
    /// </summary>
    public void DecHp(int hp)
    {
        SetHeart(hp, false);
    }

    /// <summary>
    /// hp is the HP after healing, so heart hp fills.
    /// </summary>
    public void AddHp(int hp)
    {
        SetHeart(hp, true);
    }

    void SetHeart(int hp, bool full)
    {
        if (hp >= 1 && hp <= hearts.Count)
        {
            hearts[hp - 1].transform.GetChild(0).gameObject.SetActive(full);
        }
    }
}
