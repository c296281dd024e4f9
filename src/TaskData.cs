/// <summary>
/// Stand-in for the game's task table (not the real class), read from
/// Resources/Data/TaskData.csv. Task ids start at 1: row = id - 1.
/// </summary>
public class TaskData : SingletonBase<TaskData>
{
    private readonly CsvTable table = new CsvTable("TaskData");

    public string GetTaskIcon(int taskId)
    {
        return table.GetString(taskId - 1, "Icon");
    }
}
