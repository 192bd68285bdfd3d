/*
 * A user control whose explicit interface members pass its data context and its screen-point
 * conversion straight to its own WPF members.
 */
namespace App.Options {
    public sealed partial class OptionsPanel : System.Windows.Controls.UserControl, IDataContextHost, System.Windows.IInputElement {
        public OptionsPanel() {
            InitializeComponent();
        }

        object IDataContextHost.DataContext {
            get {
                return this.DataContext;
            }
            set {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// Reachable only through an IDataContextHost reference, since the member is implemented
        /// explicitly.
        /// </summary>
        System.Windows.Point IDataContextHost.PointToScreen(System.Windows.Point point) {
            return this.PointToScreen(point);
        }
    }
}
