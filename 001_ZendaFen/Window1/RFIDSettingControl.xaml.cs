using System;
using System.Windows;
using System.Windows.Controls;

namespace ZendaFen
{
    public sealed partial class RFIDSettingControl : UserControl
    {
        private readonly string readerName;
        private IntPtr readerHandle;

        public RFIDSettingControl(string readerName, ref IntPtr readerHandle)
        {
            InitializeComponent();
            this.readerName = readerName;
            this.readerHandle = readerHandle;
            ReaderNameLabel.Content = readerName;
            CardText.Text = Window1Panels.ReadCard(ref this.readerHandle, readerName);
        }

        private void OnReadClick(object sender, RoutedEventArgs e)
        {
            CardText.Text = Window1Panels.ReadCard(ref readerHandle, readerName);
        }

        public void HF_EnableSettingS(bool showTooltip)
        {
            Window1Panels.ShowToolTips(this, showTooltip);
        }
    }
}
