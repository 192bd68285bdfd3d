public static class MessageText
{
    public static string ModeOneToolTip()
    {
        return string.Empty;
    }

    public static string ModeZeroToolTip()
    {
        return string.Empty;
    }

    public static string NOT_AVAILABLE()
    {
        return string.Empty;
    }

    public static string NOT_SUPPORT()
    {
        return string.Empty;
    }

    public static string anp()
    {
        return string.Empty;
    }

    public static string antennaString()
    {
        return string.Empty;
    }

    public static string emptyString()
    {
        return string.Empty;
    }

    public static string fg()
    {
        return string.Empty;
    }

    public static string fo()
    {
        return string.Empty;
    }

    public static string fq()
    {
        return string.Empty;
    }

    public static string gu()
    {
        return string.Empty;
    }

    public static string gx()
    {
        return string.Empty;
    }

    public static string gy()
    {
        return string.Empty;
    }

    public static string gz()
    {
        return string.Empty;
    }

    public static string ha()
    {
        return string.Empty;
    }

    public static string inUseString()
    {
        return string.Empty;
    }

    public static string jc()
    {
        return string.Empty;
    }

    public static string jd()
    {
        return string.Empty;
    }

    public static string notReadyString()
    {
        return string.Empty;
    }
}
