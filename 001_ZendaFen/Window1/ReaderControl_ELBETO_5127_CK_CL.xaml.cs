using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZendaFen
{
    public sealed partial class ReaderControl_ELBETO_5127_CK_CL : UserControl
    {
        public ReaderControl_ELBETO_5127_CK_CL(ImageSource logoSource, string readerName)
        {
            InitializeComponent();
            logo.Source = logoSource;
            ToolTip = readerName;
        }

        public void HF_EnableSetting(bool showTooltip)
        {
            Window1Panels.ShowToolTips(this, showTooltip);
        }
    }
}
