using System.Collections.Generic;
using HidGlobal.OK.Readers;

// Disable missing XML comment warning
#pragma warning disable 1591

/// <summary>
/// The reader configuration set made of the general and the 'Keyboard Wedge' configuration.
/// </summary>
public sealed partial class ReaderConfigurationSet : ConfigurationBase, IReaderConfigurationSet
{
    /// <summary>
    /// The property to get the enumerable 'ApduCommands' collection.
    /// </summary>
    public IEnumerable<ICommandSequence<IApduCommand>> ApduCommands
    {
        // Evaluated lazily, and the general configuration always comes before the keyboard wedge
        // one.
        get 
        { 
            // Yields null where a configuration is null or not a command sequence.
            yield return GeneralConfiguration as ICommandSequence<IApduCommand>;
            yield return KbwConfiguration as ICommandSequence<IApduCommand>;
        }
    }
}
