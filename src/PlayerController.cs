// Stand-in for the game's PlayerController (not the real file): the runner's player object in
// the scene; its object is active during a run.
using UnityEngine;

/// <summary>
/// 玩家控制
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;

    public PlayerInputController playerInputController;
    public PlayerMoveController playerMoveController;

    private void Awake()
    {
        Instance = this;
    }

    public bool IsDeadState()
    {
        return SingletonBase<GameData>.Instance.IsDead;
    }
}
