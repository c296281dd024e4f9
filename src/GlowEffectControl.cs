// Stand-in for the game's GlowEffectControl screen effect (not the real file): the glow of an
// unlocked stage, as a flag.

namespace DragonBoatPlugin
{
    public class GlowEffectControl : SingletonMonoBehaviour<GlowEffectControl>
    {
        public bool isGlowOn;

        public void TurnOnGlowEffect()
        {
            isGlowOn = true;
        }
    }
}
