namespace App.Options
{
    public sealed partial class SettingsPage
    {
        public void HF_EnableSetting(bool show) => SetToolTips(show);
    }
}
