namespace App.Options
{
    public sealed partial class SettingsPage
    {
        private static bool axr(string name) => Profile.axr(name);
    }
}
