/*
 * Reads a device reader's mode through ReaderApi when the control is built and shows it in two
 * radio buttons. A mode other than 0 or 1 disables the mode group and both buttons and shows a
 * status label. Apply writes the checked mode back and Reset asks ReaderApi to reset it, both
 * using the serial number and handle stored by the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZendaFen
{
    /// <summary>
    /// Interaction logic for ReaderSettingsControl.xaml
    /// </summary>
    public sealed partial class ReaderSettingsControl : UserControl
    {
        DeviceRecord deviceRecord;
        string deviceSN = "";
        byte readerMode;
        IntPtr devHandle;
        /// <summary>
        /// The handle is copied into a field, so later ref calls that change it update that field
        /// and not the caller's variable.
        /// </summary>
        public ReaderSettingsControl(string deviceSN, ref IntPtr devHandle)
        {
            try
            {
                InitializeComponent();
                this.deviceSN = deviceSN;
                this.deviceRecord.SerialNumber = deviceSN;
                this.devHandle = devHandle;
                // The returned byte chooses the UI state: 1 checks ModeOneRadio, 0 checks
                // ModeZeroRadio, and any other value, such as 2, locks the controls.
                this.readerMode = ReaderApi.GetReaderMode(ref this.devHandle, this.deviceSN, 1);
                if (this.readerMode == 1)
                {
                    this.ModeOneRadio.IsChecked = true;
                    this.ModeGroup.IsEnabled = true;
                    this.ApplyButton.IsEnabled = true;
                    this.ResetButton.IsEnabled = true;
                }
                else if (this.readerMode == 0)
                {
                    this.ModeZeroRadio.IsChecked = true;
                    this.ModeGroup.IsEnabled = true;
                    this.ApplyButton.IsEnabled = true;
                    this.ResetButton.IsEnabled = true;
                }
                else
                {
                    this.ModeGroup.IsEnabled = false;
                    this.StatusLabel.Visibility = System.Windows.Visibility.Visible;
                    this.ApplyButton.IsEnabled = false;
                    this.ResetButton.IsEnabled = false;
                }

            }
            catch (Exception ex)
            {
                // Any failure, including one in InitializeComponent, is shown to the user and not
                // rethrown, so the control can be left partly set up.
                Logger.ShowMessage(ex.ToString(), "Error", "OK");
            }
        }

        private void ApplyButton_Click(object sender, RoutedEventArgs e)
        {    
            // Starts at 0, so if neither radio is checked, mode 0 is written.
            byte rou = 0;
            if ((bool)this.ModeZeroRadio.IsChecked==true)
            {
                rou = 0;
            }
            else if ((bool)this.ModeOneRadio.IsChecked==true)
            {
                rou = 1;
            }

            ReaderApi.SetReaderMode(ref this.devHandle,this.deviceSN,rou,1);
        }
        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            ReaderApi.ResetReaderMode(ref this.devHandle, this.deviceSN, 1);
        }
        public void UpdateToolTips(bool showTooltip)
        {
            try
            {
                if (showTooltip == true)
                {
                    this.ModeOneRadio.ToolTip = MessageText.ModeOneToolTip();
                    this.ModeZeroRadio.ToolTip = MessageText.ModeZeroToolTip();
                }
                else
                {
                    // Setting null removes the tooltips instead of leaving the old text.
                    this.ModeOneRadio.ToolTip = null;
                    this.ModeZeroRadio.ToolTip = null;
                }
            }
            catch (Exception ex)
            {
                Logger.ShowMessage(ex.ToString(), "Error", "OK");
            }
        }

    }
}
