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

    public static string SaveReaderMode()
    {
        return "Save the reader mode";
    }

    public static string WritePowerSetting()
    {
        return "Write the power setting";
    }

    public static string StartOption()
    {
        return "Start the selected option";
    }

    public static string Width()
    {
        return "Width";
    }

    public static string ExtraInformation()
    {
        return "Extra information";
    }

    public static string OptionOne()
    {
        return "Option one";
    }

    public static string Value()
    {
        return "Value";
    }

    public static string FirmwareVersion()
    {
        return "Firmware version";
    }

    public static string KeepReaderPowered()
    {
        return "Keep the reader powered in the working state";
    }

    public static string LetReaderIdle()
    {
        return "Let the reader idle in the working state";
    }

    public static string Protocol()
    {
        return "Protocol";
    }

    public static string Vendor()
    {
        return "Vendor";
    }

    public static string Created()
    {
        return "Created";
    }

    public static string Subtitle()
    {
        return "Subtitle";
    }

    public static string Value6()
    {
        return "Value 6";
    }

    public static string ShowHelp()
    {
        return "Show help for the controls";
    }

    public static string OptionTwo()
    {
        return "Option two";
    }

    public static string Value5()
    {
        return "Value 5";
    }

    public static string Description()
    {
        return "Description";
    }

    public static string OptionThree()
    {
        return "Option three";
    }

    public static string Code()
    {
        return "Code";
    }

    public static string ApplyStartupSetting()
    {
        return "Apply the startup setting";
    }

    public static string UseDefaultStartupSetting()
    {
        return "Use the default startup setting";
    }

    public static string DoNotStartWithWindows()
    {
        return "Do not start with Windows";
    }

    public static string StartWithWindows()
    {
        return "Start with Windows";
    }

    public static string RereadStartupSetting()
    {
        return "Re-read the startup setting";
    }

    public static string AutomaticMode()
    {
        return "Automatic mode";
    }

    public static string Path()
    {
        return "Path";
    }

    public static string ManualMode()
    {
        return "Manual mode";
    }

    public static string Modified()
    {
        return "Modified";
    }

    public static string CollapseMenu()
    {
        return "Collapse the menu";
    }

    public static string SerialNumber()
    {
        return "Serial number";
    }

    public static string Note()
    {
        return "Note";
    }

    public static string ProductName()
    {
        return "Product name";
    }

    public static string Owner()
    {
        return "Owner";
    }

    public static string Size()
    {
        return "Size";
    }

    public static string RereadPowerSetting()
    {
        return "Re-read the power setting";
    }

    public static string StopOption()
    {
        return "Stop the running option";
    }

    public static string ResetReaderMode()
    {
        return "Reset the reader mode";
    }

    public static string Value4()
    {
        return "Value 4";
    }

    public static string Title()
    {
        return "Title";
    }

    public static string Value2()
    {
        return "Value 2";
    }

    public static string Value3()
    {
        return "Value 3";
    }

    public static string CardData()
    {
        return "Card data";
    }

    public static string Height()
    {
        return "Height";
    }

    public static string ReaderName()
    {
        return "Reader name";
    }

    public static string DriverVersion()
    {
        return "Driver version";
    }

    public static string CaptionText()
    {
        return "Caption";
    }

    public static string CardDetails()
    {
        return "Card details";
    }

    public static string ReaderLocked()
    {
        return "The reader is locked: options cannot be changed.";
    }

    public static string NoReaderConnected()
    {
        return "No reader is connected.";
    }

    public static string Caption()
    {
        return "ZendaFen";
    }

    public static string StartupSettingSaved()
    {
        return "The startup setting was saved.";
    }
}
