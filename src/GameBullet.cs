using UnityEngine;

/// <summary>
/// Turret bullet: flies in a straight line along the direction it was given.
/// </summary>
public class GameBullet : MonoBehaviour
{
    private Vector3 velocity;

    /// <summary>
    /// dir need not be normalized; speed is in units per second.
    /// </summary>
    public void SetInfo(Vector3 dir, float speed)
    {
        velocity = dir.normalized * speed;
    }

    void Update()
    {
        transform.position += velocity * Time.deltaTime;
    }
}
