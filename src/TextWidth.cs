using UnityEngine.UI;

/// <summary>
/// Fits a text into a label width: a text that is too wide is cut and ends with "...". Widths are
/// reckoned from the label's font size: a wide (CJK, full-width) character takes the full size,
/// any other character half of it.
/// </summary>
public static class TextWidth
{
    private const string Suffix = "...";

    public static string StripLengthWithSuffix(string text, Text label, int maxWidth)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        int fontSize = label.fontSize;
        if (Width(text, fontSize) <= maxWidth)
        {
            return text;
        }
        int room = maxWidth - Width(Suffix, fontSize);
        int used = 0;
        int length = 0;
        while (length < text.Length && used + CharWidth(text[length], fontSize) <= room)
        {
            used += CharWidth(text[length], fontSize);
            length++;
        }
        return text.Substring(0, length) + Suffix;
    }

    private static int Width(string text, int fontSize)
    {
        int width = 0;
        foreach (char c in text)
        {
            width += CharWidth(c, fontSize);
        }
        return width;
    }

    private static int CharWidth(char c, int fontSize)
    {
        bool wide = (c >= '\u2E80' && c <= '\uD7FF') || (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFF00' && c <= '\uFF60');
        return wide ? fontSize : (fontSize + 1) / 2;
    }
}
