using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutine that plays an Animation clip and calls onComplete when it ends. Unless useTimeScale
/// is set, the clip is driven by real time, so it also runs while Time.timeScale is 0.
/// </summary>
public static class IgnoreTimeScaleAnimation
{
    public static IEnumerator Play(Animation animation, string clipName, bool useTimeScale = false, Action onComplete = null)
    {
        animation.Play(clipName);
        if (useTimeScale)
        {
            while (animation.IsPlaying(clipName))
            {
                yield return null;
            }
        }
        else
        {
            AnimationState state = animation[clipName];
            float progress = 0f;
            while (progress < state.length)
            {
                progress += Time.unscaledDeltaTime;
                state.normalizedTime = progress / state.length;
                animation.Sample();
                yield return null;
            }
        }
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
