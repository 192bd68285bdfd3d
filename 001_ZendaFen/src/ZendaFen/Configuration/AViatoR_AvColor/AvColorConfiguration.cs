/*
 * Declares the AvColor settings state used by the serialization and reader-sync code. It holds the
 * five baud-rate groups and the keyboard layout, fixed at construction, and three scalar
 * properties that raise PropertyChanged only on a real change. ConfigurationLength sums their
 * sizes.
 */
using HidGlobal.OK.Readers;
using HidGlobal.OK.Readers.AViatoR.Components;

public partial class ReaderSettings 
{
    /// <summary>
    /// The six nested sizes plus 3 bytes for the three scalar settings. For example, five 1-byte
    /// groups and a 2-byte layout give 5 + 2 + 3 = 10.
    /// </summary>
    public int ConfigurationLength => Iso14443TypeARxBaudRate.ConfigurationLength +
                                      Iso14443TypeATxBaudRate.ConfigurationLength +
                                      Iso14443TypeBRxBaudRate.ConfigurationLength +
                                      Iso14443TypeBTxBaudRate.ConfigurationLength +
                                      FelicaRxTxBaudRate.ConfigurationLength +
                                      KeyboardLayoutConfiguration.ConfigurationLength
                                      + 3;

    #region AvColor specific

    public bool IsMifarePreferred
    {
        get { return isMifarePreferred; }
        set
        {
            // Setting an equal value returns early, so neither PropertyChanged nor Changed fires.
            var isEqual = value == isMifarePreferred;
            if (isEqual)
            {
                return;
            }
            isMifarePreferred = value;
            RaisePropertyChanged(nameof(IsMifarePreferred));
        }
    }

    /// <summary>
    /// Same no-op-on-equal rule. WriteTo and ReadFrom store this value as one byte.
    /// </summary>
    public LedIdleState CurrentLedIdleState
    {
        get { return currentLedIdleState; }
        set
        {
            var sameValue = value == currentLedIdleState;
            if (sameValue)
            {
                return;
            }
            currentLedIdleState = value;
            RaisePropertyChanged(nameof(CurrentLedIdleState));
        }
    }

    public FeatureSupport CurrentConfigurationCardSupportEnabled
    {
        get { return currentConfigurationCardSupportEnabled; }
        set
        {
            var sameValue = value == currentConfigurationCardSupportEnabled;
            if (sameValue)
            {
                return;
            }
            currentConfigurationCardSupportEnabled = value;
            RaisePropertyChanged(nameof(CurrentConfigurationCardSupportEnabled));
        }
    }

    /// <summary>
    /// These are get-only, set once in the constructor, so the event subscriptions made there stay
    /// attached to the live instances.
    /// </summary>
    public IBaudRate Iso14443TypeARxBaudRate { get; }
    public IBaudRate Iso14443TypeATxBaudRate { get; }
    public IBaudRate Iso14443TypeBRxBaudRate { get; }
    public IBaudRate Iso14443TypeBTxBaudRate { get; }
    public IBaudRate FelicaRxTxBaudRate { get; }
    public IUpdatableConfiguration KeyboardLayoutConfiguration { get; }

    #endregion
}
