/// <summary>
/// Resolves a string from a login window view. When the view is an IFrameworkHost and
/// TryGetPassword succeeds for the stored request, it returns that text; in every other case it
/// returns null.
/// </summary>
public sealed class ViewStringResolver : ValueResolver<string>
{
    private SecureRequest request;

    public ViewStringResolver(SecureRequest request) : base(new App.Options.LoginWindow())
    {
        this.request = request;
    }

    protected override string ResolveValue()
    {
        string result;
        string text = null;
        bool flag = this.View is IFrameworkHost && (this.View as IFrameworkHost).TryGetPassword(out text, this.request);

        if (flag)
        {
            result = text;
        }
        else
        {
            result = null;
        }

        return result;
    }
}
