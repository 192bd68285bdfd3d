/*
 * A WPF panel that shows card details. The constructor loads the XAML layout, puts the supplied
 * image into CardImage and paints six InfoBox and six DetailBox fields with the system control
 * colour. ShowToolTips turns tooltips on or off for those twelve boxes and for four StateLabel
 * controls, and brackets that work with two Diagnostics2.oh calls. The IDataContextHost members
 * forward to the control's own DataContext and PointToScreen, so callers can use the panel through
 * that interface alone.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Options
{
  /// <summary>
  /// Interaction logic for CardDetailsPanel.xaml
  /// </summary>
  public sealed partial class CardDetailsPanel : UserControl, IDataContextHost
  {
    /// <summary>
    /// The image is required because it is assigned directly to CardImage; a null image leaves
    /// CardImage with no picture rather than failing here.
    /// </summary>
    public CardDetailsPanel(ImageSource ibmImage)
    {
      // InitializeComponent creates the named elements from the XAML, so it must run first;
      // otherwise CardImage and the boxes are still null and the assignments below throw
      // NullReferenceException.
      InitializeComponent();
      CardImage.Source = ibmImage;
      // SystemColors.ControlBrush follows the current Windows theme's control face colour, so
      // these fields look like read-only display areas; the StateLabel controls are not repainted.
      DetailBox2.Background = SystemColors.ControlBrush;
      InfoBox2.Background = SystemColors.ControlBrush;
      InfoBox1.Background = SystemColors.ControlBrush;
      InfoBox4.Background = SystemColors.ControlBrush;
      InfoBox3.Background = SystemColors.ControlBrush;
      InfoBox5.Background = SystemColors.ControlBrush;
      DetailBox3.Background = SystemColors.ControlBrush;
      DetailBox4.Background = SystemColors.ControlBrush;
      DetailBox6.Background = SystemColors.ControlBrush;
      InfoBox6.Background = SystemColors.ControlBrush;
      DetailBox5.Background = SystemColors.ControlBrush;
      DetailBox1.Background = SystemColors.ControlBrush;
    }

    /// <summary>
    /// Активация/деактивация текста всплывающих подсказок полей.
    /// </summary>
    /// <param name="show">Отображать ли подсказки</param>
    public void ShowToolTips(bool show)
    {
      // The first argument is a StringTable.qp text with the text of show ("True" or "False")
      // appended; this call ends with true, and the call after the branches ends with false.
      Diagnostics2.oh(StringTable.qp(-1287354948) + show.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, StringTable.qp(-1287336844), StringTable.qp(-1287336937), true);
      bool value = show;

      /// В случае если значение true, то tooltip'ы отображаются, иначе - не отображаются
      if (value)
      {
        InfoBox1.ToolTip = TooltipText.Title();
        InfoBox2.ToolTip = TooltipText.Subtitle();
        InfoBox4.ToolTip = TooltipText.Code();
        InfoBox3.ToolTip = TooltipText.Description();
        InfoBox5.ToolTip = TooltipText.Note();
        InfoBox6.ToolTip = TooltipText.Value();
        DetailBox1.ToolTip = TooltipText.ExtraInformation();
        DetailBox2.ToolTip = TooltipText.Width();
        DetailBox6.ToolTip = TooltipText.CardDetails();
        DetailBox3.ToolTip = TooltipText.Owner();
        DetailBox4.ToolTip = TooltipText.CardData();
        DetailBox5.ToolTip = TooltipText.Created();
        // Three of these labels reuse their box's text: StateLabel3 uses the same text as
        // InfoBox3, StateLabel5 as InfoBox6, and StateLabel1 as InfoBox1; only StateLabel8 gets
        // its own caption text.
        StateLabel3.ToolTip = TooltipText.Description();
        StateLabel5.ToolTip = TooltipText.Value();
        StateLabel1.ToolTip = TooltipText.Title();
        StateLabel8.ToolTip = TooltipText.CaptionText();
      }
      else
      {
        // Assigning null removes the tooltip completely. This list has to name the same sixteen
        // controls as the branch above, or a control keeps its tooltip after tooltips are turned
        // off.
        InfoBox1.ToolTip = null;
        InfoBox2.ToolTip = null;
        InfoBox4.ToolTip = null;
        InfoBox3.ToolTip = null;
        InfoBox5.ToolTip = null;
        InfoBox6.ToolTip = null;
        DetailBox1.ToolTip = null;
        DetailBox2.ToolTip = null;
        DetailBox6.ToolTip = null;
        DetailBox3.ToolTip = null;
        DetailBox4.ToolTip = null;
        DetailBox5.ToolTip = null;
        StateLabel3.ToolTip = null;
        StateLabel5.ToolTip = null;
        StateLabel1.ToolTip = null;
        StateLabel8.ToolTip = null;
      }
      Diagnostics2.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287336844), StringTable.qp(-1287336937), false);
    }

    /// <summary>
    /// The explicit implementation reads and writes the inherited FrameworkElement.DataContext, so
    /// a value set through the interface drives the panel's XAML bindings in the same way as a
    /// direct assignment.
    /// </summary>
    object IDataContextHost.DataContext
    {
      get { return DataContext; }
      set { DataContext = value; }
    }

    /// <summary>
    /// Visual.PointToScreen converts a point in this control's coordinates to screen pixels, and
    /// throws InvalidOperationException while the control is not connected to a PresentationSource.
    /// </summary>
    Point IDataContextHost.PointToScreen(Point point)
    {
      return PointToScreen(point);
    }
  }
}
