/*
 * A WPF window that forwards IDataContextHost's data context and point conversion to its inherited
 * Window members.
 */
namespace App.Options
{
  public sealed partial class MainWindow3 : System.Windows.Window, IDataContextHost, System.Windows.IInputElement, System.Windows.Markup.IComponentConnector
  {
    public MainWindow3()
    {
      InitializeComponent();
    }
    /// <summary>
    /// Explicit implementations are reachable only through an IDataContextHost reference.
    /// </summary>
    object IDataContextHost.DataContext
    {
      get
      {
        return DataContext;
      }
      set
      {
        DataContext = value;
      }
    }
    System.Windows.Point IDataContextHost.PointToScreen(System.Windows.Point point)
    {
      return PointToScreen(point);
    }
  }

}
