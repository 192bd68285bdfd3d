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
            details.nt = deviceName;
            ByteCodec.ahm(ref handle, ref details, EnvironmentCheck.bqt() ? (byte)1 : (byte)0);
            readyFlag.IsChecked = (details.nl & 34u) == 34u;
            notReadyFlag.IsChecked = (details.nl & 16u) == 16u;
            inUseFlag.IsChecked = (details.nl & 512u) == 512u;
            flagsBox.Text = details.nl.ToString("X8");
        }

        public void ShowToolTips(bool show)
        {
            flagsBox.ToolTip = show ? TooltipText.FlagEditorFlags() : null;
        }
    }
}
