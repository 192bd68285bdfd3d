/*
 * A WPF user control that shows a supplied preview image next to a set of text boxes and labels,
 * and exposes its data context and screen-coordinate mapping through IDataContextHost. The
 * constructor loads the XAML-defined elements, hides one tab depending on the device name, and
 * gives fifteen text boxes the system control brush as background. SetTooltipsVisible either
 * assigns TooltipText strings to seventeen elements or clears them all.
 */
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
            // Must run before any named element is touched, since those fields stay null until the
            // XAML is loaded.
            this.InitializeComponent();
            // Hides the tab when the device name contains either of two substrings taken from
            // StringTable; a null deviceName throws here.
            var hideOptionalTab = deviceName.Contains(StringTable.qp(-1287336784)) || deviceName.Contains(StringTable.qp(-1287337141));
            if (hideOptionalTab)
            {
                // Hidden keeps the tab's layout space, unlike Collapsed.
                this.OptionalTab.Visibility = System.Windows.Visibility.Hidden;
            }
            this.PreviewImage.Source = image;
            // Gives each listed text box the system control colour.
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
            // True fills every tooltip with fresh text from TooltipText, so calling it again just
            // reassigns them.
            if (visible)
            {
                this.ValueTextBox2.ToolTip = TooltipText.Value2();
                this.ValueTextBox1.ToolTip = TooltipText.Subtitle();
                this.ValueTextBox4.ToolTip = TooltipText.Value4();
                this.ValueTextBox5.ToolTip = TooltipText.Value5();
                this.DetailTextBox1.ToolTip = TooltipText.Note();
                this.ValueTextBox6.ToolTip = TooltipText.Value6();
                this.DetailTextBox4.ToolTip = TooltipText.Height();
                this.DetailTextBox3.ToolTip = TooltipText.Width();
                this.ListTextBox5.ToolTip = TooltipText.Path();
                this.ListTextBox1.ToolTip = TooltipText.Owner();
                this.ListTextBox4.ToolTip = TooltipText.Size();
                this.ListTextBox3.ToolTip = TooltipText.Created();
                this.ListTextBox2.ToolTip = TooltipText.Modified();
                // Two labels also get tooltips, not only text boxes.
                this.DetailLabel3.ToolTip = TooltipText.Title();
                this.CaptionLabel1.ToolTip = TooltipText.CaptionText();
                this.DetailTextBox2.ToolTip = TooltipText.ExtraInformation();
                this.ValueTextBox3.ToolTip = TooltipText.Value3();
            }
            else
            {
                // Setting null removes the tooltip entirely, so nothing pops up on hover.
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

        /// <summary>
        /// Explicit implementation, reachable only through an IDataContextHost reference; it
        /// forwards to the element's own DataContext, which child elements inherit.
        /// </summary>
        object IDataContextHost.DataContext
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }
        /// <summary>
        /// Forwards to Visual.PointToScreen, which needs the control to be shown in a window or
        /// other presentation source.
        /// </summary>
        System.Windows.Point IDataContextHost.PointToScreen(System.Windows.Point point)
        {
            return this.PointToScreen(point);
        }
    }
}
