/*
 * One tutorial page: a click on its background raises CallBack, destroys this page and activates
 * the sibling before it, so pages run from the last child backward and a click on index 0 shows
 * nothing more.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialItem : MonoBehaviour
{
    public Button BgBtn;

    public TutorialUI tu;

    public event Action CallBack;
    private void Awake()
    {
        BgBtn.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        CallBack?.Invoke();
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so the sibling index is still valid here.
        if (transform.GetSiblingIndex() == 0)
        {
            return;
        }
        tu.transform.GetChild(transform.GetSiblingIndex() - 1).gameObject.SetActive(true);
    }
}
