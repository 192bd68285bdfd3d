public interface IConfigurable
{
}

public abstract class ConfigurableItem
{
    protected string enableMode;

    protected string iu
    {
        get
        {
            return enableMode;
        }
        set
        {
            enableMode = value;
        }
    }

    public bool Enabled { get; set; }

    public virtual string EnableMode
    {
        get
        {
            return enableMode;
        }
        set
        {
            enableMode = value;
        }
    }

    public virtual string GetEnableText()
    {
        return EnableMode;
    }

    public virtual void SetEnableText(string text)
    {
        EnableMode = text;
    }

    public bool IsEnabled()
    {
        return Enabled;
    }

    protected void __nd6dc9a50e51460dc6cf87cf1(bool enabled)
    {
        Enabled = enabled;
    }
}

public abstract class ReaderCommandBase
{
}
