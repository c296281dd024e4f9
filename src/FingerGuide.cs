using UnityEngine;

/// <summary>
/// 手指引导: the pointing finger of a gift panel; FreeCheckPointGift only shows its object, whose
/// animation is art that this code does not hold.
/// </summary>
public class FingerGuide : MonoBehaviour
{
}
