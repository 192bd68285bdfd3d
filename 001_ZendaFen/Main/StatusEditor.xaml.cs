using System;
using System.Text;
using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class StatusEditor : UserControl
    {
        public StatusEditor(string deviceName, ref IntPtr handle)
        {
            InitializeComponent();
            byte key = EnvironmentCheck.bqt() ? (byte)1 : (byte)0;
            titleLabel.Content = deviceName;
            byte[] status = new byte[256];
            ByteCodec.ahm(status, key);
            statusBox.Text = Encoding.ASCII.GetString(status).TrimEnd('\0');
            modeBox.Text = EditorService.ahm(ref handle, deviceName, key).ToString();
        }

        public void ShowToolTips(bool show)
        {
            statusBox.ToolTip = modeBox.ToolTip = show ? TooltipText.StatusEditorStatus() : null;
        }
    }
}
