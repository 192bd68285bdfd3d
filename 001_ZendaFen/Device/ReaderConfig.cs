public partial struct ReaderConfig
{
    public string ny;
    public uint ns;
    public int nt;
    public byte[] nz;
    public uint nu;
    public uint nv;
    public uint nw;
    public uint nx;
    public uint ob;
    public byte[] oa;
    public byte[] oc;

    public ReaderConfig(CardDetails details)
    {
        ny = details.DeviceName;
        ns = details.StatusFlags;
        nt = details.DescriptorLength;
        nz = details.Descriptor;
        nu = details.Version;
        nv = details.Port;
        nw = details.Protocol;
        nx = details.Model;
        oa = details.Info;
        ob = details.ScanMode;
        oc = details.MemoryDump;
    }
}
