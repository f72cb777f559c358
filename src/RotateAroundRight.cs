/*
 * Turns the object each frame by a fixed step about the world right axis.
 */
using UnityEngine;

public class RotateAroundRight : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        transform.RotateAround(Vector3.right, 50f);
    }
}
