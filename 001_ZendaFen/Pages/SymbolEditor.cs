using System.Windows.Controls;

namespace App.Options
{
    public sealed class SymbolEditor : Slider
    {
    }
}
