/*
 * A WPF user control that shows a preview image next to fourteen detail boxes and a few labels.
 * The constructor loads the markup, sets the image and gives every box the system control
 * background. ShowToolTips turns help text on or off for all boxes and four labels at once. The
 * explicit interface members pass DataContext and PointToScreen straight through to the base
 * control.
 */
using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Drawing;

namespace App.Options
{
	public sealed partial class ImageDetailsPanel : System.Windows.Controls.UserControl, IDataContextHost, System.Windows.IInputElement, System.Windows.Markup.IComponentConnector
	{
		public ImageDetailsPanel(System.Windows.Media.ImageSource imageSource)
		{
			// This must run before anything else, because named elements such as PreviewImage and
			// the boxes are only set once the markup has loaded.
			this.InitializeComponent();
			// The image is shown as given; a null source leaves the preview empty.
			this.PreviewImage.Source = imageSource;
			// All fourteen boxes get SystemColors.ControlBrush, so their background follows the
			// current Windows control colour rather than a fixed one.
			this.WidthBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.SubtitleBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.TitleBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.CodeBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.DescriptionBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.NoteBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.OwnerBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.ValueBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.CreatedBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.ExtraBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.SizeBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.PathBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.ModifiedBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
			this.HeightBox.Background = (System.Windows.Media.Brush)System.Windows.SystemColors.ControlBrush;
		}

		public void ShowToolTips(bool show)
		{
			Diagnostics2.oh("value of sender = " + show.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, "CsTranslationSanity", "CheckCsWorkbenchTranslation", true);
			bool by = show;
			// True fills the ToolTip of all fourteen boxes and four labels from TooltipText; false
			// sets the same eighteen to null, which removes their tooltips. A box added to one
			// branch must be added to the other too.
			if (by)
			{
				this.TitleBox.ToolTip = TooltipText.Title();
				this.SubtitleBox.ToolTip = TooltipText.Subtitle();
				this.CodeBox.ToolTip = TooltipText.Code();
				this.DescriptionBox.ToolTip = TooltipText.Description();
				this.NoteBox.ToolTip = TooltipText.Note();
				this.ValueBox.ToolTip = TooltipText.Value();
				this.ExtraBox.ToolTip = TooltipText.ExtraInformation();
				this.WidthBox.ToolTip = TooltipText.Width();
				this.HeightBox.ToolTip = TooltipText.Height();
				this.OwnerBox.ToolTip = TooltipText.Owner();
				this.SizeBox.ToolTip = TooltipText.Size();
				this.PathBox.ToolTip = TooltipText.Path();
				this.ModifiedBox.ToolTip = TooltipText.Modified();
				this.CreatedBox.ToolTip = TooltipText.Created();
				// The label reuses its box's text, so hovering either one shows the same tip.
				this.DescriptionLabel.ToolTip = TooltipText.Description();
				this.ValueLabel.ToolTip = TooltipText.Value();
				this.TitleLabel.ToolTip = TooltipText.Title();
				this.DetailLabel.ToolTip = TooltipText.CaptionText();
			}
			else
			{
				this.TitleBox.ToolTip = null;
				this.SubtitleBox.ToolTip = null;
				this.CodeBox.ToolTip = null;
				this.DescriptionBox.ToolTip = null;
				this.NoteBox.ToolTip = null;
				this.ValueBox.ToolTip = null;
				this.ExtraBox.ToolTip = null;
				this.WidthBox.ToolTip = null;
				this.HeightBox.ToolTip = null;
				this.OwnerBox.ToolTip = null;
				this.SizeBox.ToolTip = null;
				this.PathBox.ToolTip = null;
				this.ModifiedBox.ToolTip = null;
				this.CreatedBox.ToolTip = null;
				this.DescriptionLabel.ToolTip = null;
				this.ValueLabel.ToolTip = null;
				this.TitleLabel.ToolTip = null;
				this.DetailLabel.ToolTip = null;
			}
			Diagnostics2.oh("...after value changed", string.Empty, string.Empty, "CsTranslationSanity", "CheckCsWorkbenchTranslation", false);
		}

		private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Getting or setting through IDataContextHost touches the control's own DataContext, which
		/// WPF passes down to child elements that don't set one.
		/// </summary>
		object IDataContextHost.DataContext
		{
			get
			{
				return base.DataContext;
			}
			set
			{
				base.DataContext = value;
			}
		}

		/// <summary>
		/// Converts a point from this control's coordinates to screen pixels. WPF throws if the
		/// control isn't yet connected to a window.
		/// </summary>
		System.Windows.Point IDataContextHost.PointToScreen(System.Windows.Point point)
		{
			return base.PointToScreen(point);
		}
	}
}
