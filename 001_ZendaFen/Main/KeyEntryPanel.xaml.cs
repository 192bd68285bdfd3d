using System;
using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class KeyEntryPanel : UserControl
    {
        public KeyEntryPanel(IntPtr handle, string deviceName)
        {
            InitializeComponent();
            titleLabel.Content = deviceName;
            CardDetails details = default(CardDetails);
            details.DeviceName = deviceName;
            ByteCodec.ahm(ref handle, ref details, EnvironmentCheck.IsKioskOperationMode() ? (byte)1 : (byte)0);
            InputBox.IsEnabled = (details.StatusFlags & 34u) == 34u && details.DescriptorLength > 0;
            StatusBox.Text = InputBox.IsEnabled ? Messages.DeviceReady() : ((details.StatusFlags & 512u) == 512u ? Messages.DeviceInUse() : Messages.DeviceNotReady());
        }

        public void ShowToolTips(bool show)
        {
            StatusBox.ToolTip = show ? TooltipText.KeyEntryStatus() : null;
            InputBox.ToolTip = show ? TooltipText.KeyEntryInput() : null;
        }
    }
}
