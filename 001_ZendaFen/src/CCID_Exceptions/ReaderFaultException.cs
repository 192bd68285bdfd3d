/// <summary>
/// What can I say, it's an exception
/// </summary>
public sealed class ReaderFaultException : ReaderSettingsException
{
}
