public partial struct ReaderConfig
{
    public string DeviceName;
    public uint StatusFlags;
    public int DescriptorLength;
    public byte[] Descriptor;
    public uint Version;
    public uint Port;
    public uint Protocol;
    public uint Model;
    public uint ScanMode;
    public byte[] Info;
    public byte[] MemoryDump;

    public ReaderConfig(CardDetails details)
    {
        DeviceName = details.DeviceName;
        StatusFlags = details.StatusFlags;
        DescriptorLength = details.DescriptorLength;
        Descriptor = details.Descriptor;
        Version = details.Version;
        Port = details.Port;
        Protocol = details.Protocol;
        Model = details.Model;
        Info = details.Info;
        ScanMode = details.ScanMode;
        MemoryDump = details.MemoryDump;
    }
}
