public static class Messages
{
    public static string ComponentMissing()
    {
        return "A required component (KbwToCcidSwitchApi) is missing. Please reinstall ZendaFen.";
    }

    public static string DescriptionNotFound()
    {
        return "Description not found";
    }

    public static string ErrorCaption()
    {
        return "ZendaFen error";
    }

    public static string FirstLibraryMissing()
    {
        return "The device library OKDeviceApi.dll is missing. Please reinstall ZendaFen.";
    }

    public static string NoneDescription()
    {
        return "None";
    }

    public static string NotAvailable()
    {
        return "Not available";
    }

    public static string SecondLibraryMissing()
    {
        return "The reader library OKReaderApi.dll is missing. Please reinstall ZendaFen.";
    }

    public static string UnexpectedError()
    {
        return "An unexpected error occurred. ZendaFen will close.";
    }

    public static string UpdateFailed()
    {
        return "Firmware update failed";
    }

    public static string UpdateFinished()
    {
        return "Firmware update finished";
    }

    public static string CollapseMenu()
    {
        return "Collapse the menu";
    }

    public static string ExpandMenu()
    {
        return "Expand the menu";
    }

    public static string DeviceReady()
    {
        return "Device ready";
    }

    public static string DeviceInUse()
    {
        return "Device in use";
    }

    public static string TooManyDevices()
    {
        return "More than 20 devices are connected. Only the first 20 are listed.";
    }

    public static string DeviceNotReady()
    {
        return "Device not ready";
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
}
