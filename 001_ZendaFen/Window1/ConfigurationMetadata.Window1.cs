public partial class ConfigurationMetadata
{
    public uint bv { get => mb; set => mb = value; }

    public int bw { get => mc; set => mc = value; }

    public uint bx { get => md; set => md = value; }

    public uint bz { get => me; set => me = value; }

    public uint ca { get => mf; set => mf = value; }

    public uint cb { get => mg; set => mg = value; }

    public uint cf { get => mm; set => mm = value; }

    public string cc { get => mj; set => mj = value; }

    public byte[] cd { get => mk; set => mk = value; }

    public byte[] ce { get => ml; set => ml = value; }

    public byte[] cg { get => mn; set => mn = value; }

    public int off { get => mc; set => mc = value; }

    public uint check { get => md; set => md = value; }

    public uint ioport { get => me; set => me = value; }

    public uint rfid_function_enable { get => mb; set => mb = value; }

    public uint eModel { get => mg; set => mg = value; }

    public uint internaltimer { get => mm; set => mm = value; }

    public uint total_readerport { get => mf; set => mf = value; }

    public byte[] com_readername { get => mk; set => mk = value; }

    public byte[] ic_info { get => ml; set => ml = value; }

    public string reader_name { get => mj; set => mj = value; }

    public byte[] ic_type => mn;

    public byte[] antennaTypes => mn;
}
