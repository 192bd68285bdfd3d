using System;
using System.Collections.Generic;

public sealed partial class Profile
{
    public List<DeviceInfoRecord> Items = new List<DeviceInfoRecord>();

    private string layout = string.Empty;

    public List<string> ReadDeviceNames(ref IntPtr handle, byte key)
    {
        List<string> names = ByteCodec.ListDevices(ref handle, key);
        layout = string.Join(Environment.NewLine, names);
        return names;
    }

    public string GetDeviceListText()
    {
        return layout;
    }

    public static bool IsSupportedDevice(string name)
    {
        return name != null && (name.Contains(StringTable.qp(-1287325648)) || name.Contains(StringTable.qp(-1287354169))
            || name.Contains(StringTable.qp(-1287354201)) || name.Contains(StringTable.qp(-1287354537))
            || name.Contains(StringTable.qp(-1287354617)) || name.Contains(StringTable.qp(-1287354570))
            || name.Contains(StringTable.qp(-1287354395)) || name.Contains(StringTable.qp(-1287354474))
            || name.Contains(StringTable.qp(-1287354811)) || name.Contains(StringTable.qp(-1287354762))
            || name.Contains(StringTable.qp(-1287354863)) || name.Contains(StringTable.qp(-1287354121))
            || name.Contains(StringTable.qp(-1287345307)));
    }
}
