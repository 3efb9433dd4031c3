/*
 * Forwards an event id straight to PhoneSdk's Analytics.OnEvent.
 */
using PhoneSdk;

/// <summary>
/// 统计事件
/// </summary>
public class TalkingDataControl
{
    public static void OnEvent(int id)
    {
        Analytics.OnEvent(id);
    }
}
