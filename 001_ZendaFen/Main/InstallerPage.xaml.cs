using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace App.Options
{
    public sealed partial class InstallerPage : UserControl
    {
        private const int BlockSize = 4096;

        private IntPtr handle;
        private byte key;
        private byte[] image;
        private int written;
        private readonly DispatcherTimer writeTimer = new DispatcherTimer();

        public InstallerPage(ref IntPtr deviceHandle, ref string status)
        {
            InitializeComponent();
            handle = deviceHandle;
            key = EnvironmentCheck.IsKioskOperationMode() ? (byte)1 : (byte)0;
            statusLabel.Content = StringTable.qp(-1287331446);
            status = statusLabel.Content.ToString();
            writeTimer.Interval = TimeSpan.FromMilliseconds(50);
            writeTimer.Tick += OnWriteTimer;
        }

        public bool IsUpdating
        {
            get { return writeTimer.IsEnabled; }
        }

        public void ShowTooltips(bool show)
        {
            browseButton.ToolTip = show ? TooltipText.InstallerBrowse() : null;
            startButton.ToolTip = show ? TooltipText.InstallerStart() : null;
        }

        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            if (dialog.ShowDialog() == true)
            {
                pathBox.Text = dialog.FileName;
                startButton.IsEnabled = File.Exists(dialog.FileName);
                progressBar.Value = 0;
            }
        }

        private void OnStartClick(object sender, RoutedEventArgs e)
        {
            try
            {
                image = File.ReadAllBytes(pathBox.Text);
                written = 0;
                AddLog(pathBox.Text + " (" + image.Length + ")");
                statusLabel.Content = StringTable.qp(-1287349495);
                browseButton.IsEnabled = startButton.IsEnabled = false;
                writeTimer.Start();
            }
            catch (Exception ex)
            {
                AddLog(ex.Message);
                statusLabel.Content = Messages.UpdateFailed();
            }
        }

        private void OnWriteTimer(object sender, EventArgs e)
        {
            int count = Math.Min(BlockSize, image.Length - written);
            if (ByteCodec.WriteFirmware(ref handle, Convert.ToString(titleLabel.Content), image, written, count, key) != 1)
            {
                writeTimer.Stop();
                AddLog(Messages.UpdateFailed() + " @" + written);
                statusLabel.Content = Messages.UpdateFailed();
                browseButton.IsEnabled = true;
                return;
            }
            written += count;
            progressBar.Value = image.Length == 0 ? 100 : written * 100.0 / image.Length;
            if (written >= image.Length)
            {
                writeTimer.Stop();
                AddLog(Messages.UpdateFinished());
                statusLabel.Content = Messages.UpdateFinished();
                browseButton.IsEnabled = true;
            }
        }

        private void AddLog(string line)
        {
            logBox.Document.Blocks.Add(new Paragraph(new Run(line)));
            logBox.ScrollToEnd();
        }
    }
}
