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

    public static string DeviceReady()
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

    public static string TooManyDevices()
    {
        return "More than 20 devices are connected. Only the first 20 are listed.";
    }

    public static string Caption()
    {
        return "ZendaFen";
    }

    public static string DriverNotInstalled()
    {
        return "Device driver not installed";
    }

    public static string DeviceConnected()
    {
        return "Device connected";
    }

    public static string DeviceInUseByOtherApplication()
    {
        return "Device in use by another application";
    }

    public static string NoDeviceConnected()
    {
        return "No device connected";
    }

    public static string inUseString()
    {
        return "Device in use";
    }

    public static string CollapseMenu()
    {
        return "Collapse the menu";
    }

    public static string ExpandMenu()
    {
        return "Expand the menu";
    }

    public static string notReadyString()
    {
        return "Device not ready";
    }
}
