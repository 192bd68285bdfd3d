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
			this.InitializeComponent();
			this.PreviewImage.Source = imageSource;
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
			if (by)
			{
				this.TitleBox.ToolTip = TooltipText.aed();
				this.SubtitleBox.ToolTip = TooltipText.abq();
				this.CodeBox.ToolTip = TooltipText.acc();
				this.DescriptionBox.ToolTip = TooltipText.acb();
				this.NoteBox.ToolTip = TooltipText.acp();
				this.ValueBox.ToolTip = TooltipText.aat();
				this.ExtraBox.ToolTip = TooltipText.aao();
				this.WidthBox.ToolTip = TooltipText.aak();
				this.HeightBox.ToolTip = TooltipText.aeq();
				this.OwnerBox.ToolTip = TooltipText.ada();
				this.SizeBox.ToolTip = TooltipText.adb();
				this.PathBox.ToolTip = TooltipText.acj();
				this.ModifiedBox.ToolTip = TooltipText.acl();
				this.CreatedBox.ToolTip = TooltipText.abp();
				this.DescriptionLabel.ToolTip = TooltipText.abx();
				this.ValueLabel.ToolTip = TooltipText.adv();
				this.TitleLabel.ToolTip = TooltipText.aea();
				this.DetailLabel.ToolTip = TooltipText.aeu();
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

		System.Windows.Point IDataContextHost.PointToScreen(System.Windows.Point point)
		{
			return base.PointToScreen(point);
		}
	}
}
