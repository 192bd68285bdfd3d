using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class LogoView : UserControl
    {
        public LogoView()
        {
            InitializeComponent();
        }
    }
}
