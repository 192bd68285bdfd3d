using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class DeviceItem : UserControl
    {
        public DeviceItem()
        {
            InitializeComponent();
        }
    }
}
