using System.Windows.Controls;

namespace App.Options
{
    public sealed partial class InstallerPage
    {
        public Label ur => titleLabel;

        public Label us => statusLabel;

        public TextBox um => pathBox;

        public Button un => browseButton;

        public Button uo => startButton;

        public RichTextBox uq => logBox;

        public ProgressBar up => progressBar;

        public void HF_DisableUI(bool show) => ShowTooltips(show);
    }
}
