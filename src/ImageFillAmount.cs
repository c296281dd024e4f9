using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片填充: the countdown ring of a prop icon in the run's HUD.
/// </summary>
public class ImageFillAmount : MonoBehaviour
{
    public Image image;

    /// <summary>
    /// 0 is empty, 1 is full.
    /// </summary>
    public void SetFillAmount(float amount)
    {
        image.fillAmount = amount;
    }
}
