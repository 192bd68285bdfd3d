namespace App.Options
{
    public sealed partial class InstallerPage
    {
        public void HF_DisableUI(bool show) => ShowTooltips(show);
    }
}
