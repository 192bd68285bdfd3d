/*
 * Code-behind for a toggle button that only loads its XAML-defined content when it is constructed.
 */
namespace ZendaFen
{
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    public partial class AFIButton : ToggleButton
    {
        public AFIButton()
        {
            this.InitializeComponent();
        }
    }
}
