using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class KeyEntryPanel
    {
        public TextBox so => bwi;

        public TextBox ss => bwm;

        public void HF_EnableSetting(bool show) => ShowToolTips(show);
    }
}
