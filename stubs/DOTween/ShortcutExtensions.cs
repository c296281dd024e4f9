// Stand-in for DOTween's shortcut extensions on Transform and Image (not the real DOTween
// plug-in). Each shortcut's target is the Transform or Image it was called on.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Shortcut(target, () => target.localScale, x => target.localScale = x, endValue, duration, LerpVector3);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Shortcut(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, LerpVector3);
        }

        /// <summary>Moves only x; y and z stay whatever they are at each step.</summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Shortcut(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration, (a, b, f) => a + (b - a) * f);
        }

        /// <summary>
        /// Shakes the scale around its start value: about 10 random offsets a second, up to
        /// strength on each axis, getting smaller, and back to the start scale at the end.
        /// Linear by default, so the shake itself sets the rhythm.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength)
        {
            int count = Math.Max(2, (int)(10 * duration));
            Vector3[] offsets = new Vector3[count];
            for (int i = 0; i < count - 1; i++)
            {
                float size = strength * (1 - (float)i / count);
                offsets[i] = new Vector3(UnityEngine.Random.Range(-size, size), UnityEngine.Random.Range(-size, size), UnityEngine.Random.Range(-size, size));
            }
            offsets[count - 1] = Vector3.zero;
            Tweener t = Shortcut(target, () => target.localScale, x => target.localScale = x, Vector3.zero, duration, (start, end, f) =>
            {
                float pos = f * count;
                int k = Math.Min((int)pos, count - 1);
                Vector3 prev = k == 0 ? Vector3.zero : offsets[k - 1];
                Vector3 offset = LerpVector3(prev, offsets[k], pos - k);
                return new Vector3(start.x + offset.x, start.y + offset.y, start.z + offset.z);
            });
            return t.SetEase(Ease.Linear);
        }

        /// <summary>Kills every tween of this target, without their OnComplete.</summary>
        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return Shortcut(target, () => target.color, x => target.color = x, endValue, duration, (a, b, f) =>
                new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f));
        }

        private static Tweener Shortcut<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            TweenerCore<T> t = new TweenerCore<T>(getter, setter, endValue, duration, lerp);
            t.target = target;
            return DOTween.Add(t);
        }

        private static Vector3 LerpVector3(Vector3 a, Vector3 b, float f)
        {
            return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
        }
    }
}
