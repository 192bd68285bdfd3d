/*
 * A WPF panel that shows three mutually exclusive options for a device session and sends the
 * chosen one through EditorService.ahm, using the shared 60-byte Packet buffer for both the
 * request code and the returned status. The constructor runs one exchange with code 0, sets the
 * option flags and check boxes from status byte 1, then enables or locks the controls from byte 59
 * and the connection mode. Option clicks only record a choice and enable Start. Start sends codes
 * 1–3 and Stop sends code 0 and re-reads the status, and the A and R keys raise those same two
 * clicks.
 */
namespace App.Options
{
    using System;
    using System.Resources;
    using System.Runtime.Versioning;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Threading;

    public sealed partial class ModeSelectorPanel : UserControl, IDataContextHost, IInputElement
    {
        private byte connectionMode;
        /// <summary>
        /// Passed by ref to every ahm call, so the call may replace the handle and later calls then
        /// use the replaced value; session is handled the same way.
        /// </summary>
        private IntPtr readerHandle;
        private DeviceSession session;
        /// <summary>
        /// These three flags choose the request code in StartButton_Click. Every assignment in this
        /// class sets one and clears the other two, and all stay false until a status bit or a
        /// click sets one.
        /// </summary>
        private bool optionOneSelected = false;
        private bool optionTwoSelected = false;
        private bool optionThreeSelected = false;
        /// <summary>
        /// True only when the constructor gets mode 0; mode 1 and any other value leave it false,
        /// which locks the controls when Packet[59] is nonzero.
        /// </summary>
        private bool allowChanges = false;
        public string DeviceName = string.Empty;
        /// <summary>
        /// Holds 60 bytes, so index 59 is the last one. Byte 0 is written before each ahm call (0
        /// in the constructor and Stop, 1–3 in Start), and bytes 1 and 59 are read after it.
        /// </summary>
        public byte[] Packet = new byte[0x3c];
        /// <summary>
        /// Set to 1 when kiosk operation mode is detected, and passed unchanged to every ahm call.
        /// </summary>
        private byte environmentFlag = 0;

        public ModeSelectorPanel(IntPtr handle, DeviceSession deviceSession, byte mode)
        {
            try
            {
                Diagnostics2.oh(StringTable.qp(-1287356252) + handle.ToString(), StringTable.qp(-1287356239) + mode.ToString(), string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348358), true);
                if (EnvironmentCheck.IsKioskOperationMode())
                {
                    this.environmentFlag = 1;
                }
                this.session = deviceSession;
                this.connectionMode = mode;
                // Only 0 and 1 are mapped; any other mode keeps the default false.
                if (mode == 1)
                {
                    this.allowChanges = false;
                }
                else if (mode == 0)
                {
                    this.allowChanges = true;
                }
                this.DeviceName = deviceSession.DeviceName;
                // Must run before the named controls below are touched, because they are assigned
                // by the generated component code.
                this.InitializeComponent();
                byte[] status = new byte[1];
                this.readerHandle = handle;
                this.session = deviceSession;
                // Code 0 is written before the first exchange; byte 1 is read back afterwards, so
                // this relies on ahm filling the buffer it is given.
                this.Packet[0] = 0;
                EditorService.ahm(ref this.readerHandle, this.Packet, ref this.session, this.environmentFlag);
                status[0] = this.Packet[1];
                // The three tests run in order and the last match wins. Status 1 selects option
                // two, 2 selects option three, and 3 passes all three tests and ends on option
                // one. With status 0 nothing changes and all flags stay false.
                if ((status[0] & 1) == 1)
                {
                    this.optionTwoSelected = true;
                    this.optionOneSelected = this.optionThreeSelected = false;
                    this.OptionTwo.IsChecked = true;
                }
                if ((status[0] & 2) == 2)
                {
                    this.optionThreeSelected = true;
                    this.optionTwoSelected = this.optionOneSelected = false;
                    this.OptionThree.IsChecked = true;
                }
                if ((status[0] & 3) == 3)
                {
                    this.optionOneSelected = true;
                    this.optionThreeSelected = this.optionTwoSelected = false;
                    this.OptionOne.IsChecked = true;
                }
                // A nonzero byte 59 locks every control and shows the locked text, unless mode 0
                // allowed changes. When byte 59 is zero, all controls are enabled regardless of
                // mode.
                if (this.Packet[59] != 0)
                {
                    if (!this.allowChanges)
                    {
                        this.OptionTwo.IsEnabled = false;
                        this.OptionThree.IsEnabled = false;
                        this.OptionOne.IsEnabled = false;
                        this.StopButton.IsEnabled = false;
                        this.StatusText.Text = TooltipText.ReaderLocked();
                    }
                    else if (this.allowChanges)
                    {
                        this.OptionTwo.IsEnabled = true;
                        this.OptionThree.IsEnabled = true;
                        this.OptionOne.IsEnabled = true;
                        this.StopButton.IsEnabled = true;
                        this.StatusText.Text = string.Empty;
                    }
                }
                else
                {
                    this.OptionTwo.IsEnabled = true;
                    this.OptionThree.IsEnabled = true;
                    this.OptionOne.IsEnabled = true;
                    this.StopButton.IsEnabled = true;
                    this.StatusText.Text = string.Empty;
                }
            }
            catch (Exception exception)
            {
                Diagnostics2.oh(exception.ToString(), StringTable.qp(-1287348388), StringTable.qp(-1287348358));
            }
            // Runs after the catch as well, so the closing log is written even when construction
            // fails partway.
            Diagnostics2.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348358), false);
        }

        /// <summary>
        /// The three option handlers differ only in which flag they set. None of them sends
        /// anything to the device; they just enable Start so the choice can be sent.
        /// </summary>
        private void OptionOne_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Diagnostics2.oh(StringTable.qp(-1287348456) + sender.ToString(), StringTable.qp(-1287348444) + e.ToString(), string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348280), true);
                this.optionOneSelected = true;
                this.optionTwoSelected = this.optionThreeSelected = false;
                this.StartButton.IsEnabled = true;
            }
            catch (Exception exception)
            {
                Diagnostics2.oh(exception.ToString(), StringTable.qp(-1287348388), StringTable.qp(-1287348280));
            }
            Diagnostics2.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287348280), false);
        }

        private void OptionTwo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Diagnostics2.oh(StringTable.qp(-1287348456) + sender.ToString(), StringTable.qp(-1287348444) + e.ToString(), string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348269), true);
                this.optionTwoSelected = true;
                this.optionOneSelected = this.optionThreeSelected = false;
                this.StartButton.IsEnabled = true;
            }
            catch (Exception exception)
            {
                Diagnostics2.oh(exception.ToString(), StringTable.qp(-1287348388), StringTable.qp(-1287348269));
            }
            Diagnostics2.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287348269), false);
        }

        private void OptionThree_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Diagnostics2.oh(StringTable.qp(-1287348456) + sender.ToString(), StringTable.qp(-1287348444) + e.ToString(), string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348229), true);
                this.optionThreeSelected = true;
                this.optionOneSelected = this.optionTwoSelected = false;
                this.StartButton.IsEnabled = true;
            }
            catch (Exception exception)
            {
                Diagnostics2.oh(exception.ToString(), StringTable.qp(-1287348388), StringTable.qp(-1287348229));
            }
            Diagnostics2.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287348229), false);
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Diagnostics2.oh(StringTable.qp(-1287348456) + sender.ToString(), StringTable.qp(-1287348444) + e.ToString(), string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348349), true);
                // Highlights Start with the resource brush and resets Stop at once. The timer
                // below restores Start's background about 80 ms later.
                this.StartButton.Background = (Brush) this.FindResource(StringTable.qp(-1287355799));
                this.StopButton.Background = SystemColors.ControlLightLightBrush;
                DispatcherTimer FlashTimer = new DispatcherTimer();
                FlashTimer.Interval = TimeSpan.FromMilliseconds(80.0);
                // The handler stops its own timer on the first tick, so it fires once.
                // DispatcherTimer ticks on the UI thread, so changing Background here is allowed.
                FlashTimer.Tick += delegate (object timerSender, EventArgs timerArgs) {
                    FlashTimer.Stop();
                    this.StartButton.Background = SystemColors.ControlLightLightBrush;
                };
                FlashTimer.Start();
                // Maps the selected flag to a request code: option one gives 1, option two 2 and
                // option three 3. If no flag is set, byte 0 keeps whatever value it held after the
                // last exchange.
                if (this.optionOneSelected)
                {
                    this.Packet[0] = 1;
                }
                else if (this.optionTwoSelected)
                {
                    this.Packet[0] = 2;
                }
                else if (this.optionThreeSelected)
                {
                    this.Packet[0] = 3;
                }
                EditorService.ahm(ref this.readerHandle, this.Packet, ref this.session, this.environmentFlag);
            }
            catch (Exception exception)
            {
                Diagnostics2.oh(exception.ToString(), StringTable.qp(-1287348388), StringTable.qp(-1287348349));
            }
            Diagnostics2.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287348349), false);
        }

        /// <summary>
        /// Converts pairs of hex digits to bytes. For example, "0A1F" gives length 4, so 2 bytes:
        /// Substring(0,2)="0A" becomes 10 and Substring(2,2)="1F" becomes 31.
        /// </summary>
        public byte[] HexToBytes(string hex)
        {
            // Allocated before the try, so a null hex throws here without being logged. For odd
            // lengths the integer division rounds down, but the check below throws before the
            // array is used.
            byte[] bytes = new byte[hex.Length / 2];
            try
            {
                Diagnostics2.oh(StringTable.qp(-1287348309) + hex, string.Empty, string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348297), true);
                if ((hex.Length % 2) != 0)
                {
                    throw new ArgumentException(StringTable.qp(-1287348646));
                }
                for (int i = 0; i < bytes.Length; i++)
                {
                    // Convert.ToInt32 with base 16 throws FormatException for non-hex characters;
                    // the catch below logs it and rethrows.
                    bytes[i] = (byte) Convert.ToInt32(hex.Substring(i * 2, 2), 0x10);
                }
            }
            catch (Exception exception)
            {
                Diagnostics2.oh(exception.ToString(), StringTable.qp(-1287348388), StringTable.qp(-1287348297));
                // A bare throw keeps the original stack trace, so callers see the real failure
                // point and not this handler.
                throw;
            }
            Diagnostics2.oh(StringTable.qp(-1287348621) + bytes.ToString(), string.Empty, string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348297), false);
            return bytes;
        }

        /// <summary>
        /// Same 80 ms flash as Start, with the roles of the two buttons swapped.
        /// </summary>
        private void StopButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Diagnostics2.oh(StringTable.qp(-1287348456) + sender.ToString(), StringTable.qp(-1287348444) + e.ToString(), string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348733), true);
                this.StopButton.Background = (Brush) this.FindResource(StringTable.qp(-1287355799));
                this.StartButton.Background = SystemColors.ControlLightLightBrush;
                DispatcherTimer FlashTimer = new DispatcherTimer();
                FlashTimer.Interval = TimeSpan.FromMilliseconds(80.0);
                FlashTimer.Tick += delegate (object timerSender, EventArgs timerArgs) {
                    FlashTimer.Stop();
                    this.StopButton.Background = SystemColors.ControlLightLightBrush;
                };
                FlashTimer.Start();
                // Code 0 is the same request the constructor sends, so the status decoding below
                // mirrors the constructor's.
                this.Packet[0] = 0;
                EditorService.ahm(ref this.readerHandle, this.Packet, ref this.session, this.environmentFlag);
                byte status = this.Packet[1];
                // Same precedence as in the constructor: status 3 ends on option one, and status 0
                // leaves the current flags untouched.
                if ((status & 1) == 1)
                {
                    this.optionTwoSelected = true;
                    this.optionOneSelected = this.optionThreeSelected = false;
                    this.OptionTwo.IsChecked = true;
                }
                if ((status & 2) == 2)
                {
                    this.optionThreeSelected = true;
                    this.optionOneSelected = this.optionTwoSelected = false;
                    this.OptionThree.IsChecked = true;
                }
                if ((status & 3) == 3)
                {
                    this.optionOneSelected = true;
                    this.optionTwoSelected = this.optionThreeSelected = false;
                    this.OptionOne.IsChecked = true;
                }
            }
            catch (Exception exception)
            {
                Diagnostics2.oh(exception.ToString(), StringTable.qp(-1287348388), StringTable.qp(-1287348733));
            }
            Diagnostics2.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287348733), false);
        }

        /// <summary>
        /// PreviewKeyDown tunnels, so this sees the keys before child controls do. e.Handled is
        /// never set, so the key still reaches its target.
        /// </summary>
        private void ModeTab_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Diagnostics2.oh(StringTable.qp(-1287348456) + sender.ToString(), StringTable.qp(-1287348444) + e.ToString(), string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348693), true);
                if (e.Key == Key.A)
                {
                    // Raises Start's Click event directly, which runs StartButton_Click just as a
                    // mouse click would.
                    this.StartButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }
                if (e.Key == Key.R)
                {
                    this.StopButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }
            }
            catch (Exception exception)
            {
                Diagnostics2.oh(exception.ToString(), StringTable.qp(-1287348388), StringTable.qp(-1287348693));
            }
            Diagnostics2.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287348693), false);
        }

        public void ApplyTooltips(bool enabled)
        {
            // This log call is outside the try, so an exception here reaches the caller, unlike
            // exceptions inside the block below.
            Diagnostics2.oh(StringTable.qp(-1287348309) + enabled.ToString(), string.Empty, string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348536), true);
            try
            {
                if (enabled)
                {
                    // The texts are fetched again on every call with true; false sets all five
                    // tooltips to null.
                    this.OptionOne.ToolTip = TooltipText.OptionOne();
                    this.OptionTwo.ToolTip = TooltipText.OptionTwo();
                    this.OptionThree.ToolTip = TooltipText.OptionThree();
                    this.StartButton.ToolTip = TooltipText.StartOption();
                    this.StopButton.ToolTip = TooltipText.StopOption();
                }
                else
                {
                    this.OptionOne.ToolTip = null;
                    this.OptionTwo.ToolTip = null;
                    this.OptionThree.ToolTip = null;
                    this.StartButton.ToolTip = null;
                    this.StopButton.ToolTip = null;
                }
                // Inside the try, so this closing log is skipped on an exception; the empty catch
                // then discards the exception without logging it.
                Diagnostics2.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287348388), StringTable.qp(-1287348536), false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Explicit interface member that only forwards to the control's own DataContext.
        /// </summary>
        object IDataContextHost.DataContext
        {
            get
            {
                return base.DataContext;
            }
            set
            {
                base.DataContext = value;
            }
        }

        /// <summary>
        /// Forwards to the inherited PointToScreen, which maps a point in this control's
        /// coordinates to screen coordinates.
        /// </summary>
        Point IDataContextHost.PointToScreen(Point point)
        {
            return base.PointToScreen(point);
        }
    }
}
