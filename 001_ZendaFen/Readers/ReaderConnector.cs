using System.Linq;
using HidGlobal.OK.Readers;

public static class ReaderConnector
{
    public static bool IsConnected(string readerName)
    {
        return !string.IsNullOrEmpty(readerName) && ContextHandler.Instance.ListReaders().Any(name => name.Contains(readerName));
    }

    public static ISmartCardReader Connect(IContextHandler contextHandler, string readerName)
    {
        string pcscName = contextHandler.ListReaders().FirstOrDefault(name => name.Contains(readerName)) ?? readerName;
        return ReaderExtensions.OpenReader(pcscName);
    }
}

public struct ReaderDescriptor
{
    public string readerName;
}

public enum DeviceKind
{
    SmartCard,
    Keyboard
}
