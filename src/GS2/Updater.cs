using System;
using UnityEngine;

/// <summary>
/// Raises onUpdate (delta time) once per frame.
/// </summary>
public class Updater : SingletonBehaviour<Updater>
{
    public event Action<float> onUpdate;

    void Update()
    {
        if (onUpdate != null) onUpdate(Time.deltaTime);
    }
}
