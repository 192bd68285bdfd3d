using System.Windows.Controls;

namespace ZendaFen
{
    public sealed partial class ContactSettingControl : UserControl
    {
        public ContactSettingControl()
        {
            InitializeComponent();
        }

        public void HF_EnableSetting(bool showTooltip)
        {
            Window1Panels.ShowToolTips(this, showTooltip);
        }
    }
}
