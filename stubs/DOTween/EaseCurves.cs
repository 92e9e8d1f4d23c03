// Stand-in for DOTween's easing (DG.Tweening.Plugins): the curves of the Ease values src/ uses
// (Robert Penner's equations, as DOTween uses them). Maps elapsed/duration (0..1) to progress.
using System;

namespace DG.Tweening.Plugins
{
    public static class EaseCurves
    {
        public static float Evaluate(Ease EASE, float T)
        {
            if (T <= 0f) { return 0f; }
            if (T >= 1f) { return 1f; }
            switch (EASE)
            {
                case Ease.InSine:
                    return 1f - (float)Math.Cos(T * Math.PI / 2.0);
                case Ease.OutQuad:
                    return -T * (T - 2f);
                case Ease.OutBounce:
                    if (T < 1f / 2.75f) { return 7.5625f * T * T; }
                    if (T < 2f / 2.75f) { T -= 1.5f / 2.75f; return 7.5625f * T * T + 0.75f; }
                    if (T < 2.5f / 2.75f) { T -= 2.25f / 2.75f; return 7.5625f * T * T + 0.9375f; }
                    T -= 2.625f / 2.75f;
                    return 7.5625f * T * T + 0.984375f;
                default:
                    return T;
            }
        }
    }
}
