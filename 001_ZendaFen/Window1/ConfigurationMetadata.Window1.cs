public partial class ConfigurationMetadata
{
    public uint bv { get => StatusFlags; set => StatusFlags = value; }

    public int bw { get => DescriptorLength; set => DescriptorLength = value; }

    public uint bx { get => Version; set => Version = value; }

    public uint bz { get => Port; set => Port = value; }

    public uint ca { get => Protocol; set => Protocol = value; }

    public uint cb { get => Model; set => Model = value; }

    public uint cf { get => ScanMode; set => ScanMode = value; }

    public string cc { get => DeviceName; set => DeviceName = value; }

    public byte[] cd { get => Descriptor; set => Descriptor = value; }

    public byte[] ce { get => Info; set => Info = value; }

    public byte[] cg { get => MemoryDump; set => MemoryDump = value; }

    public int off { get => DescriptorLength; set => DescriptorLength = value; }

    public uint check { get => Version; set => Version = value; }

    public uint ioport { get => Port; set => Port = value; }

    public uint rfid_function_enable { get => StatusFlags; set => StatusFlags = value; }

    public uint eModel { get => Model; set => Model = value; }

    public uint internaltimer { get => ScanMode; set => ScanMode = value; }

    public uint total_readerport { get => Protocol; set => Protocol = value; }

    public byte[] com_readername { get => Descriptor; set => Descriptor = value; }

    public byte[] ic_info { get => Info; set => Info = value; }

    public string reader_name { get => DeviceName; set => DeviceName = value; }

    public byte[] ic_type => MemoryDump;

    public byte[] antennaTypes => MemoryDump;
}
