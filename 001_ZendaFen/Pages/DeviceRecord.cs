global using DeviceRecord = DeviceSession;

public partial struct DeviceSession
{
    public string SerialNumber { get => DeviceName; set => DeviceName = value; }
}
