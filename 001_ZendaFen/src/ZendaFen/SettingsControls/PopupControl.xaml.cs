using HidGlobal.OK.Readers;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;

namespace App.Options{
    /// <summary>
    /// Interaktionslogik für IntegerBox.xaml
    /// </summary>
    public sealed partial class PopupControl : UserControl
    {
        /// <summary>
        /// Its Visibility is the popup's open or closed state: Visible means open and Hidden means
        /// closed. The constructor creates it as a plain UserControl.
        /// </summary>
        private UserControl pUpDown = null;
        private DockPanel dockPanelInner = null;
        /// <summary>
        /// The handler delegates are kept in fields so that hidePopup can detach these same
        /// instances. Removing a null delegate with -= does nothing.
        /// </summary>
        private MouseButtonEventHandler dnPopupClosedInNoWithinClick = null;
        private DependencyPropertyChangedEventHandler dnHandlePopupClosed = null;

        public bool ThemeApplied = false;
        public bool IsPointerOverButton = false;

        public PopupControl()
        {
            try
            {
                // InitializeComponent runs before pUpDown is created. If it throws, pUpDown stays
                // null, and each later handler that reads pUpDown.Visibility fails inside its own
                // try block.
                InitializeComponent();

                pUpDown = new UserControl();
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. Its text goes to Diagnostics2.oh together with a
                // source label and a message.
                Diagnostics2.oh(ex.ToString(), "UpDown.UserControl_Loaded", "Exception while initializing the control");
            }
        }

        private void OnPopupIsOpenChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // Only Hidden counts as closed. A Collapsed value does not call hidePopup.
                bool bPopopSetClosed = pUpDown.Visibility == Visibility.Hidden;
                if (bPopopSetClosed == true)
                {
                    // close the popup
                    hidePopup();
                }
            }
            catch (Exception ex)
            {
                Diagnostics2.oh(ex.ToString(), "UpDown.UserControl_Loaded", "Exception while handle popup state changes");
            }
        }

        private void OnPopupClosedInNoWithinClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // A click counts as inside in two cases: its OriginalSource is TriggerButton
                // itself, or its routed Source is pUpDown. A click on an element nested inside
                // TriggerButton has that nested element as OriginalSource, so it counts as
                // outside.
                bool bClickOnControlItself = e.OriginalSource == TriggerButton || e.Source == (object)pUpDown;
                if (bClickOnControlItself == false)
                {
                    // close popup if open
                    bool bPopupIsOpen = pUpDown.Visibility == Visibility.Visible;
                    if (bPopupIsOpen == true)
                    {
                        // close the upDwon popup by clicking away from control
                        hidePopup();
                    }
                }
            }
            catch (Exception ex)
            {
                Diagnostics2.oh(ex.ToString(), "UpDown.UserControl_Loaded", "Exception while handle popup state changes");
            }
        }

        private void hidePopup()
        {
            try
            {
                // The popup is hidden first and the handlers are detached afterwards. Because -=
                // ignores a handler that is not attached, hidePopup can run more than once.
                pUpDown.Visibility = Visibility.Hidden;
                // The null-conditional skips detaching when dockPanelInner is null.
                dockPanelInner?.PreviewMouseLeftButtonUp -= dnPopupClosedInNoWithinClick;
                pUpDown.IsVisibleChanged -= dnHandlePopupClosed;
            }
            catch (Exception ex)
            {
                Diagnostics2.oh(ex.ToString(), "UpDown.UserControl_Loaded", "Exception while closing popup");
            }
        }

        private void mouseEnterExpand(object sender, MouseEventArgs e)
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The flag is set before any resource lookup. If FindResource throws because the
                // key is missing, ThemeApplied still stays true.
                ThemeApplied = true;
                // The same brush key colours both the button background and the frame border.
                TriggerButton.Background = (Brush)FindResource("BrushBackgroundHov");
                this.FrameBorder.BorderBrush = (Brush)FindResource("BrushBackgroundHov");
            }
            catch (Exception ex)
            {
                Diagnostics2.oh(ex.ToString(), "UpDown.UserControl_Loaded", "Exception while loading control and");
            }
        }

        private void OnPopupOpenInnerEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // This flag stays true until OnPopupOpenOuterExit clears it.
                IsPointerOverButton = true;
            }
            catch (Exception ex)
            {
                Diagnostics2.oh(ex.ToString(), "UpDown.UserControl_Loaded", "Exception while loading control and");
            }
        }

        private void OnPopupOpenOuterExit(object sender, MouseEventArgs e)
        {
            try
            {
                IsPointerOverButton = false;
            }
            catch (Exception ex)
            {
                Diagnostics2.oh(ex.ToString(), "UpDown.UserControl_Loaded", "Exception while loading control and");
            }
        }

        private void OnPopupClickOpen(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
namespace App.Options {
    public sealed class ByteStringConverter : IValueConverter {
        public ByteStringConverter() {
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // The value becomes its ToString text, and null stays null. For example, byte 42
            // becomes "42".
            object text = value != null ? value.ToString() : null;
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            byte result;
            // A value that is not a string becomes null through the as cast, and TryParse then
            // fails. The culture argument is not used, so parsing follows the current culture. For
            // example, "200" gives 200, while "256", "-1" and "abc" fail.
            bool bLocalParsed = byte.TryParse(value as string, out result);
            // DependencyProperty.UnsetValue tells the binding that there is no converted value, so
            // the bound source is not updated.
            return bLocalParsed == true ? (object)result : (object)DependencyProperty.UnsetValue;
        }
    }
}
