/*
 * Lets code set and read a mover's speed as a vector.
 */
using UnityEngine;

public interface IMover
{
    bool SetSpeed(Vector3 speed);
    Vector3 GetSpeed();
}
