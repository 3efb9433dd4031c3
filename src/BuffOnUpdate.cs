/// <summary>
/// buff每帧更新
/// </summary>
public delegate void BuffOnUpdate();
