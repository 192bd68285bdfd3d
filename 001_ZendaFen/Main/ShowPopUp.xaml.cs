using System;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace App.Options
{
    public sealed partial class ShowPopUp : Popup
    {
        private readonly DispatcherTimer closeTimer = new DispatcherTimer();

        public ShowPopUp()
        {
            InitializeComponent();
            closeTimer.Interval = TimeSpan.FromSeconds(2);
            closeTimer.Tick += OnCloseTimer;
        }

        public void AutoRun()
        {
            IsOpen = true;
            closeTimer.Start();
        }

        private void OnCloseTimer(object sender, EventArgs e)
        {
            closeTimer.Stop();
            IsOpen = false;
        }
    }
}
