/*
 * Spins the object about the world Y axis at a random speed and direction. After a random delay it
 * also starts an endless scale yoyo toward 0.6.
 */
using DDebugTestSystem.Core;
using DG.Tweening;
using UnityEngine;

public class RotateBuff : MonoBehaviour {
    int dir = 1;
    float speed = 60;
	void Start () {
        // Integer overload: the speed is a whole number from 30 to 79 degrees per second.
        speed = UnityEngine.Random.Range(30, 80);
        // Odd whole seconds since startup give 1, even ones give -1.
        dir = ((int)Time.realtimeSinceStartup % 2 == 1) ? 1 : -1;
        vp_Timer.In(UnityEngine.Random.Range(0.1f, 1f), ScaleEffect);
    }
    private void ScaleEffect()
    {
        transform.DOScale(0.6f, 2f).SetLoops(-1, LoopType.Yoyo);
    }
    void Update () {
        // Multiplying on the left applies the turn about the world Y axis.
        transform.rotation = Quaternion.Euler(0, speed * Time.deltaTime * dir, 0)*transform.rotation;
	}
    private void OnDestroy()
    {
        vp_Timer.CancelAll("ScaleEffect");
    }
}
