/*
 * A WPF login dialog that collects a password and exposes window members through interfaces. The
 * constructor builds the XAML controls, initialization focuses the password box, OK sets the
 * dialog result to end a modal ShowDialog, and the caller then reads the text through
 * TryGetPassword.
 */
using System;
using System.Windows;

namespace App.Options
{
    public sealed partial class LoginWindow : Window, IWindow, IDataContextHost, IFrameworkHost
    {
        public LoginWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Copies the password box's current text and returns true whatever was typed, including an
        /// empty string; the request argument is not read.
        /// </summary>
        public bool TryGetPassword(out string password, SecureRequest request)
        {
            password = this.PasswordInput.Password;
            return true;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modally shown window closes it and makes ShowDialog return
            // true.
            base.DialogResult = new bool?(true);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.PasswordInput.Focus();
        }

        /// <summary>
        /// These explicit members only forward to the Window base.
        /// </summary>
        double IWindow.Left { get { return base.Left; } set { base.Left = value; } }
        double IWindow.Top { get { return base.Top; } set { base.Top = value; }}
        bool? IWindow.DialogResult{get{return base.DialogResult;} set{ base.DialogResult = value;}}

        WindowStartupLocation IWindow.WindowStartupLocation { get { return base.WindowStartupLocation; } set { base.WindowStartupLocation = value; } }

        Window IWindow.Owner { get { return base.Owner; } set { base.Owner = value; } }

        bool? IWindow.ShowDialog()
        {
            return base.ShowDialog();
        }

        object IDataContextHost.DataContext { get { return base.DataContext; } set { base.DataContext = value; } }

        System.Windows.Point IDataContextHost.PointToScreen(System.Windows.Point point)
        {
            return base.PointToScreen(point);
        }
    }
}
