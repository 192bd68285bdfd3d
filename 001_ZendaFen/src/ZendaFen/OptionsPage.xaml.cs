using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace App.Options
{
	[SuppressMessage("ReSharper", "PrivateFieldCanBeConvertedToLocalVariable")]
    public sealed partial class OptionsPage : IDataContextHost
    {
        public OptionsPage()
        {
            InitializeComponent();
        }
    }
}
