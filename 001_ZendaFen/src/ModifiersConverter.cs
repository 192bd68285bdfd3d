/*
 * Converts between HidKeyboardModifiers values and their text for WPF bindings, handing both
 * directions to the TypeDescriptor converter for that type.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ZendaFen.Utilities;

namespace App.Options
{
    public sealed class ModifiersConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result;
            if (value is HidKeyboardModifiers)
            {
                result = TypeDescriptor.GetConverter(typeof(HidKeyboardModifiers)).ConvertToString(value);
            }
            else
            {
                // UnsetValue tells the binding that no value was produced, so the target falls
                // back instead of showing wrong data.
                result = DependencyProperty.UnsetValue;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result;
            var text = value as string;
            if (text != null)
            {
                // How text is parsed, and what happens on text it cannot parse, is up to that
                // registered converter.
                result = TypeDescriptor.GetConverter(typeof(HidKeyboardModifiers)).ConvertFromString(text);
            }
            else
            {
                // Non-string input, including null, yields no value for the source.
                result = DependencyProperty.UnsetValue;
            }
            return result;
        }
    }
}
