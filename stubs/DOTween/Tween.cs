// Stand-in for DOTween (DG.Tweening): the tween base class, a tween's own clock (loops,
// completion) and the tweens that move one value of a target. Written from the callers in src/.
using System;
using UnityEngine;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        // Game time adds up 0.02 s steps in floats: 15 of them must reach 0.3 s.
        const float Epsilon = 0.0001f;
        internal float duration;
        internal int loops = 1;                   // -1: forever
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;    // DOTween's default ease
        internal bool isRelative;
        internal TweenCallback onComplete;
        internal Sequence sequenceParent;
        internal float sequencedPosition;         // where it starts inside its sequence
        internal bool active = true;              // false once killed
        internal bool isComplete;
        internal bool hasApplied;                 // has been placed on its timeline at least once
        internal int loopIndex;                   // loop and position last applied
        internal float loopPos;
        float position;                           // time on its own timeline, all loops

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>One frame of a tween that is not inside a sequence.</summary>
        internal bool Advance(float DELTA)
        {
            return Goto(position + DELTA);
        }

        /// <summary>Places the tween at TO on its own timeline. False when a target is gone.</summary>
        internal bool Goto(float TO)
        {
            if (TO < 0) { TO = 0; }
            bool complete;
            int newLoop;
            float newPos;
            if (duration <= 0)
            {
                complete = true;
                newLoop = Math.Max(loops, 1) - 1;
                newPos = 0;
                TO = 0;
            }
            else if (TO >= FullDuration - Epsilon)
            {
                complete = true;
                TO = FullDuration;
                newLoop = loops - 1;
                newPos = duration;
            }
            else
            {
                complete = false;
                newLoop = (int)((TO + Epsilon) / duration);
                newPos = Math.Max(0f, TO - newLoop * duration);
            }
            if (!Apply(newLoop, newPos)) { return false; }
            position = TO;
            loopIndex = newLoop;
            loopPos = newPos;
            hasApplied = true;
            if (!complete)
            {
                isComplete = false;
            }
            else if (!isComplete)
            {
                isComplete = true;
                DOTween.Fire(onComplete);
            }
            return true;
        }

        /// <summary>Sets the target(s) for loop LOOP at LOOP_POS seconds. False when a target is gone.</summary>
        internal abstract bool Apply(int LOOP, float LOOP_POS);

        /// <summary>How many whole changes to add for incremental loops (its own and its sequence's).</summary>
        internal int Increments(int LOOP)
        {
            int n = loopType == LoopType.Incremental ? LOOP : 0;
            if (sequenceParent != null && sequenceParent.loopType == LoopType.Incremental)
            {
                n += sequenceParent.currentLoop * (loopType == LoopType.Incremental ? loops : 1);
            }
            return n;
        }
    }

    /// <summary>A tween of one value of one target.</summary>
    public abstract class Tweener : Tween
    {
        internal UnityEngine.Object target;
    }

    /// <summary>
    /// Tweens up to four float components of a value (position, scale, euler angles, color) that
    /// are read and written through GET/SET. Components outside MASK keep their live value.
    /// </summary>
    internal sealed class ValueTweener : Tweener
    {
        readonly Func<float[]> get;
        readonly Action<float[]> set;
        readonly float[] endValue;
        readonly bool[] mask;
        readonly bool snapping;
        readonly bool angles;      // change goes the short way round (DOTween's RotateMode.Fast)
        float[] start;
        float[] change;

        internal ValueTweener(UnityEngine.Object TARGET, Func<float[]> GET, Action<float[]> SET, float[] END, bool[] MASK, float DURATION, bool SNAPPING, bool ANGLES)
        {
            target = TARGET;
            get = GET;
            set = SET;
            endValue = END;
            mask = MASK;
            duration = DURATION;
            snapping = SNAPPING;
            angles = ANGLES;
        }

        internal override bool Apply(int LOOP, float LOOP_POS)
        {
            if (target == null) { return false; }   // destroyed: stop quietly
            if (start == null)
            {
                // Start values are taken when the tween first runs, as DOTween does.
                start = get();
                change = new float[start.Length];
                for (int i = 0; i < start.Length; i++)
                {
                    if (!mask[i]) { continue; }
                    float end = isRelative ? start[i] + endValue[i] : endValue[i];
                    float c = end - start[i];
                    if (angles)
                    {
                        while (c > 180f) { c -= 360f; }
                        while (c < -180f) { c += 360f; }
                    }
                    change[i] = c;
                }
            }
            float ratio = duration > 0 ? EaseCurves.Evaluate(easeType, LOOP_POS / duration) : 1f;
            float steps = ratio + Increments(LOOP);
            float[] cur = get();
            for (int i = 0; i < cur.Length; i++)
            {
                if (!mask[i]) { continue; }
                float v = start[i] + change[i] * steps;
                cur[i] = snapping ? (float)Math.Round(v) : v;
            }
            set(cur);
            return true;
        }
    }
}
