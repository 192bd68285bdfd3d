public partial struct XmlSearchState
{
    public string mu;
    public string mv;
}
