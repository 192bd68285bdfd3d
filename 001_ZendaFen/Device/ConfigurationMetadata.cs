public partial class ConfigurationMetadata
{
    public string DeviceName;
    public uint StatusFlags;
    public int DescriptorLength;
    public byte[] Descriptor = new byte[0];
    public uint Version;
    public uint Port;
    public uint Protocol;
    public uint Model;
    public uint Speed;
    public uint Time;
    public byte[] Info = new byte[0];
    public uint ScanMode;
    public byte[] MemoryDump = new byte[0];
}
