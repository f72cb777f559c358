/*
 * System with empty start and destroy hooks.
 */
using UnityEngine;


public class PropertyBarSystem : ISystem
{


    public void Destroy()
    {
        
    }

    public void Start()
    {
        
    }
}
