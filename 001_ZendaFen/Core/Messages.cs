public static class Messages
{
    public static string ComponentMissing()
    {
        return string.Empty;
    }

    public static string DescriptionNotFound()
    {
        return string.Empty;
    }

    public static string ErrorCaption()
    {
        return string.Empty;
    }

    public static string FirstLibraryMissing()
    {
        return string.Empty;
    }

    public static string NoneDescription()
    {
        return string.Empty;
    }

    public static string NotAvailable()
    {
        return string.Empty;
    }

    public static string SecondLibraryMissing()
    {
        return string.Empty;
    }

    public static string UnexpectedError()
    {
        return string.Empty;
    }

    public static string acm()
    {
        return string.Empty;
    }

    public static string acn()
    {
        return string.Empty;
    }

    public static string bza()
    {
        return string.Empty;
    }

    public static string xz()
    {
        return string.Empty;
    }

    public static string yh()
    {
        return string.Empty;
    }

    public static string yj()
    {
        return string.Empty;
    }

    public static string zn()
    {
        return string.Empty;
    }

    public static string zq()
    {
        return string.Empty;
    }

    public static string zr()
    {
        return string.Empty;
    }

    public static string zs()
    {
        return string.Empty;
    }

    public static string zt()
    {
        return string.Empty;
    }
}
