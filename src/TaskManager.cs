/// <summary>
/// The task manager: only the task being shown.
/// </summary>
public class TaskManager : SingletonBase<TaskManager>
{
    public int CurrentTaskId = 1;
}
