public static class EnvironmentCheck
{
    public static bool IsKioskOperationMode()
    {
        return ConfigReader.SettingEquals("KioskMode", "1");
    }
}
