/// <summary>
/// Stand-in for the game's task manager (not the real class): only the task being shown.
/// </summary>
public class TaskManager : SingletonBase<TaskManager>
{
    public int CurrentTaskId = 1;
}
