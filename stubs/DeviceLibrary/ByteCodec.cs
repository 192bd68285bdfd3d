// Stand-in for the device driver library (ByteCodec = EditorService = ReaderApi), answering from the simulated devices of ZENDAFEN_DEVICES.
global using EditorService = ByteCodec;
global using ReaderApi = ByteCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ZendaFen;

public static class ByteCodec
{
    private const int RegisterBlocks = 4;

    public static bool bzf(IntPtr handle)
    {
        lock (SimulatedDevices.Sync)
        {
            return SimulatedDevices.IsOpen(handle);
        }
    }

    public static int ahm(ref IntPtr handle, byte key)
    {
        lock (SimulatedDevices.Sync)
        {
            handle = SimulatedDevices.Open();
            return handle != IntPtr.Zero ? 1 : 0;
        }
    }

    public static int ahn(ref IntPtr handle, byte key)
    {
        lock (SimulatedDevices.Sync)
        {
            bool wasOpen = SimulatedDevices.IsOpen(handle);
            SimulatedDevices.Close(ref handle);
            return wasOpen ? 1 : 0;
        }
    }

    public static int ahm(ref IntPtr handle)
    {
        lock (SimulatedDevices.Sync)
        {
            return SimulatedDevices.Rescan();
        }
    }

    public static int IsReaderReady(byte key)
    {
        lock (SimulatedDevices.Sync)
        {
            return SimulatedDevices.DriverInstalled && SimulatedDevices.Owner.Length == 0 && SimulatedDevices.Devices.Count != 0 ? 1 : 0;
        }
    }

    public static int ahm(byte[] buffer, byte key)
    {
        string status;
        lock (SimulatedDevices.Sync)
        {
            status = !SimulatedDevices.DriverInstalled ? "Device driver not installed"
                : SimulatedDevices.Owner.Length != 0 ? "Device in use by another application"
                : SimulatedDevices.Devices.Count == 0 ? "No device connected"
                : "Device connected";
        }
        WriteText(buffer, status);
        return status == "Device connected" ? 1 : 0;
    }

    public static List<string> ListDevices(ref IntPtr handle, byte key)
    {
        lock (SimulatedDevices.Sync)
        {
            return SimulatedDevices.IsOpen(handle) ? SimulatedDevices.Devices.Select(d => d.Name).ToList() : new List<string>();
        }
    }

    public static int ahm(ref IntPtr handle, ref CardDetails details, byte key)
    {
        return ReadDetails(handle, ref details, -1);
    }

    public static int ahm(ref IntPtr handle, ref CardDetails details, byte category, byte key)
    {
        return ReadDetails(handle, ref details, category);
    }

    public static int ahm(ref IntPtr handle, ref DeviceSession session, byte category, byte key)
    {
        session.Details.DeviceName = session.DeviceName;
        ReadDetails(handle, ref session.Details, category);
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = OpenDevice(handle, session.DeviceName);
            if (device == null)
            {
                session.Values = new int[0];
                session.RawData = new byte[0];
                session.RawLength = 0;
                return 0;
            }
            session.Values = device.Integers("values");
            session.Build = device.Number("build");
            session.PrimaryValue = device.Number("version");
            session.SecondaryValue = device.Number("hardware");
            session.Mode = device.Has("readermode") ? device.Number("readermode") : 255u;
            session.State = device.Number("state");
            byte[] label = Encoding.ASCII.GetBytes(device.Text("label"));
            session.RawData = new byte[] { 181, (byte)label.Length }.Concat(label).ToArray();
            session.RawLength = session.RawData.Length;
            return 1;
        }
    }

    public static int bq(ref IntPtr handle, ref ReaderConfig config, byte key)
    {
        CardDetails details = new CardDetails { DeviceName = config.DeviceName };
        int result = ReadDetails(handle, ref details, -1);
        config = new ReaderConfig(details);
        return result;
    }

    public static int bq(ref IntPtr handle, ref ReaderConfig config, byte category, byte key)
    {
        CardDetails details = new CardDetails { DeviceName = config.DeviceName };
        int result = ReadDetails(handle, ref details, category);
        config = new ReaderConfig(details);
        return result;
    }

    public static bool bq(ref XmlSearchState search, byte key)
    {
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = SimulatedDevices.Find(search.Name);
            search.Description = device == null ? string.Empty : device.Text("description");
            return search.Description.Length != 0;
        }
    }

    public static uint dl_ReaderGetSerialNumber(ref IntPtr handle, string name, IntPtr buffer, byte key)
    {
        return WriteRegisters(handle, name, buffer, "antenna");
    }

    public static uint DLfc_ReaderGetSerialNumber(ref IntPtr handle, string name, IntPtr buffer, byte key)
    {
        return WriteRegisters(handle, name, buffer, "area");
    }

    public static byte GetReaderMode(ref IntPtr handle, string name, byte key)
    {
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = OpenDevice(handle, name);
            return device != null && device.Has("readermode") ? (byte)device.Number("readermode") : (byte)255;
        }
    }

    public static int SetReaderMode(ref IntPtr handle, string name, byte mode, byte key)
    {
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = OpenDevice(handle, name);
            if (device == null || !device.Has("readermode") || mode > 1)
            {
                return 0;
            }
            device.Set("readermode", mode.ToString());
            return 1;
        }
    }

    public static int ResetReaderMode(ref IntPtr handle, string name, byte key)
    {
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = OpenDevice(handle, name);
            if (device == null || !device.Has("readermode"))
            {
                return 0;
            }
            device.Set("readermode", device.Number("defaultmode").ToString());
            return 1;
        }
    }

    public static int ahm(ref IntPtr handle, byte[] packet, ref DeviceSession session, byte key)
    {
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = OpenDevice(handle, session.DeviceName);
            if (device == null || !device.Has("option"))
            {
                return 0;
            }
            if (packet[0] >= 1 && packet[0] <= 3)
            {
                device.Set("option", new[] { 0, 3, 1, 2 }[packet[0]].ToString());
            }
            packet[1] = (byte)device.Number("option");
            packet[packet.Length - 1] = (byte)device.Number("locked");
            return 1;
        }
    }

    public static int ReadConfiguration(ref IntPtr handle, ref EditorState state, byte type)
    {
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = OpenDevice(handle, state.ReaderName);
            int[] values = device == null ? new int[0] : device.Integers("config" + type);
            if (values.Length < 3)
            {
                return 0;
            }
            state.OperationMode = (byte)values[0];
            state.EncryptionConfig = (byte)values[1];
            state.AuthenticationType = (byte)values[2];
            return 1;
        }
    }

    public static int WriteConfiguration(ref IntPtr handle, ref EditorState state, byte type)
    {
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = OpenDevice(handle, state.ReaderName);
            if (device == null || !device.Has("config" + type))
            {
                return 0;
            }
            device.Set("config" + type, state.OperationMode + " " + state.EncryptionConfig + " " + state.AuthenticationType);
            return 1;
        }
    }

    public static int WriteFirmware(ref IntPtr handle, string deviceName, byte[] data, int offset, int count, byte key)
    {
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = OpenDevice(handle, deviceName);
            if (device == null || data == null || offset < 0 || count <= 0 || offset + count > data.Length
                || offset != (offset == 0 ? 0 : (int)device.Number("received")))
            {
                return 0;
            }
            device.Set("received", (offset + count).ToString());
            if (offset + count == data.Length)
            {
                uint sum = data.Aggregate(0u, (total, b) => unchecked(total * 31u + b));
                device.Set("build", (sum % 100000u).ToString());
                device.Set("received", "0");
            }
            return 1;
        }
    }

    public static int ahm(string product, string module, ref uint licenseFlag, byte key)
    {
        licenseFlag = 0u;
        return 0;
    }

    public static int ReadPlatformInfo(byte[] buffer, byte key)
    {
        Version version = Environment.OSVersion.Version;
        string name = !OperatingSystem.IsWindows() ? RuntimeInformation.OSDescription
            : version.Major >= 10 ? (version.Build >= 22000 ? "Windows 11" : "Windows 10")
            : version.Minor == 3 ? "Windows 8.1"
            : version.Minor == 2 ? "Windows 8"
            : version.Minor == 1 ? "Windows 7"
            : version.Major == 6 ? "Windows Vista"
            : "Windows XP";
        if (OperatingSystem.IsWindows())
        {
            name += " " + Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "InstallationType", string.Empty);
        }
        return WriteText(buffer, name + " " + RuntimeInformation.OSArchitecture + " " + version);
    }

    public static int Decode(ref LookupRecord record, byte key)
    {
        string[] parts = SimulatedDevices.Global("component." + record.Code).Split('|');
        record.Name = parts[0].Trim();
        record.Detail = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        return record.Name.Length != 0 ? 1 : 0;
    }

    public static int Decode(ref EncodedPayload payload, byte[] buffer, byte key)
    {
        byte[] text;
        try
        {
            text = Convert.FromBase64String((payload.Content ?? string.Empty).Trim());
        }
        catch (FormatException)
        {
            text = new byte[0];
        }
        int length = Math.Min(text.Length, buffer.Length - 1);
        Array.Copy(text, buffer, length);
        Array.Clear(buffer, length, buffer.Length - length);
        return length;
    }

    public static int bq(ref IntPtr handle, byte key) => ahm(ref handle, key);

    public static int br(ref IntPtr handle, byte key) => ahn(ref handle, key);

    public static int bq(byte key) => IsReaderReady(key);

    public static int ahm(byte key) => IsReaderReady(key);

    public static int bq(byte[] buffer, byte key) => ahm(buffer, key);

    public static int bq(ref IntPtr handle, ref DeviceSession session, byte category, byte key) => ahm(ref handle, ref session, category, key);

    public static uint ahm(ref IntPtr handle, string name, IntPtr buffer, byte key) => dl_ReaderGetSerialNumber(ref handle, name, buffer, key);

    public static uint ahn(ref IntPtr handle, string name, IntPtr buffer, byte key) => DLfc_ReaderGetSerialNumber(ref handle, name, buffer, key);

    public static byte ahm(ref IntPtr handle, string name, byte key) => GetReaderMode(ref handle, name, key);

    public static int bzh(ref IntPtr handle, string name, byte mode, byte key) => SetReaderMode(ref handle, name, mode, key);

    public static int bzi(ref IntPtr handle, string name, byte key) => ResetReaderMode(ref handle, name, key);

    public static int ahn(byte[] buffer, byte key) => ReadPlatformInfo(buffer, key);

    private static SimulatedDevice OpenDevice(IntPtr handle, string name)
    {
        return SimulatedDevices.IsOpen(handle) ? SimulatedDevices.Find(name) : null;
    }

    private static int ReadDetails(IntPtr handle, ref CardDetails details, int category)
    {
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = OpenDevice(handle, details.DeviceName);
            details.StatusFlags = device == null ? 0u : device.Number("flags");
            details.Descriptor = device == null || (details.StatusFlags & 0x210u) != 0 ? new byte[0] : device.Bytes("descriptor");
            details.DescriptorLength = details.Descriptor.Length;
            if (device == null)
            {
                return 0;
            }
            details.Version = device.Number("version");
            details.Port = device.Number("port");
            details.Protocol = device.Number("protocol");
            details.Model = device.Number("model");
            details.Speed = device.Number("speed");
            details.Time = device.Number("time");
            if (category < 0)
            {
                return 1;
            }
            details.Info = device.Bytes("info");
            details.ScanMode = device.Number("scan");
            byte[] memory = device.Bytes("memory" + category);
            details.MemoryDump = new byte[Math.Max(452, memory.Length)];
            Array.Copy(memory, details.MemoryDump, memory.Length);
            return memory.Length != 0 ? 1 : 0;
        }
    }

    private static uint WriteRegisters(IntPtr handle, string name, IntPtr buffer, string prefix)
    {
        byte[][] blocks;
        lock (SimulatedDevices.Sync)
        {
            SimulatedDevice device = OpenDevice(handle, name);
            blocks = Enumerable.Range(1, RegisterBlocks)
                .Select(i => device == null ? new byte[0] : device.Bytes(prefix + i))
                .Where(b => b.Length != 0).ToArray();
        }
        int size = Marshal.SizeOf<S_623_REGISTER_SETTINGS>();
        for (int i = 0; i < RegisterBlocks; i++)
        {
            S_623_REGISTER_SETTINGS settings = new S_623_REGISTER_SETTINGS { m_pbBuffer = new byte[size - 8] };
            settings.m_Antenna_Count = (uint)blocks.Length;
            if (i < blocks.Length)
            {
                settings.m_dwBufSize = (uint)Math.Min(blocks[i].Length, settings.m_pbBuffer.Length);
                Array.Copy(blocks[i], settings.m_pbBuffer, (int)settings.m_dwBufSize);
            }
            Marshal.StructureToPtr(settings, IntPtr.Add(buffer, i * size), false);
        }
        return blocks.Length != 0 ? 1u : 0u;
    }

    private static int WriteText(byte[] buffer, string text)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        int length = Math.Min(bytes.Length, buffer.Length - 1);
        Array.Copy(bytes, buffer, length);
        Array.Clear(buffer, length, buffer.Length - length);
        return length;
    }
}
