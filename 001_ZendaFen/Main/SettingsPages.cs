global using StatusEditor = App.Options.ReaderSettingsPage;
global using SlotConfigPanel = App.Options.ContactlessSettingsPage;

namespace App.Options
{
    public sealed partial class ReaderSettingsPage
    {
        public void ShowToolTips(bool show) => UpdateToolTips(show);
    }

    public sealed partial class ContactlessSettingsPage
    {
        public void SetToolTips(bool show) => SetToolTipsEnabled(show);
    }
}
