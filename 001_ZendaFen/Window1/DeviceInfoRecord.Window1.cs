public sealed partial class DeviceInfoRecord
{
    public string el { get => ProductName; set => ProductName = value; }

    public string readername => ProductName;

    public ref ConfigurationMetadata fc => ref Metadata;

    public ref ConfigurationMetadata st_system => ref Metadata;

    public ref ConfigurationMetadata sensorInfo => ref Metadata;

    public uint antennaMode => Metadata.eModel;

    public uint ek { get => State; set => State = value; }

    public byte[] ev { get => RawData; set => RawData = value; }

    public byte[] blockContent => RawData;

    public int es { get => RawLength; set => RawLength = value; }

    public int blockReceived => RawLength;

    public int[] en { get => Values; set => Values = value; }

    public int[] com_ver => Values;

    public uint eo { get => Build; set => Build = value; }

    public uint time => Build;

    public uint ep { get => PrimaryValue; set => PrimaryValue = value; }

    public uint off { get => PrimaryValue; set => PrimaryValue = value; }

    public uint eq { get => SecondaryValue; set => SecondaryValue = value; }

    public uint com_advanced => SecondaryValue;

    public uint er { get => Mode; set => Mode = value; }

    public uint com_speed => Mode;

    public string st_number => SerialNumber;

    public byte[] iUIDSizeMaX => KeyA ??= new byte[64];

    public byte[] iUIDSize => KeyB ??= new byte[64];

    public byte[] iUID => KeyC ??= new byte[64];

    public byte[] iIC_S => KeyD ??= new byte[64];

    public byte[] iIC_M => KeyE ??= new byte[64];

    public byte[] iIC => KeyF ??= new byte[64];

    public uint em, et, eu, ew, ex, ey, ez, fa, fb;
}
