/*
 * Aims at the player every frame. While the player stays within Space, it waits SetUpTime seconds
 * and then fires every CD seconds toward the player's position. Each bullet is a copy of the
 * Bullet template, given a direction and Speed, destroyed after 20 s, and listed so that OnDisable
 * can remove those still alive.
 */
using System.Collections.Generic;
using GS2;
using UnityEngine;

public class Turret : MonoBehaviour
{
    public GameObject Bullet;
    [Header("速度")]
    public float Speed = 2f;
    [Header("CD")]
    public float CD = 1f;
    [Header("攻击距离")]
    public float Space = 4;
    [Header("前摇")]
    public float SetUpTime = 1;
    private List<GameObject> bulletList = new List<GameObject>();
    private Vector3 playerV3;
    public Animation ani;
    void Start()
    {
      
    }
    void OpenFire()
    {
        ani.Play("ShootSmall");
        GameObject cloneBullet = Instantiate(Bullet);
        cloneBullet.transform.position = transform.position;
        cloneBullet.gameObject.SetActive(true);
        playerV3 = LevelResManager.instance.GetPlayerPos();
        Vector3 dir = playerV3 - transform.position;
        // The direction is passed as-is, not normalized, together with Speed.
        cloneBullet.GetComponent<GameBullet>().SetInfo(dir, Speed);
        Destroy(cloneBullet, 20);
        bulletList.Add(cloneBullet);
       
    }
    
    private float delTime = 0;
    private float waitTime = 0;
    private int openNum = 0;
    void LateUpdate()
    {
        playerV3 = LevelResManager.instance.GetPlayerPos();
        transform.LookAt(playerV3);
        if ((transform.position - LevelResManager.instance.GetPlayerPos()).magnitude <= Space)
        {
            waitTime += Time.deltaTime;
            if (waitTime > SetUpTime)
            {
                // Presetting delTime to CD makes the first shot fire on the first frame after the
                // wind-up instead of one CD later: with SetUpTime 1 and CD 1, shots come about 1,
                // 2 and 3 s after the player enters range.
                if (openNum == 0)
                {
                    delTime = CD;
                }
                delTime += Time.deltaTime;
                if (delTime >= CD)
                {
                    openNum++;
                    OpenFire();
                    delTime = 0;
                }
            }
        }
        else
        {
            // Leaving range resets both the wind-up and the shot count, so coming back needs a
            // full SetUpTime again.
            waitTime = 0;
            openNum = 0;
        }
    }
    void OnDisable()
    {
        foreach (var b in bulletList)
        {
            // Skips bullets that the 20 s timer has already destroyed.
            if (b)
            {
                Destroy(b);
            }
        }
        bulletList.Clear();
    }
}
