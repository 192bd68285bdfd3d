using System;
using System.IO;
using System.Windows;

public static partial class Logger
{
    private static readonly object sync = new object();

    public static string LogPath
    {
        get { return Path.Combine(AppContext.BaseDirectory, "ZendaFen.log"); }
    }

    public static void Write(string message, string category, string method)
    {
        Append(string.Join(" | ", category, method, message));
    }

    public static void Write(string message, string argument, string detail, string location, string method, bool entering)
    {
        Append(string.Join(" | ", entering ? "Enter" : "Exit", location, method, message, argument, detail));
    }

    public static void Write(string message, string argument, string detail, string extra1, string extra2, string location, string method, bool entering)
    {
        Append(string.Join(" | ", entering ? "Enter" : "Exit", location, method, message, argument, detail, extra1, extra2));
    }

    public static void ShowMessage(string message, string caption, string method)
    {
        Write(message, caption, method);
        MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
    }

    public static void oh(string message, string category, string method) => Write(message, category, method);

    public static void oh(string message, string argument, string detail, string location, string method, bool entering) => Write(message, argument, detail, location, method, entering);

    public static void od(string message, string category, string method) => Write(message, category, method);

    public static void od(string message, string argument, string detail, string location, string method, bool entering) => Write(message, argument, detail, location, method, entering);

    public static void DeviceDebugging(string message, string category, string method) => Write(message, category, method);

    public static void DeviceDebugging(string message, string argument, string detail, string location, string method, bool entering) => Write(message, argument, detail, location, method, entering);

    public static void Record_Log(string message, string category, string method) => Write(message, category, method);

    public static void Record_Log(string message, string argument, string detail, string location, string method, bool entering) => Write(message, argument, detail, location, method, entering);

    public static void Record_Log(string message, string argument, string detail, string extra1, string extra2, string location, string method, bool entering) => Write(message, argument, detail, extra1, extra2, location, method, entering);

    private static void Append(string line)
    {
        lock (sync)
        {
            File.AppendAllText(LogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + line + Environment.NewLine);
        }
    }
}

public static class Diagnostics2
{
    public static void Log(string message, string category, string method) => Logger.Write(message, category, method);

    public static void Log(string message, string argument, string detail, string location, string method, bool entering) => Logger.Write(message, argument, detail, location, method, entering);

    public static void oh(string message, string category, string method) => Logger.Write(message, category, method);

    public static void oh(string message, string argument, string detail, string location, string method, bool entering) => Logger.Write(message, argument, detail, location, method, entering);

    public static void oh(string message, string argument, string detail, string extra1, string extra2, string location, string method, bool entering) => Logger.Write(message, argument, detail, extra1, extra2, location, method, entering);
}
