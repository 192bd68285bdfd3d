public sealed class DefaultReaderSettings : ReaderSettingsException
{
    public DefaultReaderSettings() { }
}
