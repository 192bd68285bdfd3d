using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class DetailPanel : UserControl
    {
        public DetailPanel()
        {
            InitializeComponent();
        }
    }
}
