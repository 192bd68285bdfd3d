using System;
using System.Windows;
using System.Windows.Controls;

namespace App.Options
{
  /// <summary>
  /// Interaction logic for LicenseModePage.xaml
  /// </summary>
  public sealed partial class LicenseModePage : UserControl, IDataContextHost
  {
    private DeviceSession _session;
    private string _deviceName;
    private byte _mode;
    /// <summary>
    /// This holds a copy of the caller's context. ahm, bzh and bzi take it by ref and may change
    /// this field, but the caller's variable is not updated after the constructor returns.
    /// </summary>
    private IntPtr _context;

    /// <summary>
    /// Конструктор 
    /// </summary>
    /// <param name="deviceName">имя устройства</param>
    /// <param name="context">контекст</param>
    public LicenseModePage(string deviceName, ref IntPtr context)
    {
      // Any exception, including one from InitializeComponent, goes to Diagnostics2.oh instead of
      // propagating. The page may then be only partly set up.
      try
      {
        /// Необходимо вызывать метод InitializeComponent() 
        InitializeComponent();

        _deviceName = deviceName;
        _session.DeviceName = deviceName;
        _context = context;

        /// Запрос текущего режима устройства
        _mode = EditorService.ahm(ref _context, _deviceName, (byte)1);
        /// В случае если значение режима равно 0
        if (_mode == 0)
        {
          // Mode 0 maps to Manual and mode 1 maps to Automatic. OnSaveClick writes back with the
          // same mapping.
          ManualRadio.IsChecked = true;
          ModeGroup.IsEnabled = true;
          SaveButton.IsEnabled = true;
          CancelButton.IsEnabled = true;
        }
        else
        /// В случае если значение режима не равно 0
        {
          /// В случае если значение режима равно 1
          if (_mode == 1)
          {
            AutomaticRadio.IsChecked = true;
            ModeGroup.IsEnabled = true;
            SaveButton.IsEnabled = true;
            CancelButton.IsEnabled = true;
          }
          /// В случае если значение режима не равно 1
          else
          {
            // Any other mode disables the choice and both buttons and shows StatusLabel, so
            // nothing can be written from this page.
            ModeGroup.IsEnabled = false;
            StatusLabel.Visibility = Visibility.Visible;
            SaveButton.IsEnabled = false;
            CancelButton.IsEnabled = false;
          }
        }
      }
      catch (Exception er)
      {
        Diagnostics2.oh(er.ToString(), StringTable.qp(-1287386312), StringTable.qp(-1287386151));
      }
    }

    /// <summary>
    /// If neither radio is checked, value stays 0, which is Manual.
    /// </summary>
    private void OnSaveClick(object sender, RoutedEventArgs e)
    {
      /// Значение режима для записи
      byte value = 0;

      /// В случае если выбрано значение 0 в radio button
      if (ManualRadio.IsChecked.Value)
      {
        value = 0;
      }
      else
      {
        /// В случае если выбрано значение 1 в radio button
        if (AutomaticRadio.IsChecked.Value)
        {
          value = 1;
        }
      }

      /// Установка режима согласно выбранному значению в radio button
      EditorService.bzh(ref _context, _deviceName, value, (byte)1);
    }

    private void OnCancelClick(object sender, RoutedEventArgs e)
    {
      EditorService.bzi(ref _context, _deviceName, (byte)1);
    }
    
    /// <summary>
    /// Unlike the details panels, failures here are caught and passed to Diagnostics2.oh.
    /// </summary>
    public void ShowToolTips(bool show)
    {
      try
      {
        bool value = show;

        /// В случае если значение true, то tooltip'ы отображаются, иначе - не отображаются
        if (value)
        {
          FirstOptionRadio.ToolTip = TooltipText.OptionOne();
          SecondOptionRadio.ToolTip = TooltipText.OptionTwo();
          AutomaticRadio.ToolTip = TooltipText.AutomaticMode();
          ManualRadio.ToolTip = TooltipText.ManualMode();
          SaveButton.ToolTip = TooltipText.SaveReaderMode();
          CancelButton.ToolTip = TooltipText.ResetReaderMode();
        }
        else
        {
          FirstOptionRadio.ToolTip = null;
          SecondOptionRadio.ToolTip = null;
          AutomaticRadio.ToolTip = null;
          ManualRadio.ToolTip = null;
          SaveButton.ToolTip = null;
          CancelButton.ToolTip = null;
        }
      }
      catch (Exception er)
      {
        Diagnostics2.oh(er.ToString(), StringTable.qp(-1287386312), StringTable.qp(-1287386151));
      }
    }

    object IDataContextHost.DataContext
    {
      get { return DataContext; }
      set { DataContext = value; }
    }

    Point IDataContextHost.PointToScreen(Point point)
    {
      return PointToScreen(point);
    }
  }
}
