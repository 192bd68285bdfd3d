using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class DetailPanel
    {
        public TabControl ux => Tabs;

        public DataGrid vb => DeviceGrid;

        public DataGrid vd => ComponentGrid;

        public Label va => StatusLabel;

        public Image uz => StatusImage;
    }
}
