/*
 * Holds the AvColor reader settings and moves them between a live reader and a byte stream:
 * receive and transmit baud-rate groups for ISO 14443 Type A and Type B, a FeliCa baud-rate group,
 * IsMifarePreferred, the LED idle state, configuration-card support and a nested keyboard layout
 * configuration. Update reads each setting from the reader, and SaveToReader writes each one back.
 * In both, a failing setting is recorded in the LoadCommandResult and the remaining settings still
 * run. WriteTo and ReadFrom serialize the same fields in one fixed order. A change in any nested
 * baud rate, the keyboard layout or one of the class's own properties raises the single Changed
 * event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using HidGlobal.OK.Readers.AViatoR;
using HidGlobal.OK.Readers.AViatoR.Components;
using KbwToCcidSwitchApi;

public sealed partial class ReaderSettings : ViewModelBase, IUpdatableConfiguration, IConfigurationSection, IConfigurationValue, IApduCommandProvider<HidGlobal.OK.Readers.IApduCommand>
{
    #region AvColor specific

    private bool isMifarePreferred;
    private LedIdleState currentLedIdleState;
    private FeatureSupport currentConfigurationCardSupportEnabled;
    /// <summary>
    /// Reader commands for the baud rates and the Mifare preference; it is set once in the
    /// constructor.
    /// </summary>
    private readonly ReaderCommandBase avColorReader;
    /// <summary>
    /// Reader commands for configuration-card support and the LED idle state.
    /// </summary>
    private readonly ReaderConfigBase configurationCardState;

    /// <summary>
    /// Raised for every nested or own change, through SendChangedEventForCodePage.
    /// </summary>
    public event EventHandler Changed;

    #endregion

    /// <summary>
    /// Guards InitChangedHandlerSubscribtion so that a second call does not attach the handlers
    /// twice, which would raise Changed twice per change.
    /// </summary>
    private bool changedHandlerSubscribed = false;

    /// <summary>
    /// A null simulator passes a null synchronization context to the base class and null simulators
    /// to the BaudRate groups.
    /// </summary>
    public ReaderSettings(ReaderContext simulator,
        ReaderCommandBase aViatoRReader,
        ReaderConfigBase configurationCardState,
        IUpdatableConfiguration keyboardLayoutConfiguration)
        : base(simulator?.CreateSynchronizationContext())
    {
        avColorReader = aViatoRReader;
        this.configurationCardState = configurationCardState;
        // All four ISO 14443 groups get the same flag arguments. The FeliCa group differs only in
        // its last flag.
        Iso14443TypeARxBaudRate = new BaudRate(simulator, StringTable.Get(-1287332875), false, true, true, true);
        Iso14443TypeATxBaudRate = new BaudRate(simulator, StringTable.Get(-1287332992), false, true, true, true);
        Iso14443TypeBRxBaudRate = new BaudRate(simulator, StringTable.Get(-1287332875), false, true, true, true);
        Iso14443TypeBTxBaudRate = new BaudRate(simulator, StringTable.Get(-1287332992), false, true, true, true);
        FelicaRxTxBaudRate = new BaudRate(simulator, StringTable.Get(-1287332973), false, true, true, false);
        // This must be assigned before InitChangedHandlerSubscribtion, which subscribes to its
        // Changed event. A null layout would throw there.
        KeyboardLayoutConfiguration = keyboardLayoutConfiguration;
        InitChangedHandlerSubscribtion();
    }

    #region IUpdatableConfiguration

    /// <summary>
    /// Both arguments are checked up front, and a NullReferenceException is thrown for a null.
    /// After that, a failure in one setting is logged and does not abort the others.
    /// </summary>
    public void Update(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        if (reader == null)
        {
            throw new NullReferenceException("Reader is null");
        }
        if (loadResult == null)
        {
            throw new NullReferenceException("LoadCommandResult is null");
        }

        UpdateIso14443TypeARxBaudRate(reader, loadResult);
        UpdateIso14443TypeBRxBaudRate(reader, loadResult);
        UpdateFelicaRxTxBaudRate(reader, loadResult);
        UpdateIsMifarePreferred(reader, loadResult);
        UpdateConfigurationCardSupport(reader, loadResult);
        UpdateCurrentLedIdleState(reader, loadResult);
        // This call is not wrapped in try/catch, so an exception from the keyboard layout
        // propagates to the caller after the six settings above are done.
        KeyboardLayoutConfiguration.Update(reader, loadResult);
    }

    /// <summary>
    /// One reader call returns both the Tx and Rx flags for Type A, and the overload below spreads
    /// them over the two Type A groups.
    /// </summary>
    private void UpdateIso14443TypeARxBaudRate(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            var baudRate = avColorReader.GetIso14443TypeARxBaudRate(reader);
            UpdateIso14443TypeARxBaudRate(baudRate);
        }
        catch
        {
            // The catch takes any exception. It appends an error tagged with the General stage and
            // the field name to the result's failure list, so the caller can see which fields did
            // not load.
            var failedToLoad = loadResult.GetFailedUpdates();
            // ConfigurationError is a struct, so the local copy is filled through its setters
            // before it is added.
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.Iso14443TypeARxBaudRate);
            failedToLoad.Add(error);
        }
    }

    private void UpdateIso14443TypeBRxBaudRate(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            var baudRate = avColorReader.GetIso14443TypeBRxBaudRate(reader);
            UpdateIso14443TypeBRxBaudRate(baudRate);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.Iso14443TypeBRxBaudRate);
            failedToLoad.Add(error);
        }
    }

    /// <summary>
    /// Only the receive flags of the returned value reach the single FeliCa group.
    /// </summary>
    private void UpdateFelicaRxTxBaudRate(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            var baudRate = avColorReader.GetFelicaRxTxBaudRate(reader);
            UpdateFelicaRxTxBaudRate(baudRate);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.FelicaRxTxBaudRate);
            failedToLoad.Add(error);
        }
    }

    private void UpdateIsMifarePreferred(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            // The setter raises PropertyChanged, and with it Changed, only when the value read
            // differs from the current one.
            IsMifarePreferred = avColorReader.GetMifarePreferred(reader);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.MifarePreferred);
            failedToLoad.Add(error);
        }
    }

    private void UpdateConfigurationCardSupport(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            // Configuration-card support and the LED state are read through
            // configurationCardState, not avColorReader.
            CurrentConfigurationCardSupportEnabled = configurationCardState.IsConfigurationCardEnabled(reader);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.ConfigurationCardSupport);
            failedToLoad.Add(error);
        }
    }

    private void UpdateCurrentLedIdleState(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            CurrentLedIdleState = configurationCardState.GetLedIdleState(reader);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.LedIdleState);
            failedToLoad.Add(error);
        }
    }

    #endregion

    #region IConfigurationValue

    /// <summary>
    /// Mirrors Update in the same order, writing the in-memory values to the reader. Per-field
    /// failures go to loadResult in the same way.
    /// </summary>
    public void SaveToReader(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        if (reader == null)
        {
            throw new NullReferenceException("Reader is null");
        }
        if (loadResult == null)
        {
            throw new NullReferenceException("LoadCommandResult is null");
        }

        SetIso14443TypeARxBaudRate(reader, loadResult);
        SetIso14443TypeBRxBaudRate(reader, loadResult);
        SetFelicaRxTxBaudRate(reader, loadResult);
        SetIsMifarePreferred(reader, loadResult);
        SetConfigurationCardSupport(reader, loadResult);
        SetCurrentLedState(reader, loadResult);
        KeyboardLayoutConfiguration.SaveToReader(reader, loadResult);
    }

    /// <summary>
    /// Merges the Type A Tx and Rx groups into one BaudRate value, because the reader takes both in
    /// a single call.
    /// </summary>
    private void SetIso14443TypeARxBaudRate(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            var baudRate = GetIso14443TypeARxBaudRate();
            avColorReader.SetIso14443TypeARxBaudRate(reader, baudRate);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.Iso14443TypeARxBaudRate);
            failedToLoad.Add(error);
        }
    }

    private void SetIso14443TypeBRxBaudRate(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            var baudRate = GetIso14443TypeBRxBaudRate();
            avColorReader.SetIso14443TypeBRxBaudRate(reader, baudRate);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.Iso14443TypeBRxBaudRate);
            failedToLoad.Add(error);
        }
    }

    /// <summary>
    /// FeliCa has one group, so the value sent uses those four flags for both directions.
    /// </summary>
    private void SetFelicaRxTxBaudRate(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            var baudRate = GetFelicaRxTxBaudRate();
            avColorReader.SetFelicaRxTxBaudRate(reader, baudRate);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.FelicaRxTxBaudRate);
            failedToLoad.Add(error);
        }
    }

    private void SetIsMifarePreferred(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            avColorReader.SetMifarePreferred(reader, IsMifarePreferred);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.MifarePreferred);
            failedToLoad.Add(error);
        }
    }

    private void SetConfigurationCardSupport(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            configurationCardState.SetConfigurationCardEnabled(reader, CurrentConfigurationCardSupportEnabled);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.ConfigurationCardSupport);
            failedToLoad.Add(error);
        }
    }
    private void SetCurrentLedState(HidGlobal.OK.Readers.ISmartCardReader reader, LoadCommandResult loadResult)
    {
        try
        {
            configurationCardState.SetLedIdleState(reader, CurrentLedIdleState);
        }
        catch
        {
            var failedToLoad = loadResult.GetFailedUpdates();
            var error = default(ConfigurationError);
            error.SetCategory(LoadCommandStage.General);
            error.SetOption(EditFieldNames.LedIdleState);
            failedToLoad.Add(error);
        }
    }

    /// <summary>
    /// The order here is the wire layout: a length byte, three single-byte settings, then the five
    /// baud-rate groups and the keyboard layout. ReadFrom must consume the stream in exactly this
    /// order.
    /// </summary>
    public void WriteTo(RawBytesWriter writer)
    {
        // ReadFrom reads this leading length value as a byte.
        writer.WriteByte(ConfigurationLength);
        writer.WriteByte(IsMifarePreferred);
        writer.WriteByte((byte)CurrentLedIdleState);
        writer.WriteByte((byte)CurrentConfigurationCardSupportEnabled);
        ((IConfigurationValue)Iso14443TypeARxBaudRate).WriteTo(writer);
        ((IConfigurationValue)Iso14443TypeATxBaudRate).WriteTo(writer);
        ((IConfigurationValue)Iso14443TypeBRxBaudRate).WriteTo(writer);
        ((IConfigurationValue)Iso14443TypeBTxBaudRate).WriteTo(writer);
        ((IConfigurationValue)FelicaRxTxBaudRate).WriteTo(writer);
        ((IConfigurationValue)KeyboardLayoutConfiguration).WriteTo(writer);
    }

    /// <summary>
    /// Restores the fields in the order WriteTo wrote them. Reordering either method without the
    /// other would shift every later field.
    /// </summary>
    public void ReadFrom(RawBytesReader reader)
    {
        // This is the length byte that WriteTo stored first.
        var readerBaseStreamPos = reader.ReadByte();
        IsMifarePreferred = reader.ReadBoolean();
        CurrentLedIdleState = (LedIdleState)reader.ReadByte();
        CurrentConfigurationCardSupportEnabled = (FeatureSupport)reader.ReadByte();
        ((IConfigurationValue)Iso14443TypeARxBaudRate).ReadFrom(reader);
        ((IConfigurationValue)Iso14443TypeATxBaudRate).ReadFrom(reader);
        ((IConfigurationValue)Iso14443TypeBRxBaudRate).ReadFrom(reader);
        ((IConfigurationValue)Iso14443TypeBTxBaudRate).ReadFrom(reader);
        ((IConfigurationValue)FelicaRxTxBaudRate).ReadFrom(reader);
        ((IConfigurationValue)KeyboardLayoutConfiguration).ReadFrom(reader);
        // Passes the stored length minus the current length. For example, a stored 10 and a
        // current 10 gives 0.
        reader.CurrentReaderBaseStreamPosition(readerBaseStreamPos - ConfigurationLength);

    }

    #endregion
    /// <summary>
    /// Called from the constructor. Hooks every nested change source, and the class's own
    /// PropertyChanged, to the single Changed event.
    /// </summary>
    private void InitChangedHandlerSubscribtion()
    {
        if (changedHandlerSubscribed == false)
        {
            Iso14443TypeARxBaudRate.Changed += ChangeHandler;
            Iso14443TypeATxBaudRate.Changed += ChangeHandler;
            Iso14443TypeBRxBaudRate.Changed += ChangeHandler;
            Iso14443TypeBTxBaudRate.Changed += ChangeHandler;
            FelicaRxTxBaudRate.Changed += ChangeHandler;
            KeyboardLayoutConfiguration.Changed += KeyboardLayoutConfigChangeHandler;
            // Covers the three scalar properties, whose setters raise PropertyChanged.
            PropertyChanged += ChangeHandler;
            changedHandlerSubscribed = true;
        }
    }

    /// <summary>
    /// The reader's Type A value carries both directions. Its Tx flags go to the Tx group and its
    /// Rx flags to the Rx group. Each assignment may raise that group's Changed event.
    /// </summary>
    private void UpdateIso14443TypeARxBaudRate(HidGlobal.OK.Readers.Components.BaudRate baudRate)
    {
        Iso14443TypeATxBaudRate.Is106RateEnabled = baudRate.Tx106;
        Iso14443TypeATxBaudRate.Is212RateEnabled = baudRate.Tx212;
        Iso14443TypeATxBaudRate.Is424RateEnabled = baudRate.Tx424;
        Iso14443TypeATxBaudRate.Is848RateEnabled = baudRate.Tx848;
        Iso14443TypeARxBaudRate.Is106RateEnabled = baudRate.Rx106;
        Iso14443TypeARxBaudRate.Is212RateEnabled = baudRate.Rx212;
        Iso14443TypeARxBaudRate.Is424RateEnabled = baudRate.Rx424;
        Iso14443TypeARxBaudRate.Is848RateEnabled = baudRate.Rx848;
    }

    private void UpdateIso14443TypeBRxBaudRate(HidGlobal.OK.Readers.Components.BaudRate baudRate)
    {
        Iso14443TypeBTxBaudRate.Is106RateEnabled = baudRate.Tx106;
        Iso14443TypeBTxBaudRate.Is212RateEnabled = baudRate.Tx212;
        Iso14443TypeBTxBaudRate.Is424RateEnabled = baudRate.Tx424;
        Iso14443TypeBTxBaudRate.Is848RateEnabled = baudRate.Tx848;
        Iso14443TypeBRxBaudRate.Is106RateEnabled = baudRate.Rx106;
        Iso14443TypeBRxBaudRate.Is212RateEnabled = baudRate.Rx212;
        Iso14443TypeBRxBaudRate.Is424RateEnabled = baudRate.Rx424;
        Iso14443TypeBRxBaudRate.Is848RateEnabled = baudRate.Rx848;
    }

    /// <summary>
    /// Only Rx106 to Rx848 are read. The Tx flags of the reader value are ignored for FeliCa.
    /// </summary>
    private void UpdateFelicaRxTxBaudRate(HidGlobal.OK.Readers.Components.BaudRate baudRate)
    {
        FelicaRxTxBaudRate.Is106RateEnabled = baudRate.Rx106;
        FelicaRxTxBaudRate.Is212RateEnabled = baudRate.Rx212;
        FelicaRxTxBaudRate.Is424RateEnabled = baudRate.Rx424;
        FelicaRxTxBaudRate.Is848RateEnabled = baudRate.Rx848;
    }

    private HidGlobal.OK.Readers.Components.BaudRate GetIso14443TypeARxBaudRate()
    {
        var baudRate = new HidGlobal.OK.Readers.Components.BaudRate()
        {
            Tx106 = Iso14443TypeATxBaudRate.Is106RateEnabled,
            Tx212 = Iso14443TypeATxBaudRate.Is212RateEnabled,
            Tx424 = Iso14443TypeATxBaudRate.Is424RateEnabled,
            Tx848 = Iso14443TypeATxBaudRate.Is848RateEnabled,
            Rx106 = Iso14443TypeARxBaudRate.Is106RateEnabled,
            Rx212 = Iso14443TypeARxBaudRate.Is212RateEnabled,
            Rx424 = Iso14443TypeARxBaudRate.Is424RateEnabled,
            Rx848 = Iso14443TypeARxBaudRate.Is848RateEnabled
        };
        return baudRate;
    }

    private HidGlobal.OK.Readers.Components.BaudRate GetIso14443TypeBRxBaudRate()
    {
        var baudRate = new HidGlobal.OK.Readers.Components.BaudRate()
        {
            Tx106 = Iso14443TypeBTxBaudRate.Is106RateEnabled,
            Tx212 = Iso14443TypeBTxBaudRate.Is212RateEnabled,
            Tx424 = Iso14443TypeBTxBaudRate.Is424RateEnabled,
            Tx848 = Iso14443TypeBTxBaudRate.Is848RateEnabled,
            Rx106 = Iso14443TypeBRxBaudRate.Is106RateEnabled,
            Rx212 = Iso14443TypeBRxBaudRate.Is212RateEnabled,
            Rx424 = Iso14443TypeBRxBaudRate.Is424RateEnabled,
            Rx848 = Iso14443TypeBRxBaudRate.Is848RateEnabled
        };
        return baudRate;
    }

    /// <summary>
    /// The same four flags fill both directions. For example, with only the 212 rate enabled, Tx212
    /// and Rx212 are true and all other flags are false.
    /// </summary>
    private HidGlobal.OK.Readers.Components.BaudRate GetFelicaRxTxBaudRate()
    {
        var baudRate = new HidGlobal.OK.Readers.Components.BaudRate()
        {
            Tx106 = FelicaRxTxBaudRate.Is106RateEnabled,
            Tx212 = FelicaRxTxBaudRate.Is212RateEnabled,
            Tx424 = FelicaRxTxBaudRate.Is424RateEnabled,
            Tx848 = FelicaRxTxBaudRate.Is848RateEnabled,
            Rx106 = FelicaRxTxBaudRate.Is106RateEnabled,
            Rx212 = FelicaRxTxBaudRate.Is212RateEnabled,
            Rx424 = FelicaRxTxBaudRate.Is424RateEnabled,
            Rx848 = FelicaRxTxBaudRate.Is848RateEnabled
        };
        return baudRate;
    }

    /// <summary>
    /// Copying the delegate to a local first means a handler removed between the null check and the
    /// call cannot cause a NullReferenceException.
    /// </summary>
    private void SendChangedEventForCodePage()
    {
        var localChanged = Changed;
        localChanged?.Invoke(this, EventArgs.Empty);
    }

    private void ChangeHandler(object sender, EventArgs args)
    {
        SendChangedEventForCodePage();
    }

    /// <summary>
    /// This overload matches the PropertyChanged signature. The EventArgs overload above serves the
    /// baud-rate Changed events.
    /// </summary>
    private void ChangeHandler(object sender, PropertyChangedEventArgs args)
    {
        SendChangedEventForCodePage();
    }

    private void KeyboardLayoutConfigChangeHandler(object sender, EventArgs args)
    {
        SendChangedEventForCodePage();
    }

    /// <summary>
    /// Returns null when the keyboard layout does not implement IApduCommandProvider.
    /// </summary>
    private IEnumerable<HidGlobal.OK.Readers.IApduCommand> GetKeyboardLayoutCommands()
    {
        return (KeyboardLayoutConfiguration as IApduCommandProvider<HidGlobal.OK.Readers.IApduCommand>)?.EnumerateApduCommands();
    }

    /// <summary>
    /// An iterator, so the keyboard layout is queried on the first enumeration, not on this call.
    /// It yields only the keyboard layout's commands, or nothing when there are none.
    /// </summary>
    public IEnumerable<HidGlobal.OK.Readers.IApduCommand> EnumerateApduCommands()
    {
        var keyboardLayoutCommands = GetKeyboardLayoutCommands();
        if (keyboardLayoutCommands == null)
        {
            yield break;
        }
        foreach (var command in keyboardLayoutCommands)
        {
            yield return command;
        }
    }
}
