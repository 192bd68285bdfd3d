namespace App.Options
{
    public sealed partial class KeyEntryPanel
    {
        public void HF_EnableSetting(bool show) => ShowToolTips(show);
    }
}
