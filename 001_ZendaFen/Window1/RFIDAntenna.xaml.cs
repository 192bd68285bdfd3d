using System.Windows.Controls;

namespace ZendaFen
{
    public sealed partial class RFIDAntenna : UserControl
    {
        public RFIDAntenna()
        {
            InitializeComponent();
        }
    }
}
