/*
 * loadTxt1 returns a Resources text asset's lines with \r stripped, so CRLF files split cleanly.
 * rectTransform is an extension shorthand for GetComponent<RectTransform>.
 */
using UnityEngine;

/// <summary>
/// 工具
/// </summary>
public static class MyTools
{
    /// <summary>
    /// 读取Resources下的文本，按行返回
    /// </summary>
    public static string[] loadTxt1(string name)
    {
        TextAsset txt = Resources.Load<TextAsset>(name);
        return txt.text.Replace("\r", string.Empty).Split('\n');
    }

    public static RectTransform rectTransform(this Transform t)
    {
        return t.GetComponent<RectTransform>();
    }
}
