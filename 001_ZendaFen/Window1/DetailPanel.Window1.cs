using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class DetailPanel
    {
        public TabControl ux => brc;

        public DataGrid vb => brg;

        public DataGrid vd => bri;

        public Label va => brf;

        public Image uz => bre;
    }
}
