public partial struct XmlSearchState
{
    public string Name;
    public string Description;
}
