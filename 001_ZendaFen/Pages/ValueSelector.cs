using System.Windows.Controls;

namespace App.Options
{
    public sealed class ValueSelector : ComboBox
    {
    }
}
