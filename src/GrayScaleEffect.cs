// Stand-in for the game's GrayScaleEffect screen effect (not the real file): the grey look of a
// locked stage, as a flag.

namespace DragonBoatPlugin
{
    public class GrayScaleEffect : SingletonMonoBehaviour<GrayScaleEffect>
    {
        public bool isGrayScale = true;

        public void TurnOffGrayScale()
        {
            isGrayScale = false;
        }
    }
}
