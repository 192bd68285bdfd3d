using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class KeyEntryPanel
    {
        public TextBox so => StatusBox;

        public TextBox ss => InputBox;

        public void HF_EnableSetting(bool show) => ShowToolTips(show);
    }
}
