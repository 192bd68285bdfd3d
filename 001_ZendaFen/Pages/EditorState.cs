public struct EditorState
{
    public string ReaderName;
    public byte OperationMode;
    public byte EncryptionConfig;
    public byte AuthenticationType;
}
