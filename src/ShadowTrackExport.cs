/*
 * Component with empty Start, Update and LateUpdate, so attaching it does no per-frame work.
 */
using UnityEngine;

public class ShadowTrackExport : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }


    private void LateUpdate()
    {
    
    }
}
