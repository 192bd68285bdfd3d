global using ContactlessCommonConfig = ContactlessSettings;
global using Iso14443TypeAConfig = Iso14443TypeAProperties;
global using TypeBSettings = ContactlessTypeBSettings;

using System.Collections.Generic;
using HidGlobal.OK.Readers.AViatoR;
using HidGlobal.OK.Readers.Components;

public sealed partial class ContactlessSettings
{
    public void setEmdSuppression(string response) => SetEmdSuppression(response);

    public void setSleepModeDetection(string response) => SetSleepModeCardDetection(response);

    public void setSleepModePollingFrequency(string response) => SetSleepModePollingFrequency(response);

    public void setPollingSearchOrderApdu(string response) => SetPollingSearchOrders(okReader.ContactlessCommon.PollingSearchOrder.TranslateGetResponse(response));

    public bool IsSleepModeCardDetectionEnabled() => GetSleepModeCardDetectionEnabled();

    public bool IsEmdSuppressionEnabled() => GetEmdSuppressionEnabled();

    public List<PollingSearchOrder> PollingSearchOrders() => GetPollingSearchOrders();
}

public sealed partial class Iso14443TypeAProperties
{
    public override string EnableMode
    {
        get
        {
            return GetEnableText();
        }
        set
        {
            SetEnableText(value);
        }
    }

    public void BaudRateName(string response) => SetRxTxBaudRateText(response);

    public void MifareKeyCacheMode(string response) => SetMifareKeyCacheText(response);

    public void MifarePreferredMode(string response) => SetMifarePreferredText(response);

    public bool IsMifareKeyCacheEnabled() => GetMifareKeyCache();

    public bool IsMifarePreferred() => GetMifarePreferred();

    public BaudRate BaudRate() => GetRxTxBaudRate();
}

public sealed partial class ContactlessTypeBSettings
{
    public void SetRxTxBaudRateText(string response) => BaudRateName = response;

    public BaudRate GetRxTxBaudRate() => BaudRate;
}
