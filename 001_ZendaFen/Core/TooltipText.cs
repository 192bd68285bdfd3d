public static class TooltipText
{
    public static string AddFormatTooltip()
    {
        return "Add the selected format to the active list";
    }

    public static string AddOrder()
    {
        return "Add the selected card type to the search order";
    }

    public static string ApplySettings()
    {
        return "Write all settings to the reader";
    }

    public static string ApplyTooltip()
    {
        return "Read the settings from the reader";
    }

    public static string AvailableFormatsTooltip()
    {
        return "Formats that can be added";
    }

    public static string AvailableOrders()
    {
        return "Card types that can be added to the search order";
    }

    public static string ConfirmTooltip()
    {
        return "Write the settings to the reader";
    }

    public static string DefaultOrderTooltip()
    {
        return "Restore the default format order";
    }

    public static string FirstModeTooltip()
    {
        return "Mode 0";
    }

    public static string FlagEditorFlags()
    {
        return "State flags reported by the device";
    }

    public static string InstallerBrowse()
    {
        return "Choose the firmware file";
    }

    public static string InstallerStart()
    {
        return "Write the firmware to the selected device";
    }

    public static string KeyEntryInput()
    {
        return "Keys typed by the selected device appear here";
    }

    public static string KeyEntryStatus()
    {
        return "State of the selected device";
    }

    public static string LevelFourTooltip()
    {
        return "Encryption level 4";
    }

    public static string LevelOneTooltip()
    {
        return "Encryption level 1";
    }

    public static string LevelTwoTooltip()
    {
        return "Encryption level 2";
    }

    public static string MatchOffTooltip()
    {
        return "Turn matching off";
    }

    public static string MatchOnTooltip()
    {
        return "Turn matching on";
    }

    public static string MessageBoxReaderNotConnected()
    {
        return "The reader is not connected.";
    }

    public static string MessageBoxTitleIDReaderError()
    {
        return "Reader error";
    }

    public static string MoveDown()
    {
        return "Move the selected entry down";
    }

    public static string MoveDownTooltip()
    {
        return "Move the selected entry down";
    }

    public static string MoveUp()
    {
        return "Move the selected entry up";
    }

    public static string MoveUpTooltip()
    {
        return "Move the selected entry up";
    }

    public static string RemoveFormatTooltip()
    {
        return "Remove the selected format from the active list";
    }

    public static string RemoveOrder()
    {
        return "Remove the selected card type from the search order";
    }

    public static string RestoreDefaults()
    {
        return "Restore the factory defaults of the reader";
    }

    public static string RestoreDisabled()
    {
        return "Restore the reader's factory defaults and show them on the form";
    }

    public static string RestoreTooltip()
    {
        return "Fill in the default settings";
    }

    public static string SaveDisabled()
    {
        return "Write the changed common contactless settings to the reader and apply them";
    }

    public static string SecondModeTooltip()
    {
        return "Mode 1";
    }

    public static string Unavailable()
    {
        return "Not available";
    }

    public static string aac()
    {
        return "Save the reader mode";
    }

    public static string aaf()
    {
        return "Write the power setting";
    }

    public static string aah()
    {
        return "Start the selected option";
    }

    public static string aak()
    {
        return "Width";
    }

    public static string aao()
    {
        return "Extra information";
    }

    public static string aap()
    {
        return "Option one";
    }

    public static string aat()
    {
        return "Value";
    }

    public static string aaz()
    {
        return "Firmware version";
    }

    public static string aba()
    {
        return "Keep the reader powered in the working state";
    }

    public static string abe()
    {
        return "Let the reader idle in the working state";
    }

    public static string abf()
    {
        return "Protocol";
    }

    public static string abh()
    {
        return "Vendor";
    }

    public static string abp()
    {
        return "Created";
    }

    public static string abq()
    {
        return "Subtitle";
    }

    public static string abr()
    {
        return "Value 6";
    }

    public static string abs()
    {
        return "Show help for the controls";
    }

    public static string abt()
    {
        return "Option two";
    }

    public static string abu()
    {
        return "Option one";
    }

    public static string abv()
    {
        return "Value 5";
    }

    public static string abx()
    {
        return "Description";
    }

    public static string abz()
    {
        return "Option two";
    }

    public static string aca()
    {
        return "Option three";
    }

    public static string acb()
    {
        return "Description";
    }

    public static string acc()
    {
        return "Code";
    }

    public static string acd()
    {
        return "Apply the startup setting";
    }

    public static string ace()
    {
        return "Use the default startup setting";
    }

    public static string acf()
    {
        return "Do not start with Windows";
    }

    public static string acg()
    {
        return "Start with Windows";
    }

    public static string ach()
    {
        return "Re-read the startup setting";
    }

    public static string aci()
    {
        return "Automatic mode";
    }

    public static string acj()
    {
        return "Path";
    }

    public static string ack()
    {
        return "Manual mode";
    }

    public static string acl()
    {
        return "Modified";
    }

    public static string acm()
    {
        return "Collapse the menu";
    }

    public static string aco()
    {
        return "Serial number";
    }

    public static string acp()
    {
        return "Note";
    }

    public static string acy()
    {
        return "Product name";
    }

    public static string ada()
    {
        return "Owner";
    }

    public static string adb()
    {
        return "Size";
    }

    public static string adp()
    {
        return "Re-read the power setting";
    }

    public static string adr()
    {
        return "Stop the running option";
    }

    public static string adu()
    {
        return "Reset the reader mode";
    }

    public static string adv()
    {
        return "Value";
    }

    public static string adx()
    {
        return "Value 4";
    }

    public static string aea()
    {
        return "Title";
    }

    public static string aeb()
    {
        return "Value 2";
    }

    public static string aec()
    {
        return "Value 3";
    }

    public static string aed()
    {
        return "Title";
    }

    public static string aei()
    {
        return "Card data";
    }

    public static string aeq()
    {
        return "Height";
    }

    public static string aes()
    {
        return "Reader name";
    }

    public static string aet()
    {
        return "Driver version";
    }

    public static string aeu()
    {
        return "Caption";
    }

    public static string aev()
    {
        return "Card details";
    }

    public static string yb()
    {
        return "The reader is locked: options cannot be changed.";
    }

    public static string yi()
    {
        return "No reader is connected.";
    }

    public static string zn()
    {
        return "ZendaFen";
    }

    public static string zo()
    {
        return "The startup setting was saved.";
    }
}
