// Starts, pauses and resumes a run of the runner, which itself is not part of this code.
/// <summary>
/// 游戏流程控制
/// </summary>
public class GameController : MonoSingletonBase<GameController>
{
    /// <summary>
    /// 开始跑酷：新的一局数据，玩家激活，不暂停
    /// </summary>
    public void StartRun()
    {
        GameData.Instance.Reset();
        GameTime.Instance.TimeScale = 1;
        PlayerController.Instance.gameObject.SetActive(true);
    }

    public void Pause()
    {
        GameData.Instance.IsPause = true;
        GameTime.Instance.TimeScale = 0;
    }

    public void Resume()
    {
        GameData.Instance.IsPause = false;
        GameTime.Instance.TimeScale = 1;
    }
}
