namespace App.Options
{
    public sealed partial class ModeSelectorPanel
    {
        public void HF_EnableSetting(bool show) => ApplyTooltips(show);
    }
}
