using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace App.Options
{
    [SuppressMessage("ReSharper", "UnusedVariable"), SuppressMessage("ReSharper", "PrivateFieldCanBeConvertedToLocalVariable")]
    public sealed partial class ComboBoxPage : IDataContextHost
    {
        public ComboBoxPage()
        {
            InitializeComponent();
        }
    }
}
