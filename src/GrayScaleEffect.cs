// Stand-in for the game's GrayScaleEffect screen effect (not the real file): the grey look of a
// locked stage, as a flag.
using UnityEngine;

namespace DragonBoatPlugin
{
    public class GrayScaleEffect : MonoBehaviour
    {
        public static GrayScaleEffect Instance;

        public bool isGrayScale = true;

        private void Awake()
        {
            Instance = this;
        }

        public void TurnOffGrayScale()
        {
            isGrayScale = false;
        }
    }
}
