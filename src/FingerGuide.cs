// Stand-in for the game's own FingerGuide, missing from the first commit: written from its
// callers here, not the original.
using UnityEngine;

/// <summary>
/// 手指引导: the pointing finger of a gift panel; FreeCheckPointGift only shows its object, whose
/// animation is art that this code does not hold.
/// </summary>
public class FingerGuide : MonoBehaviour
{
}
