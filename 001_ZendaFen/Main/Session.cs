public enum SessionMode
{
    Idle,
    Active
}

public abstract class SessionInfo
{
    public SessionMode Mode;

    public abstract void MarkActive();
}

public sealed class SessionTracker : SessionInfo
{
    public SessionTracker(SessionMode mode)
    {
        Mode = mode;
    }

    public override void MarkActive()
    {
        Mode = SessionMode.Active;
    }
}
