namespace App.Options
{
    public sealed partial class ModeSelectorPanel
    {
        public byte[] tg => Packet;

        public void HF_EnableSetting(bool show) => ApplyTooltips(show);
    }
}
