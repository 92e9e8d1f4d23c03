// Stand-in for DOTween's Sequence (DG.Tweening): a timeline of tweens, built with Append, Join and
// AppendInterval as src/ does. Nested tweens take their start values when the timeline reaches them;
// each new loop rewinds them (last first) and plays them again.
using System.Collections.Generic;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        float lastInsertTime;        // where the last Append put its tween, for Join
        float lastEasedPos;
        bool sorted;
        internal int currentLoop;    // the loop being applied, for children of an incremental sequence

        internal Sequence()
        {
            easeType = Ease.Linear;  // a sequence's time runs straight unless SetEase says otherwise
        }

        /// <summary>Adds T at the end of the sequence.</summary>
        public Sequence Append(Tween T)
        {
            Insert(duration, T);
            return this;
        }

        /// <summary>Adds T at the same time as the tween added last.</summary>
        public Sequence Join(Tween T)
        {
            Insert(lastInsertTime, T);
            return this;
        }

        /// <summary>Adds a pause of INTERVAL seconds at the end.</summary>
        public Sequence AppendInterval(float INTERVAL)
        {
            duration += INTERVAL;
            return this;
        }

        void Insert(float AT, Tween T)
        {
            if (T == null || T == this || T.sequenceParent != null || !T.active) { return; }
            if (T.loops < 0) { T.loops = 1; }  // a nested tween cannot loop forever
            DOTween.Remove(T);                 // from now on the sequence drives it
            T.sequenceParent = this;
            T.sequencedPosition = AT;
            children.Add(T);
            sorted = false;
            lastInsertTime = AT;
            float end = AT + T.FullDuration;
            if (end > duration) { duration = end; }
        }

        internal override bool Apply(int LOOP, float LOOP_POS)
        {
            if (!sorted)
            {
                // Stable sort by start time, as DOTween orders a sequence's tweens.
                List<Tween> ordered = new List<Tween>(children);
                children.Clear();
                while (ordered.Count > 0)
                {
                    int best = 0;
                    for (int i = 1; i < ordered.Count; i++)
                    {
                        if (ordered[i].sequencedPosition < ordered[best].sequencedPosition) { best = i; }
                    }
                    children.Add(ordered[best]);
                    ordered.RemoveAt(best);
                }
                sorted = true;
            }
            float eased = duration > 0 ? EaseCurves.Evaluate(easeType, LOOP_POS / duration) * duration : 0f;
            int prevLoop = hasApplied ? loopIndex : 0;
            float prevPos = hasApplied ? lastEasedPos : 0f;

            if (LOOP == prevLoop)
            {
                currentLoop = LOOP;
                if (!(eased >= prevPos ? Forward(prevPos, eased) : Backward(prevPos, eased))) { return false; }
            }
            else if (LOOP > prevLoop)
            {
                currentLoop = prevLoop;
                if (!Forward(prevPos, duration)) { return false; }
                for (int l = prevLoop + 1; l <= LOOP; l++)
                {
                    currentLoop = l;
                    if (!Backward(duration, 0)) { return false; }
                    if (!Forward(0, l == LOOP ? eased : duration)) { return false; }
                }
            }
            else
            {
                currentLoop = LOOP;
                if (!Backward(duration, eased)) { return false; }
            }
            lastEasedPos = eased;
            return true;
        }

        bool Forward(float FROM, float TO)
        {
            for (int i = 0; i < children.Count; i++)
            {
                Tween t = children[i];
                float end = t.sequencedPosition + t.FullDuration;
                if (t.sequencedPosition > TO) { continue; }
                if (t.sequencedPosition > 0 ? end <= FROM : end < FROM) { continue; }
                if (!t.active) { continue; }
                if (!t.Goto(TO - t.sequencedPosition)) { return false; }
            }
            return true;
        }

        bool Backward(float FROM, float TO)
        {
            for (int i = children.Count - 1; i >= 0; i--)
            {
                Tween t = children[i];
                if (!t.hasApplied || !t.active) { continue; }
                float end = t.sequencedPosition + t.FullDuration;
                if (t.sequencedPosition > FROM || end < TO) { continue; }
                if (!t.Goto(TO - t.sequencedPosition)) { return false; }
            }
            return true;
        }

        internal void KillChildren()
        {
            for (int i = 0; i < children.Count; i++)
            {
                children[i].active = false;
                Sequence s = children[i] as Sequence;
                if (s != null) { s.KillChildren(); }
            }
        }
    }
}
