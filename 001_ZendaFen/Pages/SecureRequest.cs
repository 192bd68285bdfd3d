public sealed class SecureRequest
{
}
