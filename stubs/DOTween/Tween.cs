// Stand-in for DOTween's Tween base class (not the real DOTween plug-in): the timeline that
// Tweener and Sequence share (delay, loops, ease, callbacks).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A tween or sequence: waits its delay, then plays its loops and fires its callbacks.</summary>
    public abstract class Tween
    {
        public object id;
        public object target;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        internal bool active = true;
        internal bool isComplete;
        internal Sequence sequenceParent;

        private bool started;
        private int currentLoop = -1;
        private float elapsed;

        /// <summary>Length of all loops, delay not included (infinite loops: infinite).</summary>
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>True when the target is a Unity object that has been destroyed.</summary>
        internal bool TargetDestroyed()
        {
            return target is Object o && o == null;
        }

        /// <summary>Called once when the tween starts, after its delay.</summary>
        protected abstract void Startup();

        /// <summary>Shows the tween at a time within one loop (0..duration).</summary>
        protected abstract void ApplyAt(float time);

        /// <summary>Called when a new loop begins.</summary>
        protected virtual void OnLoopStart()
        {
        }

        /// <summary>Advances a tween that is updated on its own (not inside a sequence).</summary>
        internal void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            if (elapsed < delay) return;
            Goto(elapsed - delay);
        }

        /// <summary>Moves to a time after the delay, fires OnUpdate, and OnComplete at the end.</summary>
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            bool done = duration <= 0 || time >= FullDuration;
            int loop;
            float t;
            if (done)
            {
                loop = loops < 0 ? 0 : loops - 1;
                t = duration;
            }
            else
            {
                loop = (int)(time / duration);
                t = time - loop * duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = duration - t;
            if (loop != currentLoop)
            {
                currentLoop = loop;
                OnLoopStart();
            }
            ApplyAt(t);
            if (onUpdate != null) onUpdate();
            if (done && active && !isComplete)
            {
                isComplete = true;
                if (onComplete != null) onComplete();
                if (sequenceParent == null) active = false;
            }
        }

        /// <summary>Eased fraction (0..1 plus overshoot) for a time within one loop.</summary>
        protected float EasedFraction(float time)
        {
            return duration <= 0 ? 1 : EaseManager.Evaluate(easeType, time / duration);
        }

        /// <summary>Kills this tween (and a sequence's tweens) without firing OnComplete.</summary>
        internal virtual void DoKill()
        {
            active = false;
        }

        /// <summary>Lets a tween inside a restarted sequence loop play again from its start values.</summary>
        internal void Rewind()
        {
            isComplete = false;
            currentLoop = -1;
        }
    }
}
