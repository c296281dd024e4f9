/// <summary>
/// The task table, read from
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
