using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace App.Options
{
    public sealed partial class KeyboardPanel : System.Windows.Controls.UserControl, IDataContextHost
    {
        
        public KeyboardPanel(System.Windows.Media.ImageSource image, string deviceName)
        {
            this.InitializeComponent();
            var hideOptionalTab = deviceName.Contains(StringTable.qp(-1287336784)) || deviceName.Contains(StringTable.qp(-1287337141));
            if (hideOptionalTab)
            {
                this.OptionalTab.Visibility = System.Windows.Visibility.Hidden;
            }
            this.PreviewImage.Source = image;
            this.DetailTextBox3.Background = System.Windows.SystemColors.ControlBrush;
            this.ValueTextBox1.Background = System.Windows.SystemColors.ControlBrush;
            this.DetailTextBox4.Background = System.Windows.SystemColors.ControlBrush;
            this.ListTextBox4.Background = System.Windows.SystemColors.ControlBrush;
            this.ListTextBox5.Background = System.Windows.SystemColors.ControlBrush;
            this.ListTextBox2.Background = System.Windows.SystemColors.ControlBrush;
            this.ListTextBox1.Background = System.Windows.SystemColors.ControlBrush;
            this.ValueTextBox2.Background = System.Windows.SystemColors.ControlBrush;
            this.ValueTextBox4.Background = System.Windows.SystemColors.ControlBrush;
            this.DetailTextBox1.Background = System.Windows.SystemColors.ControlBrush;
            this.ListTextBox3.Background = System.Windows.SystemColors.ControlBrush;
            this.ValueTextBox6.Background = System.Windows.SystemColors.ControlBrush;
            this.ValueTextBox5.Background = System.Windows.SystemColors.ControlBrush;
            this.DetailTextBox2.Background = System.Windows.SystemColors.ControlBrush;
            this.ValueTextBox3.Background = System.Windows.SystemColors.ControlBrush;
        }
        public void SetTooltipsVisible(bool visible)
        {
            if (visible)
            {
                this.ValueTextBox2.ToolTip = TooltipText.aeb();
                this.ValueTextBox1.ToolTip = TooltipText.abq();
                this.ValueTextBox4.ToolTip = TooltipText.adx();
                this.ValueTextBox5.ToolTip = TooltipText.abv();
                this.DetailTextBox1.ToolTip = TooltipText.acp();
                this.ValueTextBox6.ToolTip = TooltipText.abr();
                this.DetailTextBox4.ToolTip = TooltipText.aeq();
                this.DetailTextBox3.ToolTip = TooltipText.aak();
                this.ListTextBox5.ToolTip = TooltipText.acj();
                this.ListTextBox1.ToolTip = TooltipText.ada();
                this.ListTextBox4.ToolTip = TooltipText.adb();
                this.ListTextBox3.ToolTip = TooltipText.abp();
                this.ListTextBox2.ToolTip = TooltipText.acl();
                this.DetailLabel3.ToolTip = TooltipText.aea();
                this.CaptionLabel1.ToolTip = TooltipText.aeu();
                this.DetailTextBox2.ToolTip = TooltipText.aao();
                this.ValueTextBox3.ToolTip = TooltipText.aec();
            }
            else
            {
                this.ValueTextBox2.ToolTip = null;
                this.ValueTextBox1.ToolTip = null;
                this.ValueTextBox4.ToolTip = null;
                this.ValueTextBox5.ToolTip = null;
                this.DetailTextBox1.ToolTip = null;
                this.ValueTextBox6.ToolTip = null;
                this.DetailTextBox2.ToolTip = null;
                this.DetailTextBox3.ToolTip = null;
                this.DetailTextBox4.ToolTip = null;
                this.ListTextBox1.ToolTip = null;
                this.ListTextBox5.ToolTip = null;
                this.ListTextBox3.ToolTip = null;
                this.ListTextBox4.ToolTip = null;
                this.DetailLabel3.ToolTip = null;
                this.CaptionLabel1.ToolTip = null;
                this.ValueTextBox3.ToolTip = null;
                this.ListTextBox2.ToolTip = null;
            }
        }

        object IDataContextHost.DataContext
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }
        System.Windows.Point IDataContextHost.PointToScreen(System.Windows.Point point)
        {
            return this.PointToScreen(point);
        }
    }
}
