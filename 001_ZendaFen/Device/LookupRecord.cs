public partial struct LookupRecord
{
    public string Code;
    public string Name;
    public string Detail;
}
