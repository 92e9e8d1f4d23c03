// Stand-in for DOTween's Ease and LoopType enums (DG.Tweening): the values src/ names, plus the
// defaults (OutQuad for tweens, Linear for sequences, Restart loops).
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
        OutBounce
    }

    public enum LoopType
    {
        /// <summary>Each loop starts again from the start values.</summary>
        Restart,
        /// <summary>Each loop goes on from where the last ended, adding the change again.</summary>
        Incremental
    }
}
