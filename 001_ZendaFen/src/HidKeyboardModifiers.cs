namespace ZendaFen.Utilities
{
    public enum HidKeyboardModifiers
    {
    }
}
