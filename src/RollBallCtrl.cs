/*
 * Moves a child ball from the StartPos marker toward the EndPos marker with capped acceleration,
 * driven by State (0 wait, 1 move, 2 hidden). Near the end it hides, and after TimeLag a timer
 * fires the "Shoot" animation and restarts the ball from the start, so the cycle repeats until
 * Reset deactivates it. ActiveBall starts the first run after StartWaitTime.
 */
using DDebugTestSystem.Core;
using UnityEngine;

public class RollBallCtrl : MonoBehaviour {
    private GameObject Ball;
    private Vector3 StartPos;
    private Vector3 EndPos;
    private Vector3 distance;
    private int State;//0：等待移动 1：移动 2：消失
    [Header("速度")]
    public float Speed=2;
    [Header("最大速度")]
    public float MaxSpeed=2;
    [Header("加速度")]
    public float ACC=0.02f;
    [Header("刷新间隔")]
    public float TimeLag=0.5f;
    [Header("启示激活时间")]
    public float StartWaitTime;
    /// <summary>
    /// Values captured in Start so each new run begins with the inspector speed and acceleration.
    /// </summary>
    private float OriSpeed;
    private float OriACC;
    private float OriTimeLag;

    public Animation ani;

    void Start () {
        OriSpeed = Speed;
        OriACC = ACC;
        OriTimeLag = TimeLag;
        Ball = transform.GetChild(0).gameObject;
        StartPos = transform.Find("StartPos").position;
        EndPos = transform.Find("EndPos").position;
        distance = EndPos - StartPos;
        Ball.transform.position = StartPos;
        State = 0;
    }
    void ChangeStateStart()
    {
        State = 1;
    }
    public void ActiveBall()
    {
        gameObject.SetActive(true);
        vp_Timer.In(StartWaitTime, ChangeStateStart);
    }
    public void Reset()
    {
        State = 0;
        Ball.transform.position = StartPos;
        gameObject.SetActive(false);
    }
    void Update()
    {
        switch (State)
        {
            case 1:
                Move();
                break;
            case 2:
                HideBall();
                break;

        }
    }
    private void Move()
    {
        Ball.SetActive(true);
        // Speed grows by ACC once per frame, not per second, and is clamped at MaxSpeed; e.g.
        // Speed 1, ACC 0.5, MaxSpeed 2 reaches 2 on the second moving frame.
        Speed += ACC;
        if (Speed >= MaxSpeed)
        {
            Speed = MaxSpeed;
        }
        Ball.transform.position += distance.normalized * Time.deltaTime * Speed;
        // Switching to state 2 first means this check and the timer start only once per run, while
        // Update keeps the ball hidden.
        if ((Ball.transform.position-EndPos).magnitude<0.5f)
        {
            State = 2;
            Hide1s();
        }
    }
    void Hide1s()
    {
        vp_Timer.In(TimeLag, ChangeState1);
    }
    void ChangeState1()
    {
        ani.Play("Shoot");
        Ball.transform.position = StartPos;
        State = 1;
        Speed = OriSpeed;
        ACC = OriACC;
    }
    void HideBall()
    {
        Ball.SetActive(false);
    }
    void LateUpdate()
    {
        // Spins the ball by a fixed amount each frame, whatever the state, not scaled by frame
        // time.
        Ball.transform.RotateAround(transform.right, 0.1f);
    }
}
