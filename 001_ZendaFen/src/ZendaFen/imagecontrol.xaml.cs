/*
 * Code-behind for a user control that only loads its XAML content; Window1 uses it as fallback
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZendaFen
{
    public partial class imagecontrol : UserControl
    {
        public imagecontrol()
        {
            InitializeComponent();
        }
    }
}
