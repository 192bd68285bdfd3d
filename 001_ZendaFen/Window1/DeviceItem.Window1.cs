using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class DeviceItem
    {
        public Button abk => bwt;

        public Image abm => bwv;

        public TextBlock abn => bww;
    }
}
