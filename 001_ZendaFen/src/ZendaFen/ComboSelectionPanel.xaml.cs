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

    Point IDataContextHost.__ncba5c8a1a7f6291d8c01ceb0(Point point)
    {
      return PointToScreen(point);
    }
  }
}
