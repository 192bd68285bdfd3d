using System.Collections.Generic;
using HidGlobal.OK.Readers;
using HidGlobal.OK.Readers.AViatoR.Components;

// Disable missing XML comment warning
#pragma warning disable 1591

/// <summary>
/// The set of RF configuration commands for AViatoR readers.
/// </summary>
public sealed partial class RfCommandSet : ConfigurationBase, IRfConfigurable, ISettingsSource, IConfigurationSet, ICommandSequence<IApduCommand>
{
    /// <summary>
    /// The property to get the enumerable 'ApduCommands' collection.
    /// </summary>
    public IEnumerable<IApduCommand> ApduCommands
    {
        // Built lazily, so the baud rates and flags are read and fresh APDUs are created on each
        // enumeration rather than once.
        get
        {
            yield return CommandFactory.CreateApdu(new Iso14443TypeARxTxBaudRate(), GetIso14443TypeABaudRate());
            yield return CommandFactory.CreateApdu(new Iso14443TypeBRxTxBaudRate(), GetIso14443TypeBBaudRate());
            yield return CommandFactory.CreateApdu(new FelicaRxTxBaudRate(), GetFelicaBaudRate());
            yield return CommandFactory.CreateApdu(new MifarePreferred(), IsMifarePreferred);
            yield return new SetConfigurationCardSupportEnabledCommand().GetApdu(CurrentConfigurationCardSupportEnabled);
            yield return new SetLedIdleStateCommand().GetApdu(CurrentLedIdleState);
            // Additional commands always follow the six fixed ones, and an empty result ends the
            // sequence after them.
            foreach (IApduCommand v in GetAdditionalSetConfigurationCommands()) 
            { 
                yield return v;
            }
        }
    }
}
