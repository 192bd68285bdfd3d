using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class SummaryView : UserControl
    {
        public SummaryView()
        {
            InitializeComponent();
        }
    }
}
