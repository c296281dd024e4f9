// Stand-in for the game's PlayerInputController (not the real file): the input state that the
// guide sets; the runner reads it.
using UnityEngine;

/// <summary>
/// 玩家输入
/// </summary>
public class PlayerInputController : MonoBehaviour
{
    /// <summary>
    /// 引导中玩家做出的操作
    /// </summary>
    public PlayerInputType GuidePlayerInput { get; set; }

    public bool isCanTouch = true;
    public bool isGuidePlayerInput;
}
