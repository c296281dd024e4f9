// Stand-in for the game's GlowEffectControl screen effect (not the real file): the glow of an
// unlocked stage, as a flag.
using UnityEngine;

namespace DragonBoatPlugin
{
    public class GlowEffectControl : MonoBehaviour
    {
        public static GlowEffectControl Instance;

        public bool isGlowOn;

        private void Awake()
        {
            Instance = this;
        }

        public void TurnOnGlowEffect()
        {
            isGlowOn = true;
        }
    }
}
