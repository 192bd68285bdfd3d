using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class SlotConfigPanel : UserControl
    {
        public SlotConfigPanel()
        {
            InitializeComponent();
        }

        public void SetToolTips(bool show)
        {
            noteText.ToolTip = show ? TooltipText.SlotConfigText() : null;
        }
    }
}
