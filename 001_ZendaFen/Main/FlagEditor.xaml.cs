using System;
using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class FlagEditor : UserControl
    {
        public FlagEditor(string deviceName, ref IntPtr handle)
        {
            InitializeComponent();
            titleLabel.Content = deviceName;
            CardDetails details = default(CardDetails);
            details.DeviceName = deviceName;
            ByteCodec.ahm(ref handle, ref details, EnvironmentCheck.IsKioskOperationMode() ? (byte)1 : (byte)0);
            readyFlag.IsChecked = (details.StatusFlags & 34u) == 34u;
            notReadyFlag.IsChecked = (details.StatusFlags & 16u) == 16u;
            inUseFlag.IsChecked = (details.StatusFlags & 512u) == 512u;
            flagsBox.Text = details.StatusFlags.ToString("X8");
        }

        public void ShowToolTips(bool show)
        {
            flagsBox.ToolTip = show ? TooltipText.FlagEditorFlags() : null;
        }
    }
}
