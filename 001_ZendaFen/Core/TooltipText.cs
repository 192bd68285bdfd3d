public static class TooltipText
{
    public static string AddFormatTooltip()
    {
        return string.Empty;
    }

    public static string AddOrder()
    {
        return string.Empty;
    }

    public static string ApplySettings()
    {
        return string.Empty;
    }

    public static string ApplyTooltip()
    {
        return string.Empty;
    }

    public static string AvailableFormatsTooltip()
    {
        return string.Empty;
    }

    public static string AvailableOrders()
    {
        return string.Empty;
    }

    public static string ConfirmTooltip()
    {
        return string.Empty;
    }

    public static string DefaultOrderTooltip()
    {
        return string.Empty;
    }

    public static string FirstModeTooltip()
    {
        return string.Empty;
    }

    public static string LevelFourTooltip()
    {
        return string.Empty;
    }

    public static string LevelOneTooltip()
    {
        return string.Empty;
    }

    public static string LevelTwoTooltip()
    {
        return string.Empty;
    }

    public static string MatchOffTooltip()
    {
        return string.Empty;
    }

    public static string MatchOnTooltip()
    {
        return string.Empty;
    }

    public static string MessageBoxReaderNotConnected()
    {
        return string.Empty;
    }

    public static string MessageBoxTitleIDReaderError()
    {
        return string.Empty;
    }

    public static string MoveDown()
    {
        return string.Empty;
    }

    public static string MoveDownTooltip()
    {
        return string.Empty;
    }

    public static string MoveUp()
    {
        return string.Empty;
    }

    public static string MoveUpTooltip()
    {
        return string.Empty;
    }

    public static string RemoveFormatTooltip()
    {
        return string.Empty;
    }

    public static string RemoveOrder()
    {
        return string.Empty;
    }

    public static string RestoreDefaults()
    {
        return string.Empty;
    }

    public static string RestoreDisabled()
    {
        return string.Empty;
    }

    public static string RestoreTooltip()
    {
        return string.Empty;
    }

    public static string SaveDisabled()
    {
        return string.Empty;
    }

    public static string SecondModeTooltip()
    {
        return string.Empty;
    }

    public static string Unavailable()
    {
        return string.Empty;
    }

    public static string aac()
    {
        return string.Empty;
    }

    public static string aaf()
    {
        return string.Empty;
    }

    public static string aah()
    {
        return string.Empty;
    }

    public static string aak()
    {
        return string.Empty;
    }

    public static string aao()
    {
        return string.Empty;
    }

    public static string aap()
    {
        return string.Empty;
    }

    public static string aat()
    {
        return string.Empty;
    }

    public static string aaz()
    {
        return string.Empty;
    }

    public static string aba()
    {
        return string.Empty;
    }

    public static string abe()
    {
        return string.Empty;
    }

    public static string abf()
    {
        return string.Empty;
    }

    public static string abh()
    {
        return string.Empty;
    }

    public static string abp()
    {
        return string.Empty;
    }

    public static string abq()
    {
        return string.Empty;
    }

    public static string abr()
    {
        return string.Empty;
    }

    public static string abs()
    {
        return string.Empty;
    }

    public static string abt()
    {
        return string.Empty;
    }

    public static string abu()
    {
        return string.Empty;
    }

    public static string abv()
    {
        return string.Empty;
    }

    public static string abx()
    {
        return string.Empty;
    }

    public static string abz()
    {
        return string.Empty;
    }

    public static string aca()
    {
        return string.Empty;
    }

    public static string acb()
    {
        return string.Empty;
    }

    public static string acc()
    {
        return string.Empty;
    }

    public static string acd()
    {
        return string.Empty;
    }

    public static string ace()
    {
        return string.Empty;
    }

    public static string acf()
    {
        return string.Empty;
    }

    public static string acg()
    {
        return string.Empty;
    }

    public static string ach()
    {
        return string.Empty;
    }

    public static string aci()
    {
        return string.Empty;
    }

    public static string acj()
    {
        return string.Empty;
    }

    public static string ack()
    {
        return string.Empty;
    }

    public static string acl()
    {
        return string.Empty;
    }

    public static string acm()
    {
        return string.Empty;
    }

    public static string aco()
    {
        return string.Empty;
    }

    public static string acp()
    {
        return string.Empty;
    }

    public static string acy()
    {
        return string.Empty;
    }

    public static string ada()
    {
        return string.Empty;
    }

    public static string adb()
    {
        return string.Empty;
    }

    public static string adp()
    {
        return string.Empty;
    }

    public static string adr()
    {
        return string.Empty;
    }

    public static string adu()
    {
        return string.Empty;
    }

    public static string adv()
    {
        return string.Empty;
    }

    public static string adx()
    {
        return string.Empty;
    }

    public static string aea()
    {
        return string.Empty;
    }

    public static string aeb()
    {
        return string.Empty;
    }

    public static string aec()
    {
        return string.Empty;
    }

    public static string aed()
    {
        return string.Empty;
    }

    public static string aei()
    {
        return string.Empty;
    }

    public static string aeq()
    {
        return string.Empty;
    }

    public static string aes()
    {
        return string.Empty;
    }

    public static string aet()
    {
        return string.Empty;
    }

    public static string aeu()
    {
        return string.Empty;
    }

    public static string aev()
    {
        return string.Empty;
    }

    public static string yb()
    {
        return string.Empty;
    }

    public static string yi()
    {
        return string.Empty;
    }

    public static string zn()
    {
        return string.Empty;
    }

    public static string zo()
    {
        return string.Empty;
    }
}
