using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class DeviceItem
    {
        public Button abk => ItemButton;

        public Image abm => IconImage;

        public TextBlock abn => NameText;
    }
}
