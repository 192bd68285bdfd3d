/*
 * Reads and writes contactless protocol settings on a smart card reader by sending APDUs and
 * translating the replies. ContactlessTypeBSettings keeps the Type B baud rate and enable mode as
 * strings and turns each into a typed value with the Type B configuration's translators when it is
 * set. ReaderProtocolSettings builds a new protocol configuration on each call and sends its get
 * or set APDU. Get calls translate the reply, and set calls pass it to CheckResponse, which throws
 * the supplied ApplicationException on failure.
 */
using System;
using System.Diagnostics;
using HidGlobal.OK.Readers;
using HidGlobal.OK.Readers.AViatoR.Components;
using HidGlobal.OK.Readers.Components;

public sealed partial class ContactlessTypeBSettings : ConfigurableItem, IConfigurable
{
    private string currentIso14443TypeBRxTxBitrate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BaudRate currentIso14443TypeBRxTxBaudRate;

    /// <summary>
    /// A single Type B configuration instance, used only for its translators, so the string setters
    /// can parse values without talking to a reader.
    /// </summary>
    private readonly Iso14443TypeBConfiguration Iso14443TypeBConfiguration = new Iso14443TypeBConfiguration();

    public string BaudRateName
    {
        get
        {
            return currentIso14443TypeBRxTxBitrate;
        }
        set
        {
            currentIso14443TypeBRxTxBitrate = value;
            // Setting the name also overwrites BaudRate, but setting BaudRate directly does not
            // update the name, so the two can drift apart.
            BaudRate = Iso14443TypeBConfiguration.RxTxBaudRate.TranslateGetResponse(value);
        }
    }

    public BaudRate BaudRate
    {
        get
        {
            return currentIso14443TypeBRxTxBaudRate;
        }
        set
        {
            currentIso14443TypeBRxTxBaudRate = value;
        }
    }

    public override string EnableMode
    {
        get
        {
            return enableMode;
        }
        set
        {
            enableMode = value;
            // The raw string is kept for the getter, and Enabled is recomputed from it on every
            // assignment.
            Enabled = Iso14443TypeBConfiguration.Enable.TranslateGetResponse(value);
        }
    }
}

public sealed class ReaderProtocolSettings : ReaderCommandBase
{
    public bool GetMifarePreferred(ISmartCardReader reader)
    {
        MifarePreferred mifarePreferred = new Iso14443TypeAConfiguration().MifarePreferred;
        bool resut;
        // Sends the get APDU and translates the raw reply into a string that is then matched
        // against two known table values.
        string response = mifarePreferred.TranslateGetResponse(ReaderExtensions.TransmitCommand(reader, mifarePreferred.GetApdu));
        if (response == StringTable.Get(-1287354962))
        {
            resut = true;
        }
        else if (response == StringTable.Get(-1287355187))
        {
            resut = false;
        }
        else
        {
            // Any reply that matches neither value is treated as an error rather than defaulting
            // to false.
            throw new ApplicationException(StringTable.Get(-1287350985));
        }

        return resut;
    }

    public void SetMifarePreferred(ISmartCardReader reader, bool value)
    {
        MifarePreferred mifarePreferred = new Iso14443TypeAConfiguration().MifarePreferred;
        string response = ReaderExtensions.TransmitCommand(reader, mifarePreferred.SetApdu(value));
        // The exception object is always built but is thrown only if the reply fails the check.
        CheckResponse(response, new ApplicationException(StringTable.Get(-1287350791)));
    }

    public BaudRate GetIso14443ARxTxBaudRate(ISmartCardReader reader)
    {
        Iso14443TypeARxTxBaudRate rxTxBaudRate = new Iso14443TypeAConfiguration().RxTxBaudRate;
        BaudRate result = rxTxBaudRate.TranslateGetResponse(ReaderExtensions.TransmitCommand(reader, rxTxBaudRate.GetApdu));
        return result;
    }

    public void SetIso14443ARxTxBaudRate(ISmartCardReader reader, BaudRate configuration)
    {
        Iso14443TypeARxTxBaudRate rxTxBaudRate = new Iso14443TypeAConfiguration().RxTxBaudRate;
        string response = ReaderExtensions.TransmitCommand(reader, rxTxBaudRate.SetApdu(configuration));
        CheckResponse(response, new ApplicationException(StringTable.Get(-1287350877)));
    }

    public BaudRate GetIso14443BRxTxBaudRate(ISmartCardReader reader)
    {
        Iso14443TypeBRxTxBaudRate rxTxBaudRate = new Iso14443TypeBConfiguration().RxTxBaudRate;
        BaudRate result = rxTxBaudRate.TranslateGetResponse(ReaderExtensions.TransmitCommand(reader, rxTxBaudRate.GetApdu));
        return result;
    }

    public void SetIso14443BRxTxBaudRate(ISmartCardReader reader, BaudRate configuration)
    {
        Iso14443TypeBRxTxBaudRate rxTxBaudRate = new Iso14443TypeBConfiguration().RxTxBaudRate;
        string response = ReaderExtensions.TransmitCommand(reader, rxTxBaudRate.SetApdu(configuration));
        CheckResponse(response, new ApplicationException(StringTable.Get(-1287351187)));
    }

    public BaudRate GetFelicaRxTxBaudRate(ISmartCardReader reader)
    {
        FelicaRxTxBaudRate rxTxBaudRate = new FelicaConfiguration().RxTxBaudRate;
        BaudRate baudRate = rxTxBaudRate.TranslateGetResponse(ReaderExtensions.TransmitCommand(reader, rxTxBaudRate.GetApdu));
        // The FeliCa result always has its 106 flags cleared, whatever the reader reports, so
        // callers never see 106 enabled for FeliCa.
        baudRate.Rx106 = baudRate.Tx106 = false;
        return baudRate;
    }

    public void SetFelicaRxTxBaudRate(ISmartCardReader reader, BaudRate configuration)
    {
        FelicaRxTxBaudRate rxTxBaudRate = new FelicaConfiguration().RxTxBaudRate;
        string response = ReaderExtensions.TransmitCommand(reader, rxTxBaudRate.SetApdu(configuration));
        CheckResponse(response, new ApplicationException(StringTable.Get(-1287351265)));
    }

    private static void CheckResponse(string response, Exception exceptionToThrow)
    {
        // A reply passes only if it is non-null and both starts and ends with the expected table
        // strings; null fails the check instead of raising a NullReferenceException.
        if (!(response != null && response.StartsWith(StringTable.Get(-1287351246)) && response.EndsWith(StringTable.Get(-1287351093))))
        {
            throw exceptionToThrow;
        }
    }
}
