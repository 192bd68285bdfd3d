public partial struct EncodedPayload
{
    public string Content;
    public string Extra;
}
