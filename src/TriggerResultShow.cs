/*
 * Keeps at most one object of gos active: Initial activates the first one, ShowResult activates
 * the one at the given index, and an index outside the array hides them all.
 */
using UnityEngine;

public class TriggerResultShow : MonoBehaviour
{
    public GameObject[] gos;

    public void Initial()
    {
        for (int i = 0; i < gos.Length; i++)
        {
            if(i == 0)
            {
                gos[i].SetActive(true);
            }
            else
            {
                gos[i].SetActive(false);
            }
        }
    }

    public void ShowResult(int result)
    {
        for (int i = 0; i < gos.Length; i++)
        {
            // TriggerMgr passes the item's num here, so index n of gos is shown for multiplier n.
            if (i == result)
            {
                gos[i].SetActive(true);
            }
            else
            {
                gos[i].SetActive(false);
            }
        }
    }
}
