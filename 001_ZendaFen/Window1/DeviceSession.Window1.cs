public partial struct DeviceSession
{
    public ReaderConfig Config => new ReaderConfig(Details);

    public uint mz, ng, nh, nj, nk, nl, nm, nn, no;
}
