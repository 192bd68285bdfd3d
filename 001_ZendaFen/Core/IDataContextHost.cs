using System.Windows;

public interface IDataContextHost
{
    object DataContext { get; set; }

    Point PointToScreen(Point point) => __ncba5c8a1a7f6291d8c01ceb0(point);

    Point __ncba5c8a1a7f6291d8c01ceb0(Point point) => PointToScreen(point);
}
