// Stand-in for DOTween's TweenExtensions (not the real DOTween plug-in): control calls on a tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>Plays the tween (tweens already play on their own from the next update).</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }
}
