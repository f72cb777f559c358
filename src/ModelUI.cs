using UnityEngine;

/// <summary>
/// Preview panel shown beside the merge board; the merge panel hides it when it closes.
/// </summary>
public class ModelUI : MonoBehaviour
{
    private static ModelUI instance;
    public static ModelUI Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
    }
}
