// Stand-in for the game's PlayerMoveController (not the real file): only the flight start that
// the last-fly panel calls; the movement itself is not part of this code.
using UnityEngine;

/// <summary>
/// 玩家移动
/// </summary>
public class PlayerMoveController : MonoBehaviour
{
    public enum FlyType
    {
        LastFly,
    }

    public FlyType curFlyType;
    public bool isFlying;

    public void StartFly(FlyType flyType)
    {
        curFlyType = flyType;
        isFlying = true;
        Debug.Log("StartFly: " + flyType);
    }
}
