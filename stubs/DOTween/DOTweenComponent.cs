// Stand-in for DOTween's hidden updater behaviour (not the real DOTween plug-in).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Lives on the "[DOTween]" object and advances every tween once a frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
