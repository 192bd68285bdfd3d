using System;
using HidGlobal.OK.Readers;
using HidGlobal.OK.Readers.AViatoR.Components;
using HidGlobal.OK.Readers.Utilities;

public sealed class KeyboardWedgeSettings : ReaderConfigBase, IReaderSettings
{
    public KeyboardWedgeSettings() { }

    public KeyboardWedgeSettings(ConfigurationType configurationType)
    {
        Configuration = configurationType;
    }

    public ConfigurationType Configuration { get; }

    #region Public Members

    public CardType GetCardType(ISmartCardReader smartCardReader)
    {
        var command = new GetKeyboardWedgeCardTypeCommand();
        var apdu = command.GetApdu(Configuration);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetKeyboardWedgeCardTypeCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetCardType_FailureMessage()));
        return result.CardType;
    }

    public void SetCardType(ISmartCardReader smartCardReader, CardType cardType)
    {
        var command = new SetKeyboardWedgeCardTypeCommand();
        var apdu = command.GetApdu(Configuration, cardType);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetCardType_FailureMessage()));
    }

    public OutputFormat GetOutputFormat(ISmartCardReader smartCardReader)
    {
        var command = new GetKeyboardWedgeOutputFormatCommand();
        var apdu = command.GetApdu(Configuration);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetKeyboardWedgeOutputFormatCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetOutputFormat_FailureMessage()));
        return result.OutputFormat;
    }

    public void SetOutputFormat(ISmartCardReader smartCardReader, OutputFormat outputFormat)
    {
        var command = new SetKeyboardWedgeOutputFormatCommand();
        var apdu = command.GetApdu(Configuration, outputFormat);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetOutputFormat_FailureMessage()));
    }

    public byte GetRangeStart(ISmartCardReader smartCardReader)
    {
        var command = new GetKeyboardWedgeRangeStartCommand();
        var apdu = command.GetApdu(Configuration);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetKeyboardWedgeRangeStartCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetRangeStart_FailureMessage()));
        return result.RangeStart;
    }

    public void SetRangeStart(ISmartCardReader smartCardReader, byte startVal)
    {
        var command = new SetKeyboardWedgeRangeStartCommand();
        var apdu = command.GetApdu(Configuration, startVal);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetRangeStart_FailureMessage()));
    }

    public byte GetRangeLength(ISmartCardReader smartCardReader)
    {
        var command = new GetKeyboardWedgeRangeLengthCommand();
        var apdu = command.GetApdu(Configuration);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetKeyboardWedgeRangeLengthCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetRangeLength_FailureMessage()));
        return result.RangeLength;
    }

    public void SetRangeLength(ISmartCardReader smartCardReader, byte length)
    {
        var command = new SetKeyboardWedgeRangeLengthCommand();
        var apdu = command.GetApdu(Configuration, length);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetRangeLength_FailureMessage()));
    }

    public OutputFlags GetOutputFlags(ISmartCardReader smartCardReader)
    {
        var command = new GetKeyboardWedgeOutputFlagsCommand();
        var apdu = command.GetApdu(Configuration);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetKeyboardWedgeOutputFlagsCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetOutputFlags_FailureMessage()));
        return new OutputFlags
        {
            OutputType = result.OutputType,
            ByteOrder = result.ByteOrder,
            BitOrder = result.BitOrder,
        };
    }

    public void SetOutputFlags(ISmartCardReader smartCardReader, OutputFlags outputFlags)
    {
        var command = new SetKeyboardWedgeOutputFlagsCommand();
        var apdu = command.GetApdu(Configuration, outputFlags.OutputType, outputFlags.BitOrder, outputFlags.ByteOrder);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetOutputFlags_FailureMessage()));
    }

    public byte[] GetPrePostStrokes(ISmartCardReader smartCardReader)
    {
        var command = new GetKeyboardWedgePrePostStrokesCommand();
        var apdu = command.GetApdu(Configuration);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetKeyboardWedgePrePostStrokesCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetPrePostStrokes_FailureMessage()));
        return result.PrePostStrokes;
    }

    public void SetPrePostStrokes(ISmartCardReader smartCardReader, byte[] strokeValues)
    {
        var command = new SetKeyboardWedgePrePostStrokesCommand();
        var apdu = command.GetApdu(Configuration, strokeValues);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetPrePostStrokes_FailureMessage()));
    }

    public byte GetPostStrokesStart(ISmartCardReader smartCardReader)
    {
        var command = new GetKeyboardWedgePostStrokesStartCommand();
        var apdu = command.GetApdu(Configuration);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetKeyboardWedgePostStrokesStartCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetPostStrokesStart_FailureMessage()));
        return result.PostStrokesStart;
    }

    public void SetPostStrokesStart(ISmartCardReader smartCardReader, byte startVal)
    {
        var command = new SetKeyboardWedgePostStrokesStartCommand();
        var apdu = command.GetApdu(Configuration, startVal);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException
        (ConfigResourceHelper.Get_SetPostStrokesStart_FailureMessage()));
    }

    public StrokeSettings GetStrokesConfiguration(ISmartCardReader smartCardReader)
    {
        var prePostStrokes = GetPrePostStrokes(smartCardReader);
        var postStrokesStart = GetPostStrokesStart(smartCardReader);
        return StrokeSettings.FromSettings(prePostStrokes, postStrokesStart);
    }

    public void SetStrokeSettings(ISmartCardReader smartCardReader, StrokeSettings strokesConfiguration)
    {
        byte[] prePostStrokes;
        byte postStrokesStart;
        StrokeSettings.ToSettings(strokesConfiguration, out prePostStrokes, out postStrokesStart);
        SetPrePostStrokes(smartCardReader, prePostStrokes);
        SetPostStrokesStart(smartCardReader, postStrokesStart);
    }

    public KeyboardLayout GetKeyboardLayout(ISmartCardReader smartCardReader)
    {
        var command = new GetKeyboardWedgeKeyboardLayoutCommand();
        var apdu = command.GetApdu();
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetKeyboardWedgeKeyboardLayoutCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetKeyboardLayout_FailureMessage()));
        return result.KeyboardLayout;
    }

    public void SetKeyboardLayout(ISmartCardReader smartCardReader, KeyboardLayout keyboardLayout)
    {
        var command = new SetKeyboardWedgeKeyboardLayoutCommand();
        var apdu = command.GetApdu(keyboardLayout);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetKeyboardLayout_FailureMessage()));
    }

    public ExtendedCharacterSupport GetExtendedCharacterSupport(ISmartCardReader smartCardReader)
    {
        var command = new GetKeyboardWedgeSupportForExtendedCharsCommand();
        var apdu = command.GetApdu();
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetKeyboardWedgeSupportForExtendedCharsCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetExtendedCharacterSupport_FailureMessage()));
        return result.ExtendedCharacterSupport;
    }

    public void SetExtendedCharacterSupport(ISmartCardReader smartCardReader, ExtendedCharacterSupport extCharSupport)
    {
        var command = new SetKeyboardWedgeSupportForExtendedCharsCommand();
        var apdu = command.GetApdu(extCharSupport);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetExtendedCharacterSupport_FailureMessage()));
    }

    public FeatureSupport GetIso15693Support(ISmartCardReader smartCardReader)
    {
        var command = new GetConfigurationCardSupportEnabledCommand();
        var apdu = command.GetApdu();
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetConfigurationCardSupportEnabledCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetIso15693Support_FailureMessage()));
        return result.FeatureSupport;
    }

    public void SetCardSupport(ISmartCardReader smartCardReader, FeatureSupport iso15693Support)
    {
        var command = new SetConfigurationCardSupportEnabledCommand();
        var apdu = command.GetApdu(iso15693Support);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetIso15693Support_FailureMessage()));
    }

    public LedIdleState GetLedIdleState(ISmartCardReader smartCardReader)
    {
        var command = new GetLedIdleStateCommand();
        var apdu = command.GetApdu();
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetLedIdleStateCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetLedIdleState_FailureMessage()));
        return result.LedIdleState;
    }

    public void SetLedIdleState(ISmartCardReader smartCardReader, LedIdleState iso15693Support)
    {
        var command = new SetLedIdleStateCommand();
        var apdu = command.GetApdu(iso15693Support);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetLedIdleState_FailureMessage()));
    }

    public CharacterDiff[] GetCharactersDiff(ISmartCardReader smartCardReader)
    {
        var command = new GetKeyboardWedgeCharactersDiffCommand();
        var apdu = command.GetApdu();
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response) as GetKeyboardWedgeCharactersDiffCommandResponse;
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_GetCharactersDiff_FailureMessage()));
        return result.CharacterDifferences;
    }

    public void SetCharacterDifferences(ISmartCardReader smartCardReader, CharacterDiff[] diffs)
    {
        var command = new SetKeyboardWedgeCharactersDiffCommand();
        var apdu = command.GetApdu(diffs);
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, apdu);
        var result = command.TranslateResponse(response);
        EnsureCommandResponse(result, new ApplicationException(ConfigResourceHelper.Get_SetCharactersDiff_FailureMessage()));
    }
    #endregion

    private static void EnsureCommandResponse(KeyboardWedgeConfigCommandResponse result, Exception exception)
    {
        var success = (result != null && result.IsSuccessfulResponse && result.Sw1 == 0x90 && result.Sw2 == 0x00);
        if (!success) throw exception;
    }

    public void SetCardSecurityKey(ISmartCardReader smartCardReader, string keyHex)
    {
        var enableKbwSecurityCommand = new ConfigurationCardSecurityKeyUpdateCommand();
        var enableKbwSecurityApdu = enableKbwSecurityCommand.GetApdu(BinaryHelper.ConvertOctetStringToBytes(keyHex));
        var response = ReaderExtensions.TransmitApduWithControl(smartCardReader, enableKbwSecurityApdu);
        var result = enableKbwSecurityCommand.TranslateResponse(response) as KeyboardWedgeConfigCommandResponse;
        if (result == null || !result.IsSuccessfulResponse)
        {
            throw new ApplicationException(ConfigResourceHelper.Get_SetCardSecurityKey_FailureMessage());
        }
    }
}
