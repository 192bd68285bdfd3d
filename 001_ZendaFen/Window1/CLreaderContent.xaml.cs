using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZendaFen
{
    public sealed partial class CLreaderContent : UserControl
    {
        public CLreaderContent(ImageSource logoSource)
        {
            InitializeComponent();
            logo.Source = logoSource;
        }

        public void HF_EnableSetting(bool showTooltip)
        {
            Window1Panels.ShowToolTips(this, showTooltip);
        }
    }
}
