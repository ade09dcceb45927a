// Stand-in for DOTween's UI shortcuts: fill amount and gradient colour tweens on an Image.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = 1f;
            return DOTween.Add(target, duration, () => from = target.fillAmount, p => target.fillAmount = DOTween.Lerp(from, endValue, p));
        }

        /// <summary>Runs the image's colour through the gradient from its start to its end.</summary>
        public static Tweener DOGradientColor(this Image target, Gradient gradient, float duration)
        {
            return DOTween.Add(target, duration, null, p => target.color = gradient.Evaluate(p));
        }
    }
}
