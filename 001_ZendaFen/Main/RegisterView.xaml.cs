using System.Windows.Controls;
using System.Windows.Media;

namespace App.Options
{
    public sealed partial class RegisterView : UserControl
    {
        public RegisterView(ImageSource image)
        {
            InitializeComponent();
            PreviewImage.Source = image;
        }

        public void ShowToolTips(bool show)
        {
            TitleBox.ToolTip = show ? TooltipText.aed() : null;
            SubtitleBox.ToolTip = show ? TooltipText.abq() : null;
            CodeBox.ToolTip = show ? TooltipText.acc() : null;
            DescriptionBox.ToolTip = show ? TooltipText.acb() : null;
            NoteBox.ToolTip = show ? TooltipText.acp() : null;
            ValueBox.ToolTip = show ? TooltipText.aat() : null;
            ExtraBox.ToolTip = show ? TooltipText.aao() : null;
            WidthBox.ToolTip = show ? TooltipText.aak() : null;
            HeightBox.ToolTip = show ? TooltipText.aeq() : null;
            PathBox.ToolTip = show ? TooltipText.acj() : null;
            ModifiedBox.ToolTip = show ? TooltipText.acl() : null;
        }
    }
}
