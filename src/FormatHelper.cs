using System.Globalization;

/// <summary>
/// Number texts for the Vietnamese (dot grouping, decimal comma) and Chinese (万, 亿) formats.
/// </summary>
public static class FormatHelper
{
    private static readonly NumberFormatInfo Vietnam = new NumberFormatInfo { NumberGroupSeparator = ".", NumberDecimalSeparator = "," };

    public static string GetVietnamNumberFormat(int num)
    {
        return num.ToString("#,0", Vietnam);
    }

    public static string GetChineseNumberFormat(int num)
    {
        return num.ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 9999 gives "9.999", 12340 gives "12,34K", 1234567 gives "1,23Tr".
    /// </summary>
    public static string FormatTo999VN(int num)
    {
        if (num >= 1000000)
            return (num / 1000000D).ToString("0.##", Vietnam) + "Tr";
        if (num >= 10000)
            return (num / 1000D).ToString("0.##", Vietnam) + "K";

        return GetVietnamNumberFormat(num);
    }

    /// <summary>
    /// 9999 gives "9999", 12340 gives "1.23万", 123456789 gives "1.23亿".
    /// </summary>
    public static string FormatTo999CH(int num)
    {
        if (num >= 100000000)
            return (num / 100000000D).ToString("0.##", CultureInfo.InvariantCulture) + "亿";
        if (num >= 10000)
            return (num / 10000D).ToString("0.##", CultureInfo.InvariantCulture) + "万";

        return num.ToString(CultureInfo.InvariantCulture);
    }
}
