using System.Windows.Controls;

namespace App.Options
{
    public sealed class II11IliI1lI1 : UserControl
    {
    }
}
