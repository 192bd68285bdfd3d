public static class EnvironmentCheck
{
    public static bool IsKioskOperationMode()
    {
        return ConfigReader.byh("KioskMode", "1");
    }

    public static bool bqt() => IsKioskOperationMode();
}
