using System.Diagnostics;
using HidGlobal.OK.Readers.AViatoR.Components;
using HidGlobal.OK.Readers.Components;

public sealed partial class Iso14443TypeAProperties : ConfigurableItem, IConfigurable
{
    private string rxTxBaudRateText;
    private string mifareKeyCacheText;
    private string mifarePreferredText;

    private readonly Iso14443TypeAConfiguration configuration =
        new Iso14443TypeAConfiguration();

    /// <summary>
    /// Method to return the value to the caller.
    /// </summary>
    public string GetRxTxBaudRateText()
    {
        return this.rxTxBaudRateText;
    }

    /// <summary>
    /// Method to set the value.
    /// </summary>
    /// <param name="value">The value to set</param>
    public void SetRxTxBaudRateText(string value)
    {
        this.rxTxBaudRateText = value;
        SetRxTxBaudRate(this.configuration.RxTxBaudRate.TranslateGetResponse(value));
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BaudRate rxTxBaudRate;

    /// <summary>
    /// Method to return the value to the caller.
    /// </summary>
    public BaudRate GetRxTxBaudRate()
    {
        return this.rxTxBaudRate;
    }

    /// <summary>
    /// Method to set the value.
    /// </summary>
    /// <param name="value">The value to set</param>
    public void SetRxTxBaudRate(BaudRate value)
    {
        this.rxTxBaudRate = value;
    }


    /// <summary>
    /// Method to return the value to the caller.
    /// </summary>
    public override string GetEnableText()
    {
        return this.enableMode;
    }

    /// <summary>
    /// Method to set the value.
    /// </summary>
    /// <param name="value">The value to set</param>
    public override void SetEnableText(string value)
    {
        this.enableMode = value;
        SetEnabled(this.configuration.Enable.TranslateGetResponse(value));
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool mifareKeyCache;

    /// <summary>
    /// Method to return the value to the caller.
    /// </summary>
    public string GetMifareKeyCacheText()
    {
        return this.mifareKeyCacheText;
    }

    /// <summary>
    /// Method to set the value.
    /// </summary>
    /// <param name="value">The value to set</param>
    public void SetMifareKeyCacheText(string value)
    {
        this.mifareKeyCacheText = value;
        SetMifareKeyCacheFlag(this.configuration.MifareKeyCache.TranslateGetResponse(value));

        string flag = GetMifareKeyCacheFlag();
        if (flag == StringTable.qp(-1287354962))
        {
            SetMifareKeyCache(true);
        }
        else if (flag == StringTable.qp(-1287355187))
        {
            SetMifareKeyCache(false);
        }
    }

    /// <summary>
    /// Method to return the value to the caller.
    /// </summary>
    public bool GetMifareKeyCache()
    {
        return this.mifareKeyCache;
    }

    /// <summary>
    /// Method to set the value.
    /// </summary>
    /// <param name="value">The value to set</param>
    public void SetMifareKeyCache(bool value)
    {
        this.mifareKeyCache = value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string mifareKeyCacheFlag;

    /// <summary>
    /// Method to return the value to the caller.
    /// </summary>
    public string GetMifareKeyCacheFlag()
    {
        return this.mifareKeyCacheFlag;
    }

    /// <summary>
    /// Method to set the value.
    /// </summary>
    /// <param name="value">The value to set</param>
    public void SetMifareKeyCacheFlag(string value)
    {
        this.mifareKeyCacheFlag = value;
    }

    /// <summary>
    /// Method to return the value to the caller.
    /// </summary>
    public string GetMifarePreferredText()
    {
        return this.mifarePreferredText;
    }

    /// <summary>
    /// Method to set the value.
    /// </summary>
    /// <param name="value">The value to set</param>
    public void SetMifarePreferredText(string value)
    {
        this.mifarePreferredText = value;
        SetMifarePreferredFlag(this.configuration.MifarePreferred.TranslateGetResponse(value));

        string flag = GetMifarePreferredFlag();
        if (flag == StringTable.qp(-1287354962))
        {
            SetMifarePreferred(true);
        }
        else if (flag == StringTable.qp(-1287355187))
        {
            SetMifarePreferred(false);
        }
    }

    /// <summary>
    /// Method to return the value to the caller.
    /// </summary>
    public bool GetMifarePreferred()
    {
        return this.mifarePreferred;
    }

    /// <summary>
    /// Method to set the value.
    /// </summary>
    /// <param name="value">The value to set</param>
    public void SetMifarePreferred(bool value)
    {
        this.mifarePreferred = value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool mifarePreferred;

    /// <summary>
    /// Method to return the value to the caller.
    /// </summary>
    public string GetMifarePreferredFlag()
    {
        return this.mifarePreferredFlag;
    }

    /// <summary>
    /// Method to set the value.
    /// </summary>
    /// <param name="value">The value to set</param>
    public void SetMifarePreferredFlag(string value)
    {
        this.mifarePreferredFlag = value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string mifarePreferredFlag;
}
