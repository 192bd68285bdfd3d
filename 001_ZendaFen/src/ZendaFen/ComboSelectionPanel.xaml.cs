/*
 * A panel whose constructor only loads its XAML, and which exposes its DataContext and
 * point-to-screen conversion through IDataContextHost by forwarding to the inherited members.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Options
{
  /// <summary>
  /// Interaction logic for ComboSelectionPanel.xaml
  /// </summary>
  public sealed partial class ComboSelectionPanel : UserControl, IDataContextHost
  {
    public ComboSelectionPanel()
    {
      InitializeComponent();
    }

    object IDataContextHost.DataContext
    {
      get { return DataContext; }
      set { DataContext = value; }
    }

    Point IDataContextHost.PointToScreen(Point point)
    {
      return PointToScreen(point);
    }
  }
}
