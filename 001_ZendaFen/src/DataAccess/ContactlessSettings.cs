/*
 * Keeps contactless reader settings in two forms: the raw strings read from an OK5422 reader and
 * the values translated from them. The setters for sleep-mode card detection, EMD suppression and
 * sleep-mode polling frequency each store the raw string, translate it with TranslateGetResponse
 * on the shared okReader object, and store the result in a companion field. The card detection and
 * EMD suppression setters also turn the translated code into a boolean flag. Setting the raw
 * string is the way to update all three related fields together; calling a code or flag setter
 * directly changes only that one field.
 */
using HidGlobal.OK.Readers.AViatoR;
using HidGlobal.OK.Readers.Components;
using System;
using System.Collections.Generic;

public sealed partial class ContactlessSettings
{
    // Contactless Common
    protected String SleepModePollingFrequency;

    protected String SleepModeCardDetection;

    protected String EmdSuppression;

    protected String UnusedSetting;

    private string sleepModeCardDetectionCode;

    private bool sleepModeCardDetectionEnabled;

    private PollingFrequency pollingRF;

    private string emdSuppressionCode;

    private bool isCollisionDetection;

    private List<PollingSearchOrder> pollingRFSearchOrders;

    /// <summary>
    /// Used by every raw-string setter to translate reader responses, so all translations go
    /// through the same configuration object.
    /// </summary>
    readonly OK5422ContactlessSlotConfiguration okReader = new OK5422ContactlessSlotConfiguration();

    public string GetSleepModeCardDetection()
    {
        return SleepModeCardDetection;
    }

    public void SetSleepModeCardDetection(String sleepModeCardDetection)
    {
        this.SleepModeCardDetection = sleepModeCardDetection;
        // The translated code is stored first because the switch below reads it back through the
        // getter rather than from a local value.
        SetSleepModeCardDetectionCode(okReader.ContactlessCommon.SleepModeCardDetection.TranslateGetResponse(sleepModeCardDetection));

        string sleepModeCode = GetSleepModeCardDetectionCode();
        // Only the two WSID constants change the enabled flag. Any other code, including an
        // unrecognized one, leaves the previous flag value in place.
        switch (sleepModeCode)
        {
            case ConstantStrings.WSID_NO:
                SetSleepModeCardDetectionEnabled(true);
                break;
            case ConstantStrings.WSID_YES:
                SetSleepModeCardDetectionEnabled(false);
                break;
            default:
                break;
        }
    }

    public string GetSleepModeCardDetectionCode()
    {
        return sleepModeCardDetectionCode;
    }


    public void SetSleepModeCardDetectionCode(string sleepModeCardDetectionCode)
    {
        this.sleepModeCardDetectionCode = sleepModeCardDetectionCode;
    }

    public bool GetSleepModeCardDetectionEnabled()
    {
        return sleepModeCardDetectionEnabled;
    }


    public void SetSleepModeCardDetectionEnabled(bool sleepMode)
    {
        this.sleepModeCardDetectionEnabled = sleepMode;
    }

    public string GetEmdSuppression()
    {
        return EmdSuppression;
    }

    public void SetEmdSuppression(string emdSuppression)
    {
        this.EmdSuppression = emdSuppression;
        // Follows the same order as the card detection setter: store the raw string, translate it,
        // then derive the flag from the stored code.
        SetEmdSuppressionCode(okReader.ContactlessCommon.EmdSuppression.TranslateGetResponse(emdSuppression));

        string isCollsionDetection = GetEmdSuppressionCode();
        // Any code other than the two WSID constants leaves the EMD suppression flag unchanged.
        switch (isCollsionDetection)
        {
            case ConstantStrings.WSID_NO:
                SetEmdSuppressionEnabled(true);
                break;
            case ConstantStrings.WSID_YES:
                SetEmdSuppressionEnabled(false);
                break;
            default:
                break;
        }
    }

    public PollingFrequency GetPollingFrequency()
    {
        return pollingRF;
    }

    public void SetPollingFrequency(PollingFrequency pollingRF)
    {
        this.pollingRF = pollingRF;
    }

    public string GetSleepModePollingFrequency()
    {
        return SleepModePollingFrequency;
    }

    public void SetSleepModePollingFrequency(string pollingRF)
    {
        this.SleepModePollingFrequency = pollingRF;
        // The raw string is translated into a PollingFrequency value and replaces pollingRF, so
        // GetPollingFrequency reflects the most recent raw string.
        SetPollingFrequency(okReader.ContactlessCommon.SleepModePollingFrequency.TranslateGetResponse(pollingRF));
    }

    public string GetEmdSuppressionCode()
    {
        return emdSuppressionCode;
    }

    public void SetEmdSuppressionCode(string emdSuppressionCode)
    {
        this.emdSuppressionCode = emdSuppressionCode;
    }

    public bool GetEmdSuppressionEnabled()
    {
        // isCollisionDetection is the backing field for the EMD suppression flag.
        return this.isCollisionDetection;
    }

    public void SetEmdSuppressionEnabled(bool isCollisionDetection)
    {
        this.isCollisionDetection = isCollisionDetection;
    }

    public List<PollingSearchOrder> GetPollingSearchOrders()
    {
        return pollingRFSearchOrders;
    }

    public void SetPollingSearchOrders(List<PollingSearchOrder> pollingRFSearchOrders)
    {
        // The caller's list is kept by reference, so later changes to that list show through
        // GetPollingSearchOrders.
        this.pollingRFSearchOrders = pollingRFSearchOrders;
    }
}
