public abstract class ValueResolver<T>
{
    protected ValueResolver(IWindow view)
    {
        this.View = view;
    }

    protected IWindow View { get; }

    protected abstract T ResolveValue();
}
