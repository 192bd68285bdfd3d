public static class MessageText
{
    public static string ModeOneToolTip()
    {
        return "Automatic mode";
    }

    public static string ModeZeroToolTip()
    {
        return "Manual mode";
    }

    public static string NOT_AVAILABLE()
    {
        return "Not available";
    }

    public static string NOT_SUPPORT()
    {
        return "Not supported";
    }

    public static string anp()
    {
        return "Device ready";
    }

    public static string antennaString()
    {
        return "No antenna information";
    }

    public static string emptyString()
    {
        return string.Empty;
    }

    public static string fg()
    {
        return "Device in use";
    }

    public static string fo()
    {
        return "More than 20 devices are connected. Only the first 20 are listed.";
    }

    public static string fq()
    {
        return "Device not ready";
    }

    public static string gu()
    {
        return "ZendaFen";
    }

    public static string gx()
    {
        return "Device driver not installed";
    }

    public static string gy()
    {
        return "Device connected";
    }

    public static string gz()
    {
        return "Device in use by another application";
    }

    public static string ha()
    {
        return "No device connected";
    }

    public static string inUseString()
    {
        return "Device in use";
    }

    public static string jc()
    {
        return "Collapse the menu";
    }

    public static string jd()
    {
        return "Expand the menu";
    }

    public static string notReadyString()
    {
        return "Device not ready";
    }
}
