public partial class ConfigurationMetadata
{
    public string mj;
    public uint mb;
    public int mc;
    public byte[] mk = new byte[0];
    public uint md;
    public uint me;
    public uint mf;
    public uint mg;
    public uint mh;
    public uint mi;
    public byte[] ml = new byte[0];
    public uint mm;
    public byte[] mn = new byte[0];
}
