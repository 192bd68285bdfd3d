using System.Globalization;
using System.Text;

public static class HexFormatter
{
    public static string ToHex(string number)
    {
        return int.Parse(number, CultureInfo.InvariantCulture).ToString("X", CultureInfo.InvariantCulture);
    }

    public static string ToHex(byte[] data)
    {
        StringBuilder text = new StringBuilder(data.Length * 2);
        foreach (byte value in data)
        {
            text.Append(value.ToString("X2", CultureInfo.InvariantCulture));
        }
        return text.ToString();
    }
}
