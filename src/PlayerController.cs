// Stand-in for the game's PlayerController (not the real file): the runner's player object in
// the scene; its object is active during a run.

/// <summary>
/// 玩家控制
/// </summary>
public class PlayerController : SingletonMonoBehaviour<PlayerController>
{
    public PlayerInputController playerInputController;
    public PlayerMoveController playerMoveController;

    public bool IsDeadState()
    {
        return GameData.Instance.IsDead;
    }
}
