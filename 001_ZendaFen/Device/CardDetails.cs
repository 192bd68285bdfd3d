global using bj = CardDetails;

public partial struct CardDetails
{
    public string nt;
    public uint nl;
    public int nm;
    public byte[] nu;
    public uint nn;
    public uint no;
    public uint np;
    public uint nq;
    public uint nr;
    public uint ns;
    public byte[] nv;
    public uint nw;
    public byte[] nx;
}
