using System;
using System.IO;
using System.Windows;

public static class ConfigReader
{
    public static string ConfigPath
    {
        get { return Path.Combine(AppContext.BaseDirectory, "ZendaFen.ini"); }
    }

    public static void ShowWarning(string message, string caption)
    {
        WriteLog(caption, message);
        MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
    }

    public static bool SettingEquals(string key, string expected)
    {
        if (!File.Exists(ConfigPath))
        {
            return false;
        }
        foreach (string line in File.ReadAllLines(ConfigPath))
        {
            int separator = line.IndexOf('=');
            if (separator > 0 && string.Equals(line.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
            {
                return string.Equals(line.Substring(separator + 1).Trim(), expected, StringComparison.OrdinalIgnoreCase);
            }
        }
        return false;
    }

    public static void WriteLog(string category, string message)
    {
        Logger.Write(message, category, string.Empty);
    }
}
