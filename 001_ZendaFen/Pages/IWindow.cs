using System.Windows;

public interface IWindow
{
    double Left { get; set; }

    double Top { get; set; }

    bool? DialogResult { get; set; }

    WindowStartupLocation WindowStartupLocation { get; set; }

    Window Owner { get; set; }

    bool? ShowDialog();
}
