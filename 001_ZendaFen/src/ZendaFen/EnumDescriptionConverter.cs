using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace App.Options
{
  /// <summary>
  /// Конвертер, возвращающий описание enum-элемента из атрибута <see cref="DescriptionAttribute"/>.
  /// </summary>
  public sealed class EnumDescriptionConverter : IValueConverter
  {
    /// <summary>
    /// Метод, возвращающий описание enum-элемента.
    /// </summary>
    /// <param name="value">Значение enum-элемента</param>
    /// <returns>Описание enum-элемента</returns>
    private static string GetDescription(Enum value)
    {
      // The field named by ToString() is looked up, and only the first DescriptionAttribute on it
      // is used.
      object[] attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
      // Without the attribute the member name itself is returned, so a member Red yields "Red".
      string description = attributes.Length == 0 ? value.ToString() : (attributes[0] as DescriptionAttribute)?.Description;
      return description;
    }

    /// <summary>
    /// Интерфейс Convert
    /// </summary>
    /// <param name="value">Анализируемое свойство</param>
    /// <param name="targetType">Тип цели</param>
    /// <param name="parameter">Параметр конвертера</param>
    /// <param name="culture">Культура</param>
    /// <returns>Описание enum-элемента</returns>

    object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Если значение не является enum, то возвращаем UnsetValue
      if (!(value is Enum enum_))
        return DependencyProperty.UnsetValue;
      // Any value that is not an enum, including null, has already returned UnsetValue, so only
      // enums reach here.
      return GetDescription(enum_);
    }

    /// <summary>
    /// Интерфейс ConvertBack
    /// </summary>
    /// <param name="value">Анализируемое свойство</param>
    /// <param name="targetType">Тип цели</param>
    /// <param name="parameter">Параметр конвертера</param>
    /// <param name="culture">Культура</param>

    object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // This converter works in one direction only. A binding that writes back through it throws.
      throw new NotSupportedException();
    }
  }
}
