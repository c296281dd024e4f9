/// <summary>
/// The run clock: the runner's own time scale,
/// apart from Unity's Time.timeScale.
/// </summary>
public class GameTime : SingletonBase<GameTime>
{
    public float TimeScale = 1;
}
