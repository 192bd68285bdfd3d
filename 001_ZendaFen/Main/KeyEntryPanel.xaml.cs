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
            details.nt = deviceName;
            ByteCodec.ahm(ref handle, ref details, EnvironmentCheck.bqt() ? (byte)1 : (byte)0);
            InputBox.IsEnabled = (details.nl & 34u) == 34u && details.nm > 0;
            StatusBox.Text = InputBox.IsEnabled ? Messages.bza() : ((details.nl & 512u) == 512u ? Messages.xz() : Messages.yj());
        }

        public void ShowToolTips(bool show)
        {
            StatusBox.ToolTip = show ? TooltipText.KeyEntryStatus() : null;
            InputBox.ToolTip = show ? TooltipText.KeyEntryInput() : null;
        }
    }
}
