using UnityEngine;

public static class FloatExtension
{
    /// <summary>
    /// Seconds as zero-padded fields joined by separator, the last fields being minutes and
    /// seconds (three fields add hours): 100.4 with 2 fields gives "01:40". Below zero shows zero;
    /// fractionDigits adds that many digits of the second, and roundUp rounds the seconds up.
    /// </summary>
    public static string GetTimeTypeString(this float seconds, int fields, string separator, int fractionDigits, bool roundUp)
    {
        float value = Mathf.Max(seconds, 0);
        int whole = roundUp ? (int)System.Math.Ceiling(value) : Mathf.FloorToInt(value);
        int[] parts = { whole / 3600, whole / 60 % 60, whole % 60 };
        if (fields < 3)
        {
            parts[1] += parts[0] * 60;
        }
        string text = "";
        for (int i = 3 - Mathf.Clamp(fields, 1, 3); i < 3; i++)
        {
            text += (text.Length > 0 ? separator : "") + parts[i].ToString("00");
        }
        if (fractionDigits > 0)
        {
            text += (value - whole).ToString("F" + fractionDigits).Substring(1);
        }
        return text;
    }

    public static bool FloatEquleZero(this float value)
    {
        return Mathf.Abs(value) < 0.0001f;
    }
}
