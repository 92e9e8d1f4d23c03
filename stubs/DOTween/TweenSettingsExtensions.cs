// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions (DG.Tweening): the chained
// settings src/ calls on tweens and sequences. Settings take effect when the tween first runs
// (the next frame), so they may follow the call that made it, as in DOTween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>The end value is added to the start value instead of replacing it.</summary>
        public static T SetRelative<T>(this T TWEEN) where T : Tween
        {
            if (TWEEN != null && !TWEEN.hasApplied) { TWEEN.isRelative = true; }
            return TWEEN;
        }

        public static T SetEase<T>(this T TWEEN, Ease EASE) where T : Tween
        {
            if (TWEEN != null) { TWEEN.easeType = EASE; }
            return TWEEN;
        }

        /// <summary>LOOPS -1 repeats forever. No effect once the tween runs or sits in a sequence.</summary>
        public static T SetLoops<T>(this T TWEEN, int LOOPS, LoopType LOOP_TYPE) where T : Tween
        {
            if (TWEEN == null || TWEEN.hasApplied || TWEEN.sequenceParent != null) { return TWEEN; }
            if (LOOPS < 0) { LOOPS = -1; }
            if (LOOPS == 0) { LOOPS = 1; }
            TWEEN.loops = LOOPS;
            TWEEN.loopType = LOOP_TYPE;
            return TWEEN;
        }

        /// <summary>Called once, when the tween (all its loops) has finished.</summary>
        public static T OnComplete<T>(this T TWEEN, TweenCallback ACTION) where T : Tween
        {
            if (TWEEN != null) { TWEEN.onComplete = ACTION; }
            return TWEEN;
        }

        /// <summary>Tweens play on their own; Play only hands the tween back for chaining.</summary>
        public static T Play<T>(this T TWEEN) where T : Tween
        {
            return TWEEN;
        }
    }
}
