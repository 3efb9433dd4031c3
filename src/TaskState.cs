/// <summary>
/// 任务板状态
/// </summary>
public enum TaskState
{
    /// <summary>
    /// Declaration order sets the ints, from NoTask 0 to Defeat 5.
    /// </summary>
    NoTask,
    FirstEnterGameRefreshTask,
    NormalRefeshTask,
    Runnig,
    Succeed,
    Defeat,
}
