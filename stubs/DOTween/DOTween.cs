// Stand-in for DOTween's DOTween class (DG.Tweening): the tween engine. It runs over game time: once
// a frame, on UnityEngine.Host.Frame, every running tween advances by Time.deltaTime; Host.Resetting
// kills them all. A tween made at any moment first runs at the next Host.Frame (so a zero-duration
// tween lands then, not at once). A tween whose target was destroyed stops quietly, without its
// OnComplete (a sequence holding it stops with it).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            Host.Frame += Update;
            Host.Resetting += KillAllQuietly;
        }

        /// <summary>Makes an empty sequence that starts playing at the next frame.</summary>
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        internal static void Add(Tween T)
        {
            running.Add(T);
        }

        internal static void Remove(Tween T)
        {
            running.Remove(T);
        }

        static void Update()
        {
            float delta = Time.deltaTime;
            // Tweens made during this pass (e.g. in an OnComplete) wait for the next frame.
            Tween[] now = running.ToArray();
            foreach (Tween t in now)
            {
                if (!t.active || t.sequenceParent != null) { continue; }
                bool alive;
                try
                {
                    alive = t.Advance(delta);
                }
                catch (Exception e)
                {
                    Debug.LogError("[tween] " + e);
                    alive = false;
                }
                if (!alive || t.isComplete)
                {
                    Kill(t);
                }
            }
            running.RemoveAll(t => !t.active || t.sequenceParent != null);
        }

        internal static void Kill(Tween T)
        {
            T.active = false;
            Sequence s = T as Sequence;
            if (s != null) { s.KillChildren(); }
        }

        static void KillAllQuietly()
        {
            foreach (Tween t in running.ToArray())
            {
                Kill(t);
            }
            running.Clear();
        }

        internal static void Fire(TweenCallback CALLBACK)
        {
            if (CALLBACK == null) { return; }
            try
            {
                CALLBACK();
            }
            catch (Exception e)
            {
                Debug.LogError("[tween] OnComplete: " + e);
            }
        }
    }
}
