using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class PopupControl
    {
        public Button wh => TriggerButton;

        public Border wg => FrameBorder;

        public bool wb { get => ThemeApplied; set => ThemeApplied = value; }

        public bool wc { get => IsPointerOverButton; set => IsPointerOverButton = value; }
    }
}
