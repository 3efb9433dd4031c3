/// <summary>
/// 任务信息是否在显示
/// </summary>
public enum TaskInfoState
{
    NoDisPlay,
    DisPlay,
}
