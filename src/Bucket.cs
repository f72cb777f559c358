using UnityEngine;

/// <summary>
/// Bucket obstacle under the floor model's "Bucket" group. It is shown when the level starts and,
/// on reset, put back where it stood at its first start and hidden until the next start.
/// </summary>
public class Bucket : MonoBehaviour
{
    private bool placed;
    private Vector3 startPos;
    private Quaternion startRot;

    public void ActiveBucket()
    {
        if (!placed)
        {
            startPos = transform.localPosition;
            startRot = transform.localRotation;
            placed = true;
        }
        gameObject.SetActive(true);
    }

    public void Reset()
    {
        if (placed)
        {
            transform.localPosition = startPos;
            transform.localRotation = startRot;
        }
        gameObject.SetActive(false);
    }
}
