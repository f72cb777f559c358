using UnityEngine;

public interface IMover
{
    Vector3 speedMover { get; set; }
    float maxMover { get; set; }
    Vector3 dirMover { get; set; }
    bool SetSpeed(Vector3 speed);
    Vector3 GetSpeed();
}
