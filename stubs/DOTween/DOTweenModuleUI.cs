// Stand-in for DOTween's UI module shortcuts (DOColor on Graphic, DOFillAmount on Image).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return ShortcutExtensions.On(target, DOTween.To(() => target.color, x => target.color = x, endValue, duration));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.On(target, DOTween.To(() => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration));
        }
    }
}
