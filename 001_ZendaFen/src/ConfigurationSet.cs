using System.Collections.Generic;
using HidGlobal.OK.Readers;

// Disable missing XML comment warning
#pragma warning disable 1591

/// <summary>
/// A set of three reader configurations.
/// </summary>
public sealed partial class ConfigurationSet : ConfigurationBase, IRfConfigurable, ISettingsSource, IConfigurationSet, ICommandSequence<IApduCommand>
{
    /// <summary>
    /// The property to get the enumerable 'ApduCommands' collection.
    /// </summary>
    public IEnumerable<ICommandSequence<IApduCommand>> ApduCommands
    {
        // Evaluated lazily, so each enumeration re-reads the configurations in the order 1, 2, 3.
        get
        {
            // Yields null for a configuration that is null or not a command sequence.
            yield return Configuration1 as ICommandSequence<IApduCommand>;
            yield return Configuration2 as ICommandSequence<IApduCommand>;
            yield return Configuration3 as ICommandSequence<IApduCommand>;
        }
    }
}
