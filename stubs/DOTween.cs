// Stand-in for DOTween (DG.Tweening), the tweening library: only DOFade on UI graphics, run as a
// coroutine on the faded graphic over frames of scaled time.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static void DOFade(this Graphic target, float endValue, float duration) => target.StartCoroutine(Fade(target, endValue, duration));

        static IEnumerator Fade(Graphic target, float endValue, float duration)
        {
            float start = target.color.a;
            for (float t = 0; t < duration;)
            {
                yield return null;
                t += Time.deltaTime;
                Color c = target.color;
                c.a = start + (endValue - start) * Math.Min(1, t / duration);
                target.color = c;
            }
        }
    }
}
