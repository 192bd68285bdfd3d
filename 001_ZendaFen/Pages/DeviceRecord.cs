global using DeviceRecord = DeviceSession;

public partial struct DeviceSession
{
    public string SerialNumber { get => vh; set => vh = value; }
}
