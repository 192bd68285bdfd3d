using System;

public enum SessionMode
{
    Idle,
    Active
}

public abstract class SessionInfo
{
    public SessionMode Mode;
    public DateTime LastActivity;

    public abstract void arr();
}

public sealed class SessionTracker : SessionInfo
{
    public SessionTracker(SessionMode mode)
    {
        Mode = mode;
        LastActivity = DateTime.Now;
    }

    public override void arr()
    {
        Mode = SessionMode.Active;
        LastActivity = DateTime.Now;
    }
}
