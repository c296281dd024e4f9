// Stand-in for DOTween's Sequence (not the real DOTween plug-in): tweens placed one after another
// on one timeline; the sequence owns them and plays them.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>Plays appended tweens in order; a nested tween's delay counts inside the sequence.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> tweens = new List<Tween>();
        private readonly List<float> positions = new List<float>();

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        /// <summary>Puts a tween at the current end of the sequence.</summary>
        internal void DoAppend(Tween t)
        {
            t.sequenceParent = this;
            // Infinite loops are not allowed inside a sequence: they play once.
            if (t.loops < 0) t.loops = 1;
            tweens.Add(t);
            positions.Add(duration);
            duration += t.delay + t.FullDuration;
        }

        internal void DoAppendInterval(float interval)
        {
            duration += interval;
        }

        protected override void Startup()
        {
        }

        protected override void ApplyAt(float time)
        {
            float t = EasedFraction(time) * duration;
            for (int i = 0; i < tweens.Count; i++)
            {
                Tween tween = tweens[i];
                if (!tween.active || tween.isComplete) continue;
                float local = t - positions[i] - tween.delay;
                // At the sequence's end (or a hair before a tween's own end) the tween finishes.
                if (time >= duration || local >= tween.FullDuration - 0.0001f) local = tween.FullDuration;
                if (local < 0) continue;
                tween.Goto(local);
            }
        }

        protected override void OnLoopStart()
        {
            foreach (Tween tween in tweens) tween.Rewind();
        }

        internal override void DoKill()
        {
            active = false;
            foreach (Tween tween in tweens) tween.DoKill();
        }
    }
}
