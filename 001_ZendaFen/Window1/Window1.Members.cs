using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Res = Resources;

namespace ZendaFen
{
    public sealed partial class Window1 : Window
    {
        [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
        static extern int GetActiveWindow();

        private IntPtr readerHandle;
        private byte accessMode = 0;
        private uint lastResultCode = 0u;
        private byte osMode = 0;
        private byte dfrStatusCode = 0;

        private string devicePath = string.Empty;
        private string decodedText = string.Empty;
        private string lastCommand = string.Empty;
        private string currentFolder = string.Empty;
        private string lastCompareText = string.Empty;

        private Profile deviceState = new Profile();
        private DeviceSession pendingEntry;
        private ReaderConfig currentTagState;
        private ReaderConfig previousTagState;
        private S_623_REGISTER_SETTINGS[] registerSettings;
        private byte[] commandBuffer = new byte[256];

        private int pageIndex = 0;
        private int lastSelectedIndex = 0;
        private int lastSlotKind = 0;
        private int lastCountForSlot1 = 0;
        private int lastCountForSlot2 = 0;
        private int lastCountForSlot3 = 0;

        private DFRReaderSettingControl dfrReaderSettingControl;
        private Firmware firmwarePanel;
        private DebugControl debugPanel;
        private Button selectedButton;

        private DataTable reportTable;
        private DataTable settingsTable;
        private Dictionary<string, string> primaryPaths;
        private Dictionary<string, string> secondaryPaths;
        private Dictionary<string, string> platformKeyMap;

        private System.Timers.Timer pollTimer;
        private double expandedWidth;

        private bool isPlainMode, isImageMode, firmwareEnabled, debugEnabled, isReportMode, isContactSettingsPending, isDfrMode;
        private bool helpCursorActive, sidebarCollapsed, sidebarExpanded, animationLocked, listIsEmpty;

        public Window1(ref IntPtr hwnd)
        {
            readerHandle = hwnd;
            InitializeComponent();
            try
            {
                Logger.od(Res.lg(591265887) + hwnd.ToString(), string.Empty, string.Empty, Res.lg(591265909), "Window1.Window1", true);
                InitializeSettings();
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.Window1", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.Window1");
                if (Application.Current != null)
                {
                    Application.Current.Shutdown();
                }
            }
        }

        private void InitializeSettings()
        {
            if (EnvironmentCheck.IsKioskOperationMode())
            {
                accessMode = 1;
            }
            isPlainMode = true;
            isImageMode = firmwareEnabled = debugEnabled = isReportMode = isContactSettingsPending = isDfrMode = false;
            helpCursorActive = animationLocked = listIsEmpty = false;
            sidebarCollapsed = sidebarExpanded = true;
            expandedWidth = 216d;
            SidebarBorder.Width = expandedWidth;
            MenuToggle.ToolTip = MessageText.ExpandMenu();
            devicePath = Res.lg(591283779);
            pendingEntry = default(DeviceSession);
            currentTagState = default(ReaderConfig);
            previousTagState = default(ReaderConfig);
            registerSettings = new S_623_REGISTER_SETTINGS[4];
            reportTable = new DataTable();
            reportTable.Columns.Add(StringTable.qp(-1287327784), typeof(string));
            settingsTable = new DataTable();
            settingsTable.Columns.Add(StringTable.qp(-1287327784), typeof(string));
            settingsTable.Columns.Add(StringTable.qp(-1287324787), typeof(string));
            settingsTable.Columns.Add(StringTable.qp(-1287325614), typeof(string));
            pollTimer = new System.Timers.Timer(100);
            primaryPaths = new Dictionary<string, string>()
            {
                {StringTable.qp(-1287327789), StringTable.qp(-1287327754)}, {StringTable.qp(-1287327837), StringTable.qp(-1287328186)},
                {StringTable.qp(-1287328152), StringTable.qp(-1287328141)}, {StringTable.qp(-1287328235), StringTable.qp(-1287328200)},
                {StringTable.qp(-1287328062), StringTable.qp(-1287328027)}, {StringTable.qp(-1287328113), StringTable.qp(-1287328110)},
                {StringTable.qp(-1287328076), StringTable.qp(-1287328417)}, {StringTable.qp(-1287328381), StringTable.qp(-1287328324)},
                {StringTable.qp(-1287328698), StringTable.qp(-1287328663)}, {StringTable.qp(-1287328653), StringTable.qp(-1287328746)},
                {StringTable.qp(-1287328712), StringTable.qp(-1287328545)}, {StringTable.qp(-1287328543), StringTable.qp(-1287328628)},
                {StringTable.qp(-1287328618), StringTable.qp(-1287328628)}, {StringTable.qp(-1287328581), StringTable.qp(-1287328930)},
                {StringTable.qp(-1287328928), StringTable.qp(-1287329018)}, {StringTable.qp(-1287328842), StringTable.qp(-1287329191)},
                {StringTable.qp(-1287329181), StringTable.qp(-1287329279)}, {StringTable.qp(-1287329065), StringTable.qp(-1287329027)},
                {StringTable.qp(-1287329145), StringTable.qp(-1287329106)}, {StringTable.qp(-1287329104), StringTable.qp(-1287329441)},
                {StringTable.qp(-1287329333), StringTable.qp(-1287329299)}, {StringTable.qp(-1287329289), StringTable.qp(-1287329388)},
                {StringTable.qp(-1287329727), StringTable.qp(-1287329681)}, {StringTable.qp(-1287329729), StringTable.qp(-1287329572)},
                {StringTable.qp(-1287329656), StringTable.qp(-1287329632)}
            };
            secondaryPaths = new Dictionary<string, string>()
            {
                {StringTable.qp(-1287327789), StringTable.qp(-1287328746)}, {StringTable.qp(-1287327837), StringTable.qp(-1287328186)},
                {StringTable.qp(-1287328152), StringTable.qp(-1287328141)}, {StringTable.qp(-1287328235), StringTable.qp(-1287328200)},
                {StringTable.qp(-1287328062), StringTable.qp(-1287328027)}, {StringTable.qp(-1287328113), StringTable.qp(-1287328110)},
                {StringTable.qp(-1287328076), StringTable.qp(-1287328417)}, {StringTable.qp(-1287328381), StringTable.qp(-1287328324)},
                {StringTable.qp(-1287328698), StringTable.qp(-1287328663)}, {StringTable.qp(-1287328653), StringTable.qp(-1287328746)},
                {StringTable.qp(-1287328712), StringTable.qp(-1287328545)}, {StringTable.qp(-1287328543), StringTable.qp(-1287328628)},
                {StringTable.qp(-1287328618), StringTable.qp(-1287328628)}, {StringTable.qp(-1287328581), StringTable.qp(-1287329848)},
                {StringTable.qp(-1287328928), StringTable.qp(-1287329848)}, {StringTable.qp(-1287328842), StringTable.qp(-1287329191)},
                {StringTable.qp(-1287329181), StringTable.qp(-1287329027)}, {StringTable.qp(-1287329065), StringTable.qp(-1287329027)},
                {StringTable.qp(-1287329145), StringTable.qp(-1287329106)}, {StringTable.qp(-1287329104), StringTable.qp(-1287329441)},
                {StringTable.qp(-1287329333), StringTable.qp(-1287329299)}, {StringTable.qp(-1287329289), StringTable.qp(-1287329888)},
                {StringTable.qp(-1287329727), StringTable.qp(-1287329681)}, {StringTable.qp(-1287329729), StringTable.qp(-1287330195)},
                {StringTable.qp(-1287329656), StringTable.qp(-1287330185)}
            };
            platformKeyMap = new Dictionary<string, string>()
            {
                {StringTable.qp(-1287330279), IntPtr.Size == 4 ? StringTable.qp(-1287330265) : StringTable.qp(-1287330129)},
                {StringTable.qp(-1287330254), StringTable.qp(-1287330112)},
                {StringTable.qp(-1287330068), StringTable.qp(-1287330079)},
                {StringTable.qp(-1287330164), StringTable.qp(-1287330147)}
            };

            byte[] environmentData = new byte[200];
            EditorService.ahn(environmentData, accessMode);
            string environmentInfo = Encoding.ASCII.GetString(environmentData);
            EditorService.ahm(StringTable.qp(-1287330123), StringTable.qp(-1287330459), ref lastResultCode, accessMode);
            if (lastResultCode != 1u)
            {
                ToolbarGrid.Children[3].IsEnabled = false;
            }
            if (environmentInfo.Contains(StringTable.qp(-1287330445))
                || environmentInfo.Contains(StringTable.qp(-1287330556))
                || environmentInfo.Contains(StringTable.qp(-1287330529)))
            {
                osMode = 1;
            }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284424) + e.ToString(), string.Empty, Res.lg(591265909), "Window1.OnWindowLoaded", true);
                IntPtr windowHandle = new WindowInteropHelper(this).Handle;
                IntPtr menuHandle = GetSystemMenu(windowHandle, false);
                InsertMenu(menuHandle, 7, 1024, 1003, StringTable.qp(-1287327884));
                InsertMenu(menuHandle, 8, 1024, 1002, StringTable.qp(-1287327973));
                InsertMenu(menuHandle, 9, 1024, 1001, StringTable.qp(-1287327967));
                HwndSource source = HwndSource.FromHwnd(windowHandle);
                source.AddHook(WindowProc);

                SidebarBorder.Width = expandedWidth;
                foreach (FrameworkElement element in new FrameworkElement[] { SidebarScroll, HeaderDock, FooterDock, ToolbarButton1, ToolbarButton2, ToolbarButton3, ToolbarButton4, ToolbarButton5, ToolbarButton6, FooterBorder })
                {
                    element.Margin = new Thickness(0d, 0d, 0d, 0d);
                }
                sidebar.Visibility = Visibility.Hidden;
                pollTimer.Elapsed += OnPollTimerElapsed;
                pollTimer.Enabled = true;
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.OnWindowLoaded", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.OnWindowLoaded");
                HandleFailure(ex);
            }
        }

        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x0112)
            {
                if (wParam.ToInt32() == 1001)
                {
                    FillSettingsTable();
                    StringBuilder about = new StringBuilder(Title);
                    foreach (DataRow row in settingsTable.Rows)
                    {
                        about.AppendLine().Append(row[2]).Append(Res.lg(591285794)).Append(row[1]);
                    }
                    MessageBox.Show(about.ToString(), Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    handled = true;
                }
                else if (wParam.ToInt32() == 1002)
                {
                    titleBarButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    handled = true;
                }
                else if (wParam.ToInt32() == 1003)
                {
                    ToolbarButton6.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    handled = true;
                }
            }
            return IntPtr.Zero;
        }

        private void OnPollTimerElapsed(object source, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(RefreshReaderState));
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), Res.lg(591283958));
            }
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), string.Empty, string.Empty, Res.lg(591265909), "Window1.OnWindowClosed", true);
                pollTimer.Enabled = false;
                pollTimer.Elapsed -= OnPollTimerElapsed;
                pollTimer.Dispose();
                if (readerHandle != IntPtr.Zero)
                {
                    ReaderApi.br(ref readerHandle, accessMode);
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.OnWindowClosed", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.OnWindowClosed");
            }
        }

        private void OnWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), e.Key.ToString(), string.Empty, Res.lg(591265909), "Window1.OnWindowPreviewKeyDown", true);
                if (e.Key == Key.F1)
                {
                    titleBarButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    e.Handled = true;
                }
                else if (e.Key == Key.F5)
                {
                    currentFolder = string.Empty;
                    RefreshReaderState();
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape && helpCursorActive)
                {
                    titleBarButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    e.Handled = true;
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.OnWindowPreviewKeyDown", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.OnWindowPreviewKeyDown");
            }
        }

        private void OnWindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284373) + e.ToString(), string.Empty, Res.lg(591265909), "Window1.OnWindowMouseLeftButtonDown", true);
                if (e.ButtonState == MouseButtonState.Pressed)
                {
                    DragMove();
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.OnWindowMouseLeftButtonDown", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.OnWindowMouseLeftButtonDown");
            }
        }

        private void HighlightToolbarButton(Button selected)
        {
            foreach (Button button in new Button[] { ToolbarButton1, ToolbarButton2, ToolbarButton3, ToolbarButton4, ToolbarButton5, ToolbarButton6 })
            {
                button.Background = this.FindResource(Res.lg(button == selected ? 591267874 : 591284246)) as Brush;
            }
        }

        private void LoadPage()
        {
            try
            {
                Logger.od(Res.lg(591265887) + pageIndex.ToString(), string.Empty, string.Empty, Res.lg(591265909), "Window1.LoadPage", true);
                HighlightToolbarButton(ToolbarButton1);
                cardText.Text = Res.lg(591283779);
                ClearDisplay();
                ReaderListPanel.Children.Clear();
                isPlainMode = true;
                isImageMode = firmwareEnabled = debugEnabled = isReportMode = isContactSettingsPending = false;
                if (devicePath == string.Empty)
                {
                    devicePath = Res.lg(591283779);
                }
                currentFolder = string.Empty;
                lastCommand = string.Empty;
                RefreshReaderState();
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.LoadPage", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.LoadPage");
            }
        }

        private void OnToolbarButton4Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284424) + e.ToString(), string.Empty, Res.lg(591265909), "Window1.OnToolbarButton4Click", true);
                pageIndex = 0;
                HighlightToolbarButton(ToolbarButton4);
                cardText.Text = ToolbarButton4.Content.ToString();
                ClearDisplay();
                ReaderListPanel.Children.Clear();
                isPlainMode = isImageMode = firmwareEnabled = false;
                isReportMode = isContactSettingsPending = false;
                debugEnabled = true;
                debugPanel = null;
                PopulateDebugButtons(ReaderListPanel);
                if (debugPanel == null)
                {
                    devicePath = string.Empty;
                    ContentHost.Children.Add(new imagecontrol());
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.OnToolbarButton4Click", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.OnToolbarButton4Click");
            }
        }

        private void OnToolbarButton5Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284424) + e.ToString(), string.Empty, Res.lg(591265909), "Window1.OnToolbarButton5Click", true);
                pageIndex = 0;
                HighlightToolbarButton(ToolbarButton5);
                cardText.Text = ToolbarButton5.Content.ToString();
                ClearDisplay();
                ReaderListPanel.Children.Clear();
                if (osMode == 1)
                {
                    ContentHost.Children.Add(new imagecontrol());
                }
                else
                {
                    ContentHost.Children.Add(new OSSetting(deviceState));
                }
                isPlainMode = isImageMode = firmwareEnabled = false;
                debugEnabled = isContactSettingsPending = false;
                isReportMode = true;
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.OnToolbarButton5Click", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.OnToolbarButton5Click");
            }
        }

        private void OnToolbarButton6Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284424) + e.ToString(), string.Empty, Res.lg(591265909), "Window1.OnToolbarButton6Click", true);
                HighlightToolbarButton(ToolbarButton6);
                ClearDisplay();
                devicePath = Res.lg(591283779);
                lastSelectedIndex = 0;
                selectedButton = null;
                ToolbarButton1.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.OnToolbarButton6Click", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.OnToolbarButton6Click");
            }
        }

        private void UpdateStatusImage()
        {
            try
            {
                Logger.od(string.Empty, string.Empty, string.Empty, Res.lg(591265909), "Window1.UpdateStatusImage", true);
                byte[] status = new byte[commandBuffer.Length];
                ReaderApi.bq(status, accessMode);
                string statusText = string.Empty;
                for (int i = 0; i < status.Length && status[i] != 0; i++)
                {
                    statusText += Convert.ToChar(status[i]).ToString();
                }
                int imageId = 591284576;
                if (statusText == MessageText.DeviceConnected())
                {
                    imageId = 591285017;
                }
                else if (statusText == MessageText.NoDeviceConnected())
                {
                    imageId = 591283770;
                }
                else if (statusText == MessageText.DeviceInUseByOtherApplication())
                {
                    imageId = 591284724;
                }
                else if (statusText == MessageText.DriverNotInstalled())
                {
                    imageId = 591284648;
                }
                statusImage.ToolTip = statusText;
                statusImage.Source = new BitmapImage(new Uri(Res.lg(imageId), UriKind.RelativeOrAbsolute));
                Logger.od(Res.lg(591266729) + statusText, string.Empty, string.Empty, Res.lg(591265909), "Window1.UpdateStatusImage", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.UpdateStatusImage");
            }
        }

        private void RefreshActionState() => EnableToolbarChild(2, false, entry => !(GetReaderCategory(TrimTrailingMarker(entry)) != 0 && !entry.Contains(Res.lg(591279256)) || (!IsKnownModel(entry) || entry.Contains(Res.lg(591285143)) || entry.Contains(Res.lg(591285200)) || entry.Contains(Res.lg(591277881))) || entry.Contains(Res.lg(591277764))));

        private void RefreshExportState() => EnableToolbarChild(4, osMode != 1, IsKnownModel);

        private void RefreshFirmwareState() => EnableToolbarChild(1, false, entry => entry.Contains(Res.lg(591279184)) || entry.Contains(Res.lg(591283340)) || entry.Contains(Res.lg(591283367)));

        private void EnableToolbarChild(int index, bool found, Func<string, bool> test)
        {
            try
            {
                Logger.od(string.Empty, string.Empty, string.Empty, Res.lg(591265909), "Window1.EnableToolbarChild", true);
                foreach (FileEntry entry in deviceState.Items)
                {
                    found = found || test(entry.ProductName);
                }
                ToolbarGrid.Children[index].IsEnabled = found;
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.EnableToolbarChild", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.ToString(), Res.lg(591266707), "Window1.EnableToolbarChild");
            }
        }

        private bool IsKnownModel(string name)
        {
            string value = ReadXmlValue(TrimTrailingMarker(name));
            return !string.IsNullOrEmpty(value);
        }

        private byte GetReaderCategory(string name)
        {
            string model = DescribeReaderModel(ReadXmlValue(name) ?? string.Empty);
            return (byte)(model == string.Empty ? 1 : 0);
        }

        private bool NeedsNoClProcessing(string stem)
        {
            string value = ReadXmlValue(stem);
            return value != null && value.TrimEnd(' ').ToUpper() == Res.lg(591286766);
        }

        private string Constant(int no)
        {
            return FormatValue(deviceState.Items[no].PrimaryValue, deviceState.Items[no].ProductName);
        }

        private string ReaderInfo(int no)
        {
            return FormatValue(deviceState.Items[no].SecondaryValue, deviceState.Items[no].ProductName);
        }

        private string RFKind(int no)
        {
            return DescribeReaderModel(ReadXmlValue(TrimTrailingMarker(deviceState.Items[no].ProductName)) ?? string.Empty);
        }

        private void AddResultTab(GeneralContent general)
        {
            try
            {
                Logger.od(Res.lg(591265887) + general.ToString(), string.Empty, string.Empty, Res.lg(591265909), "Window1.AddResultTab", true);
                FillSettingsTable();
                general.ComponentGrid.DataContext = settingsTable;
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.AddResultTab", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.ToString(), Res.lg(591266707), "Window1.AddResultTab");
            }
        }

        private void FillSettingsTable()
        {
            settingsTable.Rows.Clear();
            foreach (KeyValuePair<string, string> platformKey in platformKeyMap)
            {
                LookupRecord record = default(LookupRecord);
                record.Code = platformKey.Value;
                record.Name = string.Empty;
                record.Detail = string.Empty;
                ByteCodec.Decode(ref record, accessMode);
                if (record.Name != string.Empty)
                {
                    settingsTable.Rows.Add(new object[] { record.Code, record.Name, platformKey.Key });
                }
            }
        }

        private void HandleFailure(Exception error)
        {
            try
            {
                Logger.od(error.ToString(), string.Empty, string.Empty, Res.lg(591265909), "Window1.HandleFailure", true);
                pollTimer.Enabled = false;
                if (error is DllNotFoundException)
                {
                    MessageBox.Show(Messages.FirstLibraryMissing(), Messages.ErrorCaption(), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else if (error is FileNotFoundException)
                {
                    MessageBox.Show(Messages.ComponentMissing(), Messages.ErrorCaption(), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    MessageBox.Show(Messages.UnexpectedError(), Messages.ErrorCaption(), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.HandleFailure", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, Res.lg(591266707), "Window1.HandleFailure");
            }
            if (Application.Current != null)
            {
                Application.Current.Shutdown();
            }
        }

        private void ShowAntennaInfo(object panel, uint first, uint second, int no)
        {
            try
            {
                Logger.od(Res.lg(591265887) + panel.ToString(), Res.lg(591289102) + first.ToString(), Res.lg(591289124) + second.ToString(), Res.lg(591265909), "Window1.ShowAntennaInfo", true);
                string[] access = DescribeTagAccess(first, second, deviceState.Items[no].ProductName, second);
                TextBox[] fields = panel is TORTENIXCardMan5x21_CLContent tortenix ? new TextBox[] { tortenix.AccessBox1, tortenix.AccessBox2, tortenix.AccessBox3, tortenix.AccessBox4 }
                    : panel is CLreaderContent cl ? new TextBox[] { cl.AccessBox1, cl.AccessBox2, cl.AccessBox3, cl.AccessBox4 }
                    : panel is ReaderContentControl reader ? new TextBox[] { reader.acq, reader.act, reader.acx, reader.acv }
                    : panel is ReaderControl_ELBETO_5127_CK_CL elbeto ? new TextBox[] { elbeto.AccessBox1, elbeto.AccessBox2, elbeto.AccessBox3, elbeto.AccessBox4 } : new TextBox[0];
                for (int i = 0; i < fields.Length; i++)
                {
                    fields[i].Text = access[i];
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.ShowAntennaInfo", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.ToString(), Res.lg(591266707), "Window1.ShowAntennaInfo");
            }
        }

        private void EnablePanelControls(object panel, bool enabled)
        {
            try
            {
                Logger.od(Res.lg(591265887) + panel.ToString(), enabled.ToString(), string.Empty, Res.lg(591265909), "Window1.EnablePanelControls", true);
                Control[] controls = panel is TORTENIXCardMan5x21_CLContent tortenix ? new Control[] { tortenix.OptionCheckBox, tortenix.OptionLabel1, tortenix.OptionLabel2, tortenix.OptionLabel3, tortenix.OptionLabel4, tortenix.OptionLabel5, tortenix.OptionLabel6, tortenix.OptionLabel7 }
                    : panel is CLreaderContent cl ? new Control[] { cl.OptionCheckBox, cl.OptionLabel1, cl.OptionLabel2, cl.OptionLabel3, cl.OptionLabel4, cl.OptionLabel5, cl.OptionLabel6, cl.OptionLabel7 }
                    : panel is ReaderContentControl reader ? new Control[] { reader.AE_OFF, reader.AE_RSSI, reader.AUTO, reader.BAG, reader.MANUAL_1, reader.MANUAL_2, reader.MANUAL_3 }
                    : panel is ReaderControl_ELBETO_5127_CK_CL elbeto ? new Control[] { elbeto.OptionBox1, elbeto.OptionBox2, elbeto.OptionBox3, elbeto.OptionBox4, elbeto.OptionBox5, elbeto.OptionBox6 } : new Control[0];
                foreach (Control control in controls)
                {
                    control.IsEnabled = enabled;
                    control.Foreground = enabled ? Brushes.Black : SystemColors.GrayTextBrush;
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.EnablePanelControls", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.ToString(), Res.lg(591266707), "Window1.EnablePanelControls");
            }
        }

        private void ChangeFR_Type(object panel, string path)
        {
            try
            {
                Logger.od(Res.lg(591265887) + panel.ToString(), Res.lg(591284864) + path, string.Empty, Res.lg(591265909), "Window1.ChangeFR_Type", true);
                int no = FindFileIndex(path);
                if (no >= 0)
                {
                    string kind = RFKind(no);
                    TextBox field = panel is TORTENIXCardMan5x21_CLContent tortenix ? tortenix.RFKIND : panel is CLreaderContent cl ? cl.RFKIND : panel is ReaderContentControl reader ? reader.Display_rf_kind : null;
                    if (field != null)
                    {
                        field.Text = kind;
                    }
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.ChangeFR_Type", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.ToString(), Res.lg(591266707), "Window1.ChangeFR_Type");
            }
        }

        private void RefreshPanel(object panel)
        {
            try
            {
                Logger.od(Res.lg(591265887) + panel.ToString(), string.Empty, string.Empty, Res.lg(591265909), "Window1.RefreshPanel", true);
                int no = FindFileIndex(devicePath);
                if (no >= 0 && panel is CLreaderContent)
                {
                    CLreaderContent view = (CLreaderContent)panel;
                    view.FW_L.Text = deviceState.Items[no].PrimaryValue == 0 ? MessageText.NOT_AVAILABLE() : Constant(no);
                    view.SCANMODE.SelectedIndex = lastSelectedIndex;
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.RefreshPanel", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.ToString(), Res.lg(591266707), "Window1.RefreshPanel");
            }
        }

        private void PopulateDebugButtons(StackPanel panel)
        {
            try
            {
                Logger.od(Res.lg(591265887) + panel.ToString(), string.Empty, string.Empty, Res.lg(591265909), "Window1.PopulateDebugButtons", true);
                for (int index = 0; index < deviceState.Items.Count && index < 20; index++)
                {
                    string entry = deviceState.Items[index].ProductName;
                    if (!IsKnownModel(entry))
                    {
                        continue;
                    }
                    readerButton button = new readerButton();
                    string bitmapName = ResolveSecondaryPath(entry.Substring(0, entry.Length - 2), 0);
                    if (bitmapName != null && File.Exists(bitmapName))
                    {
                        button.IconImage.Source = new BitmapImage(new Uri(bitmapName, UriKind.RelativeOrAbsolute));
                    }
                    button.NameText.Text = entry;
                    button.ItemButton.Click += new RoutedEventHandler(OnFileButtonClick);
                    if (entry == devicePath)
                    {
                        button.ItemButton.Background = this.FindResource(Res.lg(591267874)) as Brush;
                        selectedButton = button.ItemButton;
                        ContentHost.Children.Clear();
                        debugPanel = new DebugControl(readerHandle, devicePath);
                        ContentHost.Children.Add(debugPanel);
                    }
                    panel.Children.Add(button);
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), "Window1.PopulateDebugButtons", false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.ToString(), Res.lg(591266707), "Window1.PopulateDebugButtons");
            }
        }
    }

    internal static class ResourceDictionaryStrings
    {
        public static string GetString(this ResourceDictionary dictionary, int id) => global::Resources.GetString(id);
    }
}
