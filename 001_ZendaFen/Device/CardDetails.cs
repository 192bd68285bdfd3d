public partial struct CardDetails
{
    public string DeviceName;
    public uint StatusFlags;
    public int DescriptorLength;
    public byte[] Descriptor;
    public uint Version;
    public uint Port;
    public uint Protocol;
    public uint Model;
    public uint Speed;
    public uint Time;
    public byte[] Info;
    public uint ScanMode;
    public byte[] MemoryDump;
}
