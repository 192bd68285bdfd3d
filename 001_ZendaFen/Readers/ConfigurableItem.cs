public interface IConfigurable
{
}

public abstract class ConfigurableItem
{
    protected string enableMode;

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

    protected void SetEnabled(bool enabled)
    {
        Enabled = enabled;
    }
}

public abstract class ReaderCommandBase
{
}
