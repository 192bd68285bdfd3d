/*
 * A WPF panel that shows reader details. The constructor stores the device name and calls
 * ApplyBackgrounds, which loads the XAML and paints ten InfoBox and five DetailBox fields with the
 * system control colour. SetImage puts a preview picture into PreviewImage after construction.
 * ShowToolTips sets or clears tooltips on the same fifteen fields and brackets that work with two
 * Diagnostics2.oh calls. The IDataContextHost members forward to the control's own DataContext and
 * PointToScreen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using HidGlobal.OK.Readers;

namespace App.Options
{
  /// <summary>
  /// Interaction logic for ReaderDetailsPanel.xaml
  /// </summary>
  public sealed partial class ReaderDetailsPanel : UserControl, IDataContextHost
  {
    private string _deviceName;

    /// <summary>
    /// ApplyBackgrounds is called here because InitializeComponent runs inside it. SetImage and
    /// ShowToolTips touch named elements, so they are only usable once this constructor has
    /// finished.
    /// </summary>
    public ReaderDetailsPanel(string deviceName)
    {
      /// Задание имени устройства равным deviceName
      _deviceName = deviceName;
      /// Запуск метода <see cref="ApplyBackgrounds"/>
      ApplyBackgrounds();
    }

    /// <summary>
    /// Репрезент Singleton-класса ContextHandler
    /// </summary>
    public static IContextHandler ContextHandler = HidGlobal.OK.Readers.ContextHandler.Instance;

    /// <summary>
    /// Метод ApplyBackgrounds. Загружает разметку и устанавливает цвет для некоторых полей в TabControl'е.
    /// </summary>
    public void ApplyBackgrounds()
    {
      // The generated InitializeComponent returns early on later calls, so calling
      // ApplyBackgrounds again only reapplies the brushes and does not reload the layout.
      InitializeComponent();
      // ControlBrush follows the Windows theme's control face colour, giving all fifteen fields
      // the look of read-only display areas.
      InfoBox1.Background = SystemColors.ControlBrush;
      InfoBox2.Background = SystemColors.ControlBrush;
      InfoBox3.Background = SystemColors.ControlBrush;
      InfoBox5.Background = SystemColors.ControlBrush;
      InfoBox7.Background = SystemColors.ControlBrush;
      InfoBox9.Background = SystemColors.ControlBrush;
      InfoBox10.Background = SystemColors.ControlBrush;
      InfoBox6.Background = SystemColors.ControlBrush;
      InfoBox8.Background = SystemColors.ControlBrush;
      DetailBox1.Background = SystemColors.ControlBrush;
      DetailBox2.Background = SystemColors.ControlBrush;
      DetailBox3.Background = SystemColors.ControlBrush;
      DetailBox5.Background = SystemColors.ControlBrush;
      DetailBox4.Background = SystemColors.ControlBrush;
      InfoBox4.Background = SystemColors.ControlBrush;
    }
    /// <summary>
    /// SetImage can be called any number of times after construction; each call replaces
    /// PreviewImage.Source, and null leaves the preview empty.
    /// </summary>
    public void SetImage(ImageSource ibmImage)
    {
      PreviewImage.Source = ibmImage;
    }

    /// <summary>
    /// Активация/деактивация текста всплывающих подсказок полей.
    /// </summary>
    /// <param name="show">Отображать ли подсказки</param>
    public void ShowToolTips(bool show)
    {
      // The first argument is a StringTable.qp text with show's text ("True" or "False") appended;
      // this call ends with true, and the closing call ends with false.
      Diagnostics2.oh(StringTable.qp(-1287354948) + show.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, StringTable.qp(-1287336844), StringTable.qp(-1287336937), true);
      bool value = show;

      /// В случае если значение true, то tooltip'ы отображаются, иначе - не отображаются
      if (value)
      {
        // The texts come from TooltipText on every call. Subtitle, Note, ExtraInformation, Width,
        // Owner, Title and Code are the same texts that the card panel uses; the reader-specific
        // fields get their own entries.
        InfoBox9.ToolTip = TooltipText.Subtitle();
        InfoBox7.ToolTip = TooltipText.Note();
        DetailBox1.ToolTip = TooltipText.ExtraInformation();
        DetailBox2.ToolTip = TooltipText.Width();
        DetailBox4.ToolTip = TooltipText.Owner();
        InfoBox1.ToolTip = TooltipText.ReaderName();
        InfoBox2.ToolTip = TooltipText.ProductName();
        InfoBox3.ToolTip = TooltipText.SerialNumber();
        InfoBox5.ToolTip = TooltipText.DriverVersion();
        InfoBox6.ToolTip = TooltipText.FirmwareVersion();
        InfoBox8.ToolTip = TooltipText.Title();
        InfoBox10.ToolTip = TooltipText.Value6();
        DetailBox3.ToolTip = TooltipText.Code();
        DetailBox5.ToolTip = TooltipText.Protocol();
        InfoBox4.ToolTip = TooltipText.Vendor();
      }
      else
      {
        // Null removes each tooltip, so no popup appears. This list must stay in step with the
        // fifteen fields set above, or a field keeps its tooltip after tooltips are switched off.
        InfoBox9.ToolTip = null;
        InfoBox7.ToolTip = null;
        DetailBox1.ToolTip = null;
        DetailBox2.ToolTip = null;
        DetailBox4.ToolTip = null;
        InfoBox1.ToolTip = null;
        InfoBox2.ToolTip = null;
        InfoBox3.ToolTip = null;
        InfoBox5.ToolTip = null;
        InfoBox6.ToolTip = null;
        InfoBox8.ToolTip = null;
        InfoBox10.ToolTip = null;
        DetailBox3.ToolTip = null;
        DetailBox5.ToolTip = null;
        InfoBox4.ToolTip = null;
      }
      Diagnostics2.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287336844), StringTable.qp(-1287336937), false);
    }

    /// <summary>
    /// Reading or writing through the interface uses the inherited DataContext, so bindings
    /// declared in the XAML react to it.
    /// </summary>
    object IDataContextHost.DataContext
    {
      get { return DataContext; }
      set { DataContext = value; }
    }

    /// <summary>
    /// Converts a point in this panel's coordinates to screen pixels; WPF throws
    /// InvalidOperationException if the panel is not connected to a PresentationSource.
    /// </summary>
    Point IDataContextHost.PointToScreen(Point point)
    {
      return PointToScreen(point);
    }
  }
}
