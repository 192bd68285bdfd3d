public partial struct DeviceSession
{
    public string my { get => DeviceName; set => DeviceName = value; }

    public uint mx => State;

    public byte[] ni => RawData;

    public int[] na => Values;

    public uint nb => Build;

    public uint nc => PrimaryValue;

    public uint nd => SecondaryValue;

    public uint ne => Mode;

    public int nf => RawLength;

    public ReaderConfig np => new ReaderConfig(Details);

    public uint mz, ng, nh, nj, nk, nl, nm, nn, no;
}
