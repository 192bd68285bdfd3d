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
        ny = details.nt;
        ns = details.nl;
        nt = details.nm;
        nz = details.nu;
        nu = details.nn;
        nv = details.no;
        nw = details.np;
        nx = details.nq;
        oa = details.nv;
        ob = details.nw;
        oc = details.nx;
    }
}
