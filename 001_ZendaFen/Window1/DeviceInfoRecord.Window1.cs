public sealed partial class DeviceInfoRecord
{
    public byte[] iUIDSizeMaX => KeyA ??= new byte[64];

    public byte[] iUIDSize => KeyB ??= new byte[64];

    public byte[] iUID => KeyC ??= new byte[64];

    public byte[] iIC_S => KeyD ??= new byte[64];

    public byte[] iIC_M => KeyE ??= new byte[64];

    public byte[] iIC => KeyF ??= new byte[64];

    public uint em, et, eu, ew, ex, ey, ez, fa, fb;
}
