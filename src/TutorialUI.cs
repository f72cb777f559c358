/*
 * Closes the whole tutorial when its first child page is clicked: it raises CloseCallBack and
 * destroys itself along with every page.
 */
using System;
using UnityEngine;

public class TutorialUI : MonoBehaviour
{ 
    public event Action CloseCallBack;

    private void Start()
    {
        transform.GetChild(0).GetComponent<TutorialItem>().CallBack += DestroyObj;
    }

    private void DestroyObj()
    {
        CloseCallBack?.Invoke();
        Destroy(gameObject);
    }
}
