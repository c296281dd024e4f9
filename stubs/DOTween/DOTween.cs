// Stand-in for DOTween's static DOTween class (not the real DOTween plug-in): creates tweens,
// keeps the live ones and finds them by target or id.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Entry point: DOTween.To, DOTween.Sequence, DOTween.Kill, DOTween.IsTweening.</summary>
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent component;

        /// <summary>Tweens an int from its value when the tween starts to endValue.</summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int>(getter, setter, endValue, duration,
                (a, b, f) => (int)Math.Round(a + (b - a) * (double)f)));
        }

        /// <summary>Tweens a float from its value when the tween starts to endValue.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f));
        }

        /// <summary>A new empty sequence; it plays on its own from the next update.</summary>
        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>Kills the tweens whose target or id is targetOrId, without their OnComplete.</summary>
        public static int Kill(object targetOrId)
        {
            int count = 0;
            foreach (Tween t in Find(targetOrId))
            {
                t.DoKill();
                count++;
            }
            return count;
        }

        /// <summary>True while a tween whose target or id is targetOrId is alive.</summary>
        public static bool IsTweening(object targetOrId)
        {
            return Find(targetOrId).Count > 0;
        }

        /// <summary>Registers a new tween, creating the "[DOTween]" updater if it does not exist.</summary>
        internal static T Add<T>(T tween) where T : Tween
        {
            DropIfUpdaterGone();
            if (component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        /// <summary>One frame: advances every tween that is not inside a sequence.</summary>
        internal static void Update(float deltaTime)
        {
            // Tweens created during this update start on the next one.
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.sequenceParent != null) continue;
                // A tween whose target was destroyed is killed silently.
                if (t.TargetDestroyed()) t.DoKill();
                else t.Advance(deltaTime);
            }
            tweens.RemoveAll(t => !t.active || t.sequenceParent != null);
        }

        private static List<Tween> Find(object targetOrId)
        {
            DropIfUpdaterGone();
            List<Tween> found = new List<Tween>();
            if (targetOrId == null) return found;
            foreach (Tween t in tweens)
            {
                // Tweens inside a sequence are controlled through their sequence only.
                if (!t.active || t.sequenceParent != null) continue;
                if (ReferenceEquals(t.target, targetOrId) || Equals(t.id, targetOrId)) found.Add(t);
            }
            return found;
        }

        /// <summary>The updater object was destroyed (a new scene run): the old tweens go with it.</summary>
        private static void DropIfUpdaterGone()
        {
            if (component == null && tweens.Count > 0) tweens.Clear();
        }
    }
}
