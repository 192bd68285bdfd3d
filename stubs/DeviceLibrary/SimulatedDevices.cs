// Stand-in for the device driver library: the simulated devices' state, read from the file named by ZENDAFEN_DEVICES.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

internal sealed class SimulatedDevice
{
    public string Name;
    public readonly Dictionary<string, string> Keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public string Text(string key)
    {
        string value;
        return Keys.TryGetValue(key, out value) ? value : string.Empty;
    }

    public bool Has(string key)
    {
        return Keys.ContainsKey(key);
    }

    public uint Number(string key)
    {
        string value = Text(key);
        if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
        {
            return uint.Parse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }
        uint number;
        return uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : 0u;
    }

    public byte[] Bytes(string key)
    {
        return Text(key).Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(b => byte.Parse(b, NumberStyles.HexNumber, CultureInfo.InvariantCulture)).ToArray();
    }

    public int[] Integers(string key)
    {
        return Text(key).Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(v => int.Parse(v, CultureInfo.InvariantCulture)).ToArray();
    }

    public void Set(string key, string value)
    {
        Keys[key] = value;
    }
}

internal static class SimulatedDevices
{
    private static readonly object sync = new object();
    private static readonly HashSet<long> openHandles = new HashSet<long>();
    private static readonly Dictionary<string, string> globals = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    private static readonly List<SimulatedDevice> devices = new List<SimulatedDevice>();
    private static string loadedPath;
    private static DateTime loadedStamp;
    private static long nextHandle = 0x5A46;

    public static object Sync
    {
        get { return sync; }
    }

    public static string FilePath
    {
        get { return Environment.GetEnvironmentVariable("ZENDAFEN_DEVICES"); }
    }

    public static bool DriverInstalled
    {
        get
        {
            Load(false);
            return loadedPath != null && !string.Equals(Global("driver"), "absent", StringComparison.OrdinalIgnoreCase);
        }
    }

    public static string Owner
    {
        get { return Global("owner"); }
    }

    public static List<SimulatedDevice> Devices
    {
        get
        {
            Load(false);
            return devices;
        }
    }

    public static string Global(string key)
    {
        Load(false);
        string value;
        return globals.TryGetValue(key, out value) ? value : string.Empty;
    }

    public static SimulatedDevice Find(string nameOrSerial)
    {
        if (string.IsNullOrEmpty(nameOrSerial))
        {
            return null;
        }
        string wanted = nameOrSerial.TrimEnd('\0');
        return Devices.FirstOrDefault(d => d.Name == wanted || d.Text("serial") == wanted);
    }

    public static IntPtr Open()
    {
        if (!DriverInstalled || Owner.Length != 0 || devices.Count == 0)
        {
            return IntPtr.Zero;
        }
        long handle = nextHandle++;
        openHandles.Add(handle);
        return new IntPtr(handle);
    }

    public static bool IsOpen(IntPtr handle)
    {
        return handle != IntPtr.Zero && openHandles.Contains(handle.ToInt64()) && DriverInstalled && devices.Count != 0;
    }

    public static void Close(ref IntPtr handle)
    {
        openHandles.Remove(handle.ToInt64());
        handle = IntPtr.Zero;
    }

    public static int Rescan()
    {
        Load(true);
        return devices.Count;
    }

    private static void Load(bool checkStamp)
    {
        string path = FilePath;
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            loadedPath = null;
            globals.Clear();
            devices.Clear();
            return;
        }
        DateTime stamp = File.GetLastWriteTimeUtc(path);
        if (path == loadedPath && (!checkStamp || stamp == loadedStamp))
        {
            return;
        }
        globals.Clear();
        devices.Clear();
        SimulatedDevice current = null;
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                current = new SimulatedDevice { Name = line.Substring(1, line.Length - 2).Trim() };
                devices.Add(current);
                continue;
            }
            int equals = line.IndexOf('=');
            if (equals < 0)
            {
                continue;
            }
            string key = line.Substring(0, equals).Trim();
            string value = line.Substring(equals + 1).Trim();
            if (current == null)
            {
                globals[key] = value;
            }
            else
            {
                current.Set(key, value);
            }
        }
        loadedPath = path;
        loadedStamp = stamp;
    }
}
