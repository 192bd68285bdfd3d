public static class Hex
{
    public static string ConvertToHex(string value) => HexFormatter.ToHex(value);
}
