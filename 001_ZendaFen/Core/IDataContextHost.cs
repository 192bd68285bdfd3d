using System.Windows;

public interface IDataContextHost
{
    object DataContext { get; set; }

    Point PointToScreen(Point point);
}
