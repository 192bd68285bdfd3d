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
            TitleBox.ToolTip = show ? TooltipText.Title() : null;
            SubtitleBox.ToolTip = show ? TooltipText.Subtitle() : null;
            CodeBox.ToolTip = show ? TooltipText.Code() : null;
            DescriptionBox.ToolTip = show ? TooltipText.Description() : null;
            NoteBox.ToolTip = show ? TooltipText.Note() : null;
            ValueBox.ToolTip = show ? TooltipText.Value() : null;
            ExtraBox.ToolTip = show ? TooltipText.ExtraInformation() : null;
            WidthBox.ToolTip = show ? TooltipText.Width() : null;
            HeightBox.ToolTip = show ? TooltipText.Height() : null;
            PathBox.ToolTip = show ? TooltipText.Path() : null;
            ModifiedBox.ToolTip = show ? TooltipText.Modified() : null;
        }
    }
}
