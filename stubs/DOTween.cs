// Stand-in for the DOTween plug-in (not served by NuGet): with no time passing between calls, a
// tween is taken as finished at once.
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { InOutQuad }

    public class Tween
    {
        public Tween SetEase(Ease ease) { return this; }
    }

    public static class TransformTweens
    {
        // No tween runs on, so there is none to stop.
        public static void DOKill(this Transform transform) { }

        public static Tween DOScale(this Transform transform, Vector3 endValue, float duration)
        {
            transform.localScale = endValue;
            return new Tween();
        }

        // A finished shake leaves the scale where it was.
        public static Tween DOShakeScale(this Transform transform, float duration, float strength, int vibrato, float randomness)
        {
            return new Tween();
        }
    }
}
