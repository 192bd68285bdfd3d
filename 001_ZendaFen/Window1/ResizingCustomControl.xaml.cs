using System.Windows.Controls;

namespace ZendaFen
{
    public sealed partial class ResizingCustomControl : UserControl
    {
        public ResizingCustomControl()
        {
            InitializeComponent();
        }
    }
}
