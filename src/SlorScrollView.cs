/*
 * Scrolls a ScrollRect's content downward every frame at a speed that StartRotate starts ramping
 * up from zero. Update adds accelerat per second while isRotate is set, caps the speed at
 * angleSpeed, then moves the content by that speed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SlorScrollView : ScrollRect
{
    private float accelerat;
    private float angleSpeed;
    private float autoStopTime;
    private int index;
    private Action<int, object> OnResult;
    private bool isRotate;
    private float speedTmp;

    /// <summary>
    /// Restarting resets speedTmp, so each run accelerates from rest again.
    /// </summary>
    public void StartRotate(int index, float autoStopTime, float angleSpeed, float accelerat,
        Action<int, object> onAction)
    {
        this.index = index;
        this.autoStopTime = autoStopTime;
        this.angleSpeed = angleSpeed;
        this.accelerat = accelerat;
        OnResult = onAction;
        speedTmp = 0;
        isRotate = true;
    }

    /// <summary>
    /// Moves the content every frame; while isRotate is set the speed builds up by accelerat per
    /// second.
    /// </summary>
    private void Update()
    {
        if (isRotate)
            speedTmp += accelerat * Time.deltaTime;
        // Once reached, the cap holds the speed. With accelerat 200 and angleSpeed 400, the cap is
        // reached after two seconds.
        if (speedTmp >= angleSpeed)
        {
            speedTmp = angleSpeed;
        }

        content.Translate(Vector3.down * speedTmp * Time.deltaTime);
    }

    public void StopRoate()
    {
    }

    private void OnStop()
    {
    }

    public object GetResult()
    {
        return null;
    }
}
