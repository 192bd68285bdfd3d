using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace App.Options
{
    [SuppressMessage("ReSharper", "PrivateFieldCanBeConvertedToLocalVariable")]
    public sealed partial class SettingsPage : IDataContextHost
    {
        private static readonly string[] Hosts =
        {
            StringTable.qp(-1287345386),
            StringTable.qp(-1287345191),
            StringTable.qp(-1287345252),
            StringTable.qp(-1287345593),
            StringTable.qp(-1287345654),
            StringTable.qp(-1287345459),
            StringTable.qp(-1287345424),
            StringTable.qp(-1287345487),
            StringTable.qp(-1287345806),
            StringTable.qp(-1287345869),
            StringTable.qp(-1287345780),
            StringTable.qp(-1287346099),
            StringTable.qp(-1287346162),
            StringTable.qp(-1287345969),
        };

        private byte deviceIndex;

        public SettingsPage(Profile profile)
        {
            InitializeComponent();
            RefreshRadioStates();

            UpdateProfileGroup(profile.Items.Select(entry => entry.ProductName));
        }

        private void UpdateProfileGroup(IEnumerable<string> names)
        {
            var hasDevice = HasSupportedDevice(names);
            if (hasDevice)
            {
                ProfileGroup.IsEnabled = true;
                ProfileOnRadio.IsEnabled = true;
                ProfileOffRadio.IsEnabled = true;

                var state = ReadProfileState();

                if (state)
                {
                    ProfileOnRadio.IsChecked = false;
                    ProfileOffRadio.IsChecked = true;
                }
                else
                {
                    ProfileOnRadio.IsChecked = true;
                    ProfileOffRadio.IsChecked = false;
                }
            }
            else
            {
                ProfileGroup.IsEnabled = false;
                ProfileOnRadio.IsEnabled = false;
                ProfileOffRadio.IsEnabled = false;

                ProfileOnRadio.IsChecked = false;
                ProfileOffRadio.IsChecked = false;
            }
        }

        private static bool HasSupportedDevice(IEnumerable<string> names)
        {
            return names.Any(Profile.IsSupportedDevice);
        }

        private static bool IsWindows7OrLater()
        {
            return (Environment.OSVersion.Version.Major > 6) || (Environment.OSVersion.Version.Major == 6 && !(Environment.OSVersion.Version.Minor < 1));
        }

        private static bool? ReadStartupSetting()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(StringTable.qp(-1287346040),
                RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey))
            {
                if (key == null)
                {
                    return (bool?)null;
                }
                var value = key.GetValue(StringTable.qp(-1287345992), null);
                if (value == null) return null;

                var number = (int)value;
                return number == 1;
            }
        }

        private static bool WriteStartupSetting(int value)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(StringTable.qp(-1287346040), RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                if (key == null) return false;
                key.SetValue(StringTable.qp(-1287345992), value, RegistryValueKind.DWord);
            }
            return true;
        }

        private static void DeleteStartupSetting()
        {
            bool exists;
            using (var key = Registry.LocalMachine.OpenSubKey(StringTable.qp(-1287346040),
                RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues))
            {
                exists = key != null;
            }
            if (exists)
            {
                Registry.LocalMachine.DeleteSubKey(StringTable.qp(-1287346040));
            }
        }

        public void RefreshRadioStates()
        {
            var supported = IsWindows7OrLater();
            if (supported)
            {
                EnableRadio.IsEnabled = true;
                DisableRadio.IsEnabled = true;
                DefaultRadio.IsEnabled = true;
                StartupGroup.IsEnabled = true;

                var setting = ReadStartupSetting();

                if (!setting.HasValue)
                {
                    DefaultRadio.IsChecked = true;
                    EnableRadio.IsChecked = false;
                    DisableRadio.IsChecked = false;
                }
                else if (setting.Value)
                {
                    DefaultRadio.IsChecked = false;
                    EnableRadio.IsChecked = true;
                    DisableRadio.IsChecked = false;
                }
                else
                {
                    DefaultRadio.IsChecked = false;
                    EnableRadio.IsChecked = false;
                    DisableRadio.IsChecked = true;
                }
            }
            else
            {
                EnableRadio.IsChecked = false;
                DisableRadio.IsChecked = false;
                DefaultRadio.IsChecked = false;

                EnableRadio.IsEnabled = false;
                DisableRadio.IsEnabled = false;
                DefaultRadio.IsEnabled = false;
                StartupGroup.IsEnabled = false;
            }
        }

        private void EnableRadio_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ApplyButton.IsEnabled = true;
        }

        private void DisableRadio_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ApplyButton.IsEnabled = true;
        }

        private void DefaultRadio_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ApplyButton.IsEnabled = true;
        }

        private void HelpButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var status = EditorService.ahm(this.deviceIndex);
            if (status == 1)
            {
                RefreshRadioStates();
            }
            else
            {
                System.Windows.MessageBox.Show(TooltipText.NoReaderConnected(), TooltipText.Caption(),
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        private void ApplyButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var result = true;
            if (DisableRadio.IsChecked == true)
                result = WriteStartupSetting(0);
            else if (EnableRadio.IsChecked == true)
                result = WriteStartupSetting(1);
            else if (DefaultRadio.IsChecked == true)
                DeleteStartupSetting();

            if (!result)
            {
                System.Windows.MessageBox.Show(StringTable.qp(-1287346358), TooltipText.Caption(),
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            else
            {
                System.Windows.MessageBox.Show(TooltipText.StartupSettingSaved(), TooltipText.Caption(),
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }

            ApplyButton.IsEnabled = false;
        }

        public void SetToolTips(bool show)
        {
            if (show)
            {
                DisableRadio.ToolTip = TooltipText.DoNotStartWithWindows();
                EnableRadio.ToolTip = TooltipText.StartWithWindows();
                DefaultRadio.ToolTip = TooltipText.UseDefaultStartupSetting();
                ApplyButton.ToolTip = TooltipText.ApplyStartupSetting();
                HelpButton.ToolTip = TooltipText.RereadStartupSetting();
                ProfileOnRadio.ToolTip = TooltipText.KeepReaderPowered();
                ProfileOffRadio.ToolTip = TooltipText.LetReaderIdle();
                RestoreButton.ToolTip = TooltipText.WritePowerSetting();
                ProfileApplyButton.ToolTip = TooltipText.RereadPowerSetting();
            }
            else
            {
                DisableRadio.ToolTip = null;
                EnableRadio.ToolTip = null;
                DefaultRadio.ToolTip = null;
                ApplyButton.ToolTip = null;
                HelpButton.ToolTip = null;
                ProfileOnRadio.ToolTip = null;
                ProfileOffRadio.ToolTip = null;
                RestoreButton.ToolTip = null;
                ProfileApplyButton.ToolTip = null;
            }
        }

        private void RestoreButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var checkedValue = true;

            if (EditorService.ahm(this.deviceIndex) == 1)
            {
                var value = 0;
                if (ProfileOffRadio.IsChecked == checkedValue)
                {
                    value = 1;
                }
                try
                {
                    WriteProfileState(value);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                System.Windows.MessageBox.Show(TooltipText.NoReaderConnected(), TooltipText.Caption(),
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        private bool ReadProfileState()
        {
            bool? state = null;
            var localMachine = Registry.LocalMachine;
            for (var hostIndex = 0; hostIndex < Hosts.Length; ++hostIndex)
            {
                using (var hostKey = localMachine.OpenSubKey(Hosts[hostIndex]))
                {
                    if (hostKey == null)
                    {
                        continue;
                    }
                    try
                    {
                        var subKeyNames = new String[hostKey.SubKeyCount];
                        subKeyNames = hostKey.GetSubKeyNames();

                        for (var subKeyIndex = 0; subKeyIndex < subKeyNames.Length; ++subKeyIndex)
                        {
                            try
                            {
                                string path;
                                RegistryKey deviceKey;

                                path = Hosts[hostIndex] + subKeyNames[subKeyIndex] + StringTable.qp(-1287346320);
                                deviceKey = localMachine.OpenSubKey(path);

                                if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 1)
                                {
                                    if (deviceKey.SubKeyCount > 0)
                                    {
                                        var childNames = new String[deviceKey.SubKeyCount];
                                        childNames = deviceKey.GetSubKeyNames();

                                        for (var childIndex = 0; childIndex < childNames.Length; ++childIndex)
                                        {
                                            try
                                            {
                                                if (childNames[childIndex] != StringTable.qp(-1287346407)) continue;
                                                path += StringTable.qp(-1287346399);
                                                state = IsValueEnabled(localMachine, path);
                                                path = String.Empty;
                                            }
                                            catch
                                            {
                                                // Skip on errors...
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    state = IsValueEnabled(localMachine, path);
                                    path = String.Empty;
                                }

                                if (state.HasValue && !state.Value) return false;
                            }
                            catch
                            {
                                // Skip on errors...
                            }
                        }
                    }
                    catch
                    {
                        // Skip on errors...
                    }
                }
            }

            return state.GetValueOrDefault(false);
        }

        private bool IsValueEnabled(Microsoft.Win32.RegistryKey root, string path)
        {
            var enabled = false;
            var found = false;
            var key = root.OpenSubKey(path, false);

            var valueNames = key.GetValueNames();
            foreach (var valueName in valueNames)
            {
                if (valueName != StringTable.qp(-1287346230)) continue;

                found = true;

                var value = key.GetValue(valueName).ToString();
                if (value == StringTable.qp(-1287346196))
                {
                    enabled = true;
                    break;
                }

                enabled = false;
                break;
            }

            if (!found)
                enabled = false;

            return enabled;
        }

        private void WriteProfileState(int value)
        {
            string path;

            for (var hostIndex = 0; hostIndex < Hosts.Length; ++hostIndex)
            {
                var localMachine = Microsoft.Win32.Registry.LocalMachine;
                var hostKey = localMachine.OpenSubKey(Hosts[hostIndex]);
                if (hostKey == null)
                {
                    continue;
                }
                try
                {
                    var subKeyNames = new String[hostKey.SubKeyCount];
                    subKeyNames = hostKey.GetSubKeyNames();

                    for (var subKeyIndex = 0; subKeyIndex < subKeyNames.Length; ++subKeyIndex)
                    {
                        try
                        {
                            path = Hosts[hostIndex] + subKeyNames[subKeyIndex] + StringTable.qp(-1287346320);
                            var deviceKey = localMachine.OpenSubKey(path, true);

                            if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 1)
                            {
                                if (deviceKey.SubKeyCount > 0)
                                {
                                    var childNames = new String[deviceKey.SubKeyCount];
                                    childNames = deviceKey.GetSubKeyNames();

                                    for (var childIndex = 0; childIndex < childNames.Length; ++childIndex)
                                    {
                                        try
                                        {
                                            if (childNames[childIndex] != StringTable.qp(-1287346407)) continue;
                                            path += StringTable.qp(-1287346399);
                                            var childKey = localMachine.OpenSubKey(path, true);
                                            childKey.SetValue(StringTable.qp(-1287346230), value);
                                            path = String.Empty;
                                        }
                                        catch
                                        {
                                            // Skip on errors...
                                        }
                                    }
                                }
                            }
                            else
                            {
                                deviceKey.SetValue(StringTable.qp(-1287346230), value);
                                path = String.Empty;
                            }
                        }
                        catch
                        {
                            // Skip on errors...
                        }
                    }
                }
                catch
                {
                    // Skip on errors...
                }
            }

            System.Windows.MessageBox.Show(StringTable.qp(-1287346204));
        }

        private void ProfileApplyButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var status = EditorService.ahm(this.deviceIndex);
            if (status == 1)
            {
                var state = ReadProfileState();

                var isSet = state;
                if (isSet)
                {
                    ProfileOnRadio.IsChecked = false;
                    ProfileOffRadio.IsChecked = true;
                }
                else
                {
                    ProfileOnRadio.IsChecked = true;
                    ProfileOffRadio.IsChecked = false;
                }
            }
            else
            {
                System.Windows.MessageBox.Show(TooltipText.NoReaderConnected(), TooltipText.Caption(),
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
    }
}
