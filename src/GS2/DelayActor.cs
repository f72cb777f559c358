using UnityEngine;

/// <summary>
/// A pooled effect: placed by Initial, it goes back to the pool after delayTime when autoReturn.
/// </summary>
public class DelayActor : MonoBehaviour
{
    public float delayTime = 1;
    float startTime;
    bool autoReturn;

    public void Initial(Transform parent, Vector3 pos, bool autoReturn)
    {
        if (parent != null)
            transform.SetParent(parent);
        transform.position = pos;
        startTime = Time.time;
        this.autoReturn = autoReturn;
    }

    void Update()
    {
        if (autoReturn && Time.time - startTime >= delayTime)
        {
            autoReturn = false;
            ItemPoolManager.Instance.ReturnItem(gameObject);
        }
    }
}
