public partial struct DeviceSession
{
    public string DeviceName;
    public int[] Values;
    public uint Build;
    public uint PrimaryValue;
    public uint SecondaryValue;
    public uint Mode;
    public uint State;
    public byte[] RawData;
    public int RawLength;
    public CardDetails Details;
}
