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
	public sealed class ImageDetailsPanel : System.Windows.Controls.UserControl, IDataContextHost, System.Windows.IInputElement, System.Windows.Markup.IComponentConnector
	{
		internal System.Windows.Controls.Label CodeLabel;

		internal System.Windows.Controls.Label TitleLabel;

		internal System.Windows.Controls.Label SubtitleLabel;

		internal System.Windows.Controls.Label DescriptionLabel;

		internal System.Windows.Controls.Label NoteLabel;

		internal System.Windows.Controls.Label ValueLabel;

		internal System.Windows.Controls.Label StatusLabel;

		internal System.Windows.Controls.Label DetailLabel;

		internal System.Windows.Controls.GroupBox DetailsGroup;

		internal System.Windows.Controls.Label GroupLabel;

		internal System.Windows.Controls.TextBox ExtraBox;

		internal System.Windows.Controls.Label ExtraLabel;

		internal System.Windows.Controls.TextBox WidthBox;

		internal System.Windows.Controls.Label WidthLabel;

		internal System.Windows.Controls.TextBox HeightBox;

		internal System.Windows.Controls.Label HeightLabel;

		internal System.Windows.Controls.Grid RootGrid;

		internal System.Windows.Controls.TextBox OwnerBox;

		internal System.Windows.Controls.Label OwnerLabel;

		internal System.Windows.Controls.TextBox ModifiedBox;

		internal System.Windows.Controls.Label ModifiedLabel;

		internal System.Windows.Controls.TextBox CreatedBox;

		internal System.Windows.Controls.TextBox SizeBox;

		internal System.Windows.Controls.Label SizeLabel;

		internal System.Windows.Controls.TextBox PathBox;

		private bool _contentLoaded;

		internal System.Windows.Controls.TabControl MainTabs;

		internal System.Windows.Controls.Image PreviewImage;

		internal System.Windows.Controls.TextBox CodeBox;

		internal System.Windows.Controls.Label HeaderLabel;

		internal System.Windows.Controls.TextBox TitleBox;

		internal System.Windows.Controls.TextBox SubtitleBox;

		internal System.Windows.Controls.TextBox DescriptionBox;

		internal System.Windows.Controls.TextBox NoteBox;

		internal System.Windows.Controls.TextBox ValueBox;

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

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			System.Uri resourceLocator;
			bool by = _contentLoaded;
			if (!by)
			{
				_contentLoaded = true;
				resourceLocator = new System.Uri("/ZendaFen;component/forms/uc_environment.xaml", System.UriKind.Relative);
				System.Windows.Application.LoadComponent(this, resourceLocator);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			int @do = connectionId;
			switch (@do)
			{
				case 1:
					((ImageDetailsPanel)target).Loaded += this.OnLoaded;
					break;
				case 2:
					this.MainTabs = (System.Windows.Controls.TabControl)target;
					break;
				case 3:
					this.PreviewImage = (System.Windows.Controls.Image)target;
					break;
				case 4:
					this.CodeBox = (System.Windows.Controls.TextBox)target;
					break;
				case 5:
					this.HeaderLabel = (System.Windows.Controls.Label)target;
					break;
				case 6:
					this.TitleBox = (System.Windows.Controls.TextBox)target;
					break;
				case 7:
					this.SubtitleBox = (System.Windows.Controls.TextBox)target;
					break;
				case 8:
					this.DescriptionBox = (System.Windows.Controls.TextBox)target;
					break;
				case 9:
					this.NoteBox = (System.Windows.Controls.TextBox)target;
					break;
				case 10:
					this.ValueBox = (System.Windows.Controls.TextBox)target;
					break;
				case 11:
					this.CodeLabel = (System.Windows.Controls.Label)target;
					break;
				case 12:
					this.TitleLabel = (System.Windows.Controls.Label)target;
					break;
				case 13:
					this.SubtitleLabel = (System.Windows.Controls.Label)target;
					break;
				case 14:
					this.DescriptionLabel = (System.Windows.Controls.Label)target;
					break;
				case 15:
					this.NoteLabel = (System.Windows.Controls.Label)target;
					break;
				case 16:
					this.ValueLabel = (System.Windows.Controls.Label)target;
					break;
				case 17:
					this.StatusLabel = (System.Windows.Controls.Label)target;
					break;
				case 18:
					this.DetailLabel = (System.Windows.Controls.Label)target;
					break;
				case 19:
					this.DetailsGroup = (System.Windows.Controls.GroupBox)target;
					break;
				case 20:
					this.GroupLabel = (System.Windows.Controls.Label)target;
					break;
				case 21:
					this.ExtraBox = (System.Windows.Controls.TextBox)target;
					break;
				case 22:
					this.ExtraLabel = (System.Windows.Controls.Label)target;
					break;
				case 23:
					this.WidthBox = (System.Windows.Controls.TextBox)target;
					break;
				case 24:
					this.WidthLabel = (System.Windows.Controls.Label)target;
					break;
				case 25:
					this.HeightBox = (System.Windows.Controls.TextBox)target;
					break;
				case 26:
					this.HeightLabel = (System.Windows.Controls.Label)target;
					break;
				case 27:
					this.RootGrid = (System.Windows.Controls.Grid)target;
					break;
				case 28:
					this.OwnerBox = (System.Windows.Controls.TextBox)target;
					break;
				case 29:
					this.OwnerLabel = (System.Windows.Controls.Label)target;
					break;
				case 30:
					this.ModifiedBox = (System.Windows.Controls.TextBox)target;
					break;
				case 31:
					this.ModifiedLabel = (System.Windows.Controls.Label)target;
					break;
				case 32:
					this.CreatedBox = (System.Windows.Controls.TextBox)target;
					break;
				case 33:
					this.SizeBox = (System.Windows.Controls.TextBox)target;
					break;
				case 34:
					this.SizeLabel = (System.Windows.Controls.Label)target;
					break;
				case 35:
					this.PathBox = (System.Windows.Controls.TextBox)target;
					break;
				default:
					_contentLoaded = true;
					break;
			}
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

		System.Windows.Point IDataContextHost.__ncba5c8a1a7f6291d8c01ceb0(System.Windows.Point point)
		{
			return base.PointToScreen(point);
		}
	}
}
