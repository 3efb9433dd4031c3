/// <summary>
/// buff作用结束的标识
/// </summary>
public enum BuffEffectEnum
{
}
