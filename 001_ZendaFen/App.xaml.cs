using System;
using System.Windows;

namespace ZendaFen.Startup
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            IntPtr handle = IntPtr.Zero;
            global::App.Options.MainWindow window = new global::App.Options.MainWindow(ref handle);
            window.Show();
        }
    }
}
