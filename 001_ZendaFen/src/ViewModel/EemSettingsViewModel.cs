using System;
using System.Linq;
using System.Windows.Input;
using KbwToCcidSwitchApi.EEMSwitchApi;


public sealed class EemSettingsViewModel : ViewModelBase
{
    private readonly string _readerName;
    private bool _IsFwVersionSP2 = false;
    private bool _IsEEMAvailable = false;
    private bool _IsEEMDisAvaialable = false;
    private bool _IsEEMEnabled = false;
    private bool _IsEEMDisabled = false;
    private bool _IsKBWEnabled = false;
    private bool _IsKBWChangeEnabled = false;

    private bool _canApply = true;
    private bool _isInit = false;

    #region EEM Commands

    private static readonly string getWSID = "01 A5 00-80 00";

    private static readonly string enableEMDCommand = "01 A5 0E-80 00 02 01 00";

    private static readonly string enableEMDDisableCommand = "01 A5 01-80 00 02 01 00";

    private static readonly string getFWVersionCommand = "01 65 0A A2";

    private static readonly int rebootVersionIDPos = 1;

    private static readonly int rebootVersionIDValue = 2;
    #endregion

    #region KBW Commands

    private static readonly string getEEDMIKBWWinID = "01 A5 0E-80 00";

    private static readonly string expectedKbwModeResponse = "";

    private static readonly string applyConfigCommand = "01 45 0B 95 01";

    private static readonly string rebootCommand = "01 65 03 95";
    #endregion

    /// <summary>
    /// True if the reader firmware reports the SP2 version.
    /// </summary>
    public bool IsFwVersionSP2
    {
        get
        {
            return _IsFwVersionSP2;
        }

        private set
        {
            _IsFwVersionSP2 = value;
        }
    }

    public bool IsEEMAvailable
    {
        get
        {
            return _IsEEMAvailable;
        }

        private set
        {
            _IsEEMAvailable = value;
        }
    }

    public bool IsEEMDisAvaialable
    {
        get
        {
            return _IsEEMDisAvaialable;
        }

        private set
        {
            _IsEEMDisAvaialable = value;
        }
    }
 

    /// <summary>
    /// Selected by the user to enable EEM on the reader.
    /// </summary>
    public bool IsEEMEnabled
    {
        get
        {
            return _IsEEMEnabled;
        }

        set
        {
            _IsEEMEnabled = value;
        }
    }

    /// <summary>
    /// Selected by the user to disable EEM on the reader.
    /// </summary>
    public bool IsEEMDisabled
    {
        get
        {
            return _IsEEMDisabled;
        }

        set
        {
            _IsEEMDisabled = value;
        }
    }

    /// <summary>
    /// Selected by the user to switch the reader to KBW mode.
    /// </summary>
    public bool IsKBWEnabled
    {
        get
        {
            return _IsKBWEnabled;
        }

        set
        {
            _IsKBWEnabled = value;
        }
    }

    /// <summary>
    /// If the reader supports switching between EEM and KBW.
    /// </summary>
    public bool IsKBWChangeEnabled
    {
        get
        {
            return _IsKBWChangeEnabled;
        }

        set
        {
            _IsKBWChangeEnabled = value;
        }
    }

    public ICommand ApplySettingsCommand
    {
        get
        {
            // A new command object is created on every read of this property.
            return new DelegateCommand(Execute, CanExecute);
        }
    }

    /// <summary>
    /// A null reader passes null to the base class. Construction talks to the device through Init.
    /// </summary>
    public EemSettingsViewModel(ReaderContext reader, string label) : base(reader?.HidGlobalReader)
    {
        this._readerName = label;
        Init();
    }

    private void Init(bool value)
    {
        var result = value;
        // True means EEM is on, so only the disable option is offered. Both user selections are
        // cleared either way.
        if (result)
        {
            IsEEMDisAvaialable = true;
            IsEEMAvailable = false;
        }
        else
        {
            IsEEMAvailable = true;
            IsEEMDisAvaialable = false;
        }
        IsEEMDisabled = false;
        IsEEMEnabled = false;
        return;
    }

    /// <summary>
    /// Checks the device firmware version and, for SP2 firmware, whether the device is in EEM mode.
    /// </summary>
    private void Init()
    {
        // Runs only once. _isInit is set even when the firmware check fails, so there is no retry.
        if (!_isInit)
        {
            IsFwVersionSP2 = GetFwVersion();
            // Only SP2 firmware gets the KBW switch and EEM detection. Other firmware leaves both
            // availability flags false.
            if(IsFwVersionSP2)
            {
                IsKBWChangeEnabled = true;
                // The checks stop at the first true result, so the device mode is read only when
                // every switcher check returns false.
                Init(EEMSwitcher.IsEEMEnabled("01 A5 00-80 00") ||
                    EEMSwitcher.IsEEMEnabled("01 A5 0E-80 00") ||
                    EEMSwitcher.IsEEMEnabled("01 A5 01-80 00") ||
                    EEMSwitcher.IsEEMEnabled("01 A5 0E-80 00") ||
                    CheckDeviceMode()
                    );
            }                
            _isInit = true;
           
        }
    }

    /// <summary>
    /// Sets the command to enable EEM.
    /// </summary>
    /// <returns>
    /// Returns true: if transmitted the command and got the expected response.
    /// Returns false: if an error occured while transmitting the command.
    /// </returns>
    private bool SetEEMMode()
    {
        try
        {
            var value = EEMSwitcher.EnableEEM5x27();
            // The direct reader commands are sent only when the switcher call returns false.
            if (value == false)
            {
                using (var reader = ReaderExtensions.OpenReader(_readerName))
                {
                    // Order matters: set the mode, apply the configuration, then read back the
                    // setting to confirm it.
                    if (ResponseChecker.CheckStatus(reader.TransmitCommand(enableEMDCommand)) &&
                        ResponseChecker.CheckStatus(reader.TransmitCommand(applyConfigCommand)))
                    {
                        return ResponseChecker.CheckStatus(reader.TransmitCommand(getWSID));
                    }
                    return false;
                }
            }
            return true;
        }
        catch
        {
            return false;
        }            
    }

    /// <summary>
    /// Sets the command to disable EEM.
    /// </summary>
    /// <returns>
    /// Returns true: if transmitted the command and got the expected response.
    /// Returns false: if an error occured while transmitting the command.
    /// </returns> 
    private bool SetEEMDisMode()
    {
        try
        {
            var value = EEMSwitcher.DisableEEM5x27();
            // The direct commands are sent only when the switcher call returns false.
            if (value == false)
            {
                using (var reader = ReaderExtensions.OpenReader(_readerName))
                {
                    // Same order as enabling: set, apply, then read back to confirm.
                    if (ResponseChecker.CheckStatus(reader.TransmitCommand(enableEMDDisableCommand)) &&
                        ResponseChecker.CheckStatus(reader.TransmitCommand(applyConfigCommand)))
                    {
                        return ResponseChecker.CheckStatus(reader.TransmitCommand(getWSID));
                    }
                    return false;
                }
            }
            return true;
        }
        catch
        {
            return false;
        }
        
    }

    /// <summary>
    /// Sends the reboot command to the reader.
    /// </summary> 
    private void SetRebootMode()
    {
        try
        {
            // Exceptions are swallowed, so the caller cannot tell whether the reboot command was
            // sent.
            using (var reader = ReaderExtensions.OpenReader(_readerName))
            {
                reader.TransmitCommand(rebootCommand);
            }
        }
        catch(Exception)
        {

        }
    }

    /// <summary>
    /// Sends the command to device to check if device is in EEM mode or KBW mode.
    /// </summary>
    /// <returns>
    /// Returns true: if device is in EEM mode.
    /// Returns false: if device is in KBW mode.
    /// </returns> 
    private bool CheckDeviceMode()
    {                      
        try
        {
            string response;
            bool result;

            using (var reader = ReaderExtensions.OpenReader(_readerName))
            {
                response = reader.TransmitCommand(getEEDMIKBWWinID);
                //checks that the transmitted command returned the desired response
                result = ResponseChecker.CheckStatus(response, expectedKbwModeResponse);
            }

            return result;          
        }
        catch
        {                
            ConfigReader.WriteLog("Error", "Error while retrieving response from device");
            return false;
        }
    }

    /// <summary>
    /// Sends the command to device to read its firmware version.
    /// </summary>
    /// <returns>
    /// Returns true if the response reports the SP2 firmware version.
    /// </returns>
    private bool GetFwVersion()
    {           
        try
        {
            string response;
            bool result;

            using (var reader = ReaderExtensions.OpenReader(_readerName))
            {
                response = reader.TransmitCommand(getFWVersionCommand);                    
                result = ResponseChecker.CheckStatus(response, rebootVersionIDPos, rebootVersionIDValue);
            }

            return result;
        }
        catch
        {
            ConfigReader.WriteLog("Error", "Error while retrieving response from device");
            return false;
        }
    }

    private void Init(object obj) => _canApply = true;

    private bool CanExecute(object obj) => _canApply;

    /// <summary>
    /// Sends the command to device to switch to desired mode selected by user on GUI
    /// </summary>
    /// <param name="obj">Given by framework. Reads what option checkboxes is selected(checked) by user on GUI</param>
    private void Execute(object obj)
    {
        // Enable wins if both enable and disable are checked.
        if(IsEEMEnabled)
        {
            // After a successful enable, EEM counts as on, so the disable option is offered. A
            // failure offers enable again.
            Init(SetEEMMode());
        }
        else if(IsEEMDisabled)
        {
            // The result is negated: a successful disable means EEM is off, so the enable option
            // is offered.
            Init(!SetEEMDisMode());
        }            

        // The KBW reboot runs separately, after any EEM change, whether or not that change
        // succeeded.
        if (IsKBWEnabled)
        {
            SetRebootMode();
        }
        _canApply = true;
    }
}
