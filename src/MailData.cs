/// <summary>
/// 邮件
/// </summary>
public class MailData
{
}
