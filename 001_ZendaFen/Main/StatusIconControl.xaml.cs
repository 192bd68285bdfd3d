using System.Windows.Controls;
using System.Windows.Media;

namespace App.Options
{
    public sealed partial class StatusIconControl : UserControl
    {
        public StatusIconControl()
        {
            InitializeComponent();
        }

        public void ShowStatus(string status, bool connected)
        {
            StatusLight.Fill = connected ? Brushes.Green : Brushes.Gray;
            StatusText.Text = status;
        }
    }
}
