public interface IFrameworkHost
{
    bool TryGetPassword(out string password, SecureRequest request);
}
