// Stand-in for DOTween's LoopType (not the real DOTween plug-in).
namespace DG.Tweening
{
    /// <summary>Restart: every loop plays from the start. Yoyo: every other loop plays backwards.</summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }
}
