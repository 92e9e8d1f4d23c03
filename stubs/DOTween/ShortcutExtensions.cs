// Stand-in for DOTween's shortcut extensions (DG.Tweening): the DO* methods src/ calls on
// Transform and on UI graphics (Image, TextMeshProUGUI: anything with a Graphic color).
// Each makes a tween that starts at the next frame from the target's value at that moment.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly bool[] XYZ = { true, true, true };
        static readonly bool[] X = { true, false, false };
        static readonly bool[] Y = { false, true, false };
        static readonly bool[] ALPHA = { false, false, false, true };

        static float[] V(Vector3 V3) { return new float[] { V3.x, V3.y, V3.z }; }
        static Vector3 V(float[] F) { return new Vector3(F[0], F[1], F[2]); }

        static Tweener Make(UnityEngine.Object TARGET, Func<float[]> GET, Action<float[]> SET, float[] END, bool[] MASK, float DURATION, bool SNAPPING, bool ANGLES)
        {
            ValueTweener t = new ValueTweener(TARGET, GET, SET, END, MASK, DURATION, SNAPPING, ANGLES);
            DOTween.Add(t);
            return t;
        }

        // ---- Transform: position ----
        public static Tweener DOMove(this Transform TARGET, Vector3 END_VALUE, float DURATION, bool SNAPPING = false)
        {
            return Make(TARGET, () => V(TARGET.position), f => TARGET.position = V(f), V(END_VALUE), XYZ, DURATION, SNAPPING, false);
        }

        public static Tweener DOLocalMove(this Transform TARGET, Vector3 END_VALUE, float DURATION, bool SNAPPING = false)
        {
            return Make(TARGET, () => V(TARGET.localPosition), f => TARGET.localPosition = V(f), V(END_VALUE), XYZ, DURATION, SNAPPING, false);
        }

        public static Tweener DOLocalMoveX(this Transform TARGET, float END_VALUE, float DURATION, bool SNAPPING = false)
        {
            return Make(TARGET, () => V(TARGET.localPosition), f => TARGET.localPosition = V(f), new float[] { END_VALUE, 0, 0 }, X, DURATION, SNAPPING, false);
        }

        public static Tweener DOLocalMoveY(this Transform TARGET, float END_VALUE, float DURATION, bool SNAPPING = false)
        {
            return Make(TARGET, () => V(TARGET.localPosition), f => TARGET.localPosition = V(f), new float[] { 0, END_VALUE, 0 }, Y, DURATION, SNAPPING, false);
        }

        // ---- Transform: scale and rotation ----
        public static Tweener DOScale(this Transform TARGET, Vector3 END_VALUE, float DURATION)
        {
            return Make(TARGET, () => V(TARGET.localScale), f => TARGET.localScale = V(f), V(END_VALUE), XYZ, DURATION, false, false);
        }

        /// <summary>Scales all three axes to END_VALUE.</summary>
        public static Tweener DOScale(this Transform TARGET, float END_VALUE, float DURATION)
        {
            return DOScale(TARGET, new Vector3(END_VALUE, END_VALUE, END_VALUE), DURATION);
        }

        /// <summary>Turns the local euler angles to END_VALUE the short way round (DOTween's RotateMode.Fast).</summary>
        public static Tweener DOLocalRotate(this Transform TARGET, Vector3 END_VALUE, float DURATION)
        {
            return Make(TARGET, () => V(TARGET.localEulerAngles), f => TARGET.localEulerAngles = V(f), V(END_VALUE), XYZ, DURATION, false, true);
        }

        // ---- UI ----
        /// <summary>Fades the color's alpha (Image, TextMeshProUGUI ...) to END_VALUE.</summary>
        public static Tweener DOFade(this Graphic TARGET, float END_VALUE, float DURATION)
        {
            return Make(TARGET,
                () => { Color c = TARGET.color; return new float[] { c.r, c.g, c.b, c.a }; },
                f => TARGET.color = new Color(f[0], f[1], f[2], f[3]),
                new float[] { 0, 0, 0, END_VALUE }, ALPHA, DURATION, false, false);
        }
    }
}
