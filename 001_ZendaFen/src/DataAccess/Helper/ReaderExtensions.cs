/*
 * Opens PC/SC readers and sends commands or APDUs to them. Each send picks a path from the
 * reader's connection mode: a normal transmit when connected to a card, or a CCID escape control
 * call when connected directly.
 */
using HidGlobal.OK.Readers;
using HidGlobal.OK.Readers.AViatoR.Components;
using HidGlobal.OK.Readers.Components;
using System.Linq;

public static class ReaderExtensions
{
    public static System.Collections.Generic.IReadOnlyList<byte> TransmitApdu(this ISmartCardReader reader, IApduCommand command)
    {
        var response = reader.Transmit(command.GetBytes().ToArray());

        return response;
    }

    public static ISmartCardReader OpenReader(string pcscReaderName)
    {
        var reader = new SmartCardReader(pcscReaderName);

        // A reader that is already connected is returned without reconnecting.
        if(!reader.IsConnected)
        {
            var readerState = ContextHandler.Instance.GetReaderState(reader.PcscReaderName, ReaderStates.Unaware);

            // A nonzero ATR length means a card answered reset, so a shared connection with any
            // protocol is used. With no card present, a direct connection still lets escape
            // commands reach the reader itself.
            if (readerState.AtrLength > 0)
            {
                reader.Connect(ReaderSharingMode.Shared, Protocol.Any);
            }
            else
            {
                reader.ConnectDirect();
            }
        }

        return reader;
    }

    public static string TransmitCommand(this ISmartCardReader reader, string controlString)
    {
        // A direct connection has no card to transmit to, so the command is sent as an
        // IOCTL_CCID_ESCAPE control call instead.
        var response = reader.ConnectionMode != ReaderSharingMode.Direct ? reader.Transmit(controlString) : reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, controlString);

        return response;
    }

    public static System.Collections.Generic.IReadOnlyList<byte> TransmitApduWithControl(this ISmartCardReader reader, IApduCommand command)
    {
        // APDUs follow the same rule, sent as raw bytes through the escape control code when the
        // connection is direct.
        var response = reader.ConnectionMode != ReaderSharingMode.Direct ? reader.TransmitApdu(command) : reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, command.GetBytes().ToArray());

        return response;
    }

    /// <summary>
    /// Calls the ApplySettings command
    /// </summary>
    public static string ApplyReaderSettings(this ISmartCardReader reader)
    {
        var reg = new ReaderConfigurationControl();
        // The command goes through TransmitCommand, so it works in both shared and direct
        // connection modes.
        return reader.TransmitCommand(reg.ApplySettings.GetApdu);
    }

    /// <summary>
    /// Calls the RestoreFactoryDefault command
    /// </summary>
    public static string RestoreReaderDefaults(this ISmartCardReader reader)
    {
        var reg = new ReaderConfigurationControl();
        return reader.TransmitCommand(reg.RestoreFactoryDefaults.GetApdu);
    }
}
