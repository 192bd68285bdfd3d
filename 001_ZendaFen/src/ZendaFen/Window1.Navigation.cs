/*
 * Drives the main window's navigation. Hovering the sidebar widens or narrows it with a width
 * animation, and the toolbar handlers switch between the home, firmware and image views. Each view
 * builds a list of reader buttons from deviceState.Items, filtered by product name. A click on a
 * reader button stores its name in devicePath and updates whichever panel the mode flags
 * (isImageMode, firmwareEnabled, debugEnabled) select, so a toolbar handler must run first to set
 * those flags. Helper methods resolve image paths from two lookup tables, search an XML file for a
 * value, find an item's index and reset the item list.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.XPath;
using System.Runtime.InteropServices;
using System.Runtime;
using Res = Resources;

namespace ZendaFen
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public sealed partial class Window1 : Window
    {

        #region Events

        /// <summary>
        /// 鼠标进入事件
        /// </summary>
        private void OnSidebarMouseEnter(object sender, MouseEventArgs e)
        {
            // Widens the sidebar from 24 to expandedWidth over 0.3 s, but only when it is not
            // expanded, no animation lock is set, its width is exactly 24, the sidebar reports the
            // pointer over its button, and GetActiveWindow returns a non-zero value. Any exception
            // is caught and handed to Logger.od, so a failure midway leaves the earlier property
            // changes in place.
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284373) + e.ToString(), string.Empty, Res.lg(591265909), Res.lg(591284402), true);

                // A zero result blocks the expansion here and the collapse in OnSidebarMouseLeave.
                int activateIndex = GetActiveWindow();      //获得句柄
                // The width test reads the effective, possibly animated value, so a sidebar still
                // partway through an animation (for example 120 px) does not restart the
                // expansion.
                if (sidebarExpanded == false && animationLocked == false && SidebarBorder.Width == 24 && sidebar.IsPointerOverButton == true && activateIndex != 0)     //收起且未打开下载界面
                {
                    // Registering the border under its own name lets Storyboard.SetTargetName
                    // below resolve the target in this window's name scope.
                    this.RegisterName(SidebarBorder.Name, SidebarBorder);
                    DoubleAnimation leftDiy = new DoubleAnimation();
                    leftDiy.From = 24;
                    leftDiy.To = expandedWidth;
                    leftDiy.Duration = new Duration(TimeSpan.FromSeconds(0.3));
                    Storyboard.SetTargetName(leftDiy, SidebarBorder.Name);
                    // Button.WidthProperty is the inherited FrameworkElement.WidthProperty, so it
                    // animates the Border's Width as well.
                    Storyboard.SetTargetProperty(leftDiy, new PropertyPath(Button.WidthProperty));
                    Storyboard storyLeftDiy = new Storyboard();
                    storyLeftDiy.Children.Add(leftDiy);
                    // The storyboard keeps the default HoldEnd fill, so after 0.3 s the width
                    // stays pinned at expandedWidth and later local assignments to Width have no
                    // visible effect until the animation is removed.
                    storyLeftDiy.Begin(SidebarBorder);

                    //展开
                    sidebar.Visibility = Visibility.Visible;
                    // The content, scroll area, toolbar and footer become visible at once, while
                    // the width is still growing.
                    ContentBorder.Visibility = Visibility.Visible;
                    SidebarScroll.Visibility = Visibility.Visible;
                    ToolbarGrid.Visibility = Visibility.Visible;
                    FooterBorder.Visibility = Visibility.Visible;
                    sidebarExpanded = true;
                    // sidebarExpanded is set here, before the animation finishes, so a leave event
                    // during the opening animation already sees the sidebar as expanded.
                    MenuToggle.ToolTip = MessageText.ExpandMenu();

                    //Margin面板距离左侧24px
                    SidebarScroll.Margin = new Thickness(24, 0, 0, 0);                
                    // The leave handler assigns the same margins, so they stay at 24 px in both
                    // the collapsed and expanded states.
                    HeaderDock.Margin = new Thickness(24, 0, 0, 0);
                    FooterDock.Margin = new Thickness(24, 0, 0, 0);
                    
                    ToolbarButton1.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton2.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton3.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton4.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton5.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton6.Margin = new Thickness(24, 0, 0, 0);
                    FooterBorder.Margin = new Thickness(24, 0, 0, 0);
                    // FindResource throws when the key is missing, and that exception ends up in
                    // the catch below; a resource that is not a Brush becomes null through the as
                    // cast.
                    sidebar.TriggerButton.Background = this.FindResource(Res.lg(591267874)) as Brush;  //FindResource查找资源
                    sidebar.TriggerButton.Foreground = Brushes.Black;
                    sidebar.FrameBorder.BorderBrush = this.FindResource(Res.lg(591267874)) as Brush;
                }
                // The flag is cleared on every enter, even when the expansion branch was skipped,
                // so it follows the last pointer event rather than the actual width.
                sidebarCollapsed = false;
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284402), false);
            }
            catch (System.Exception msg)
            {
                Logger.od(msg.Message.ToString(), Res.lg(591266707), Res.lg(591284402));
            }
        }

        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        private void OnSidebarMouseLeave(object sender, MouseEventArgs e)
        {
            // Has two mutually exclusive branches, since one needs sidebar.ThemeApplied false and
            // the other needs it true. The first collapses the sidebar back to 24 px. The second
            // pins it open at expandedWidth.
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284373) + e.ToString(), string.Empty, Res.lg(591265909), Res.lg(591284300), true);

                int activateIndex = GetActiveWindow();      //获得句柄
                // The 30 px threshold accepts a sidebar that is still opening, and the collapse
                // animation below then starts from expandedWidth whatever the current width is.
                if (sidebarExpanded == true && animationLocked == false && sidebar.ThemeApplied == false && SidebarBorder.Width >= 30 && sidebar.IsPointerOverButton == false && activateIndex != 0)   //展开未打开下载界面
                {
                    // While the storyboard below runs and then holds its end value, the animated
                    // value takes precedence over this local MinWidth assignment.
                    SidebarBorder.Width = SidebarBorder.MinWidth;
                    sidebarExpanded = false;
                    sidebar.TriggerButton.Background = Brushes.Transparent;
                    sidebar.FrameBorder.BorderBrush = Brushes.Transparent;
                    sidebar.TriggerButton.Foreground = Brushes.White;

                    //收起
                    this.RegisterName(SidebarBorder.Name, SidebarBorder);
                    DoubleAnimation leftDiy = new DoubleAnimation();
                    leftDiy.From = expandedWidth;
                    leftDiy.To = 24;
                    leftDiy.Duration = new Duration(TimeSpan.FromSeconds(0.3));
                    Storyboard.SetTargetName(leftDiy, SidebarBorder.Name);
                    Storyboard.SetTargetProperty(leftDiy, new PropertyPath(Button.WidthProperty));
                    Storyboard storyLeftDiy = new Storyboard();
                    storyLeftDiy.Children.Add(leftDiy);
                    storyLeftDiy.Begin(SidebarBorder);

                    // Unlike the expand path, this path never touches the visibility of
                    // ContentBorder, SidebarScroll, ToolbarGrid or FooterBorder, so they stay
                    // visible after the collapse.
                    sidebar.Visibility = Visibility.Visible;

                    //Margin面板距离左侧24px
                    SidebarScroll.Margin = new Thickness(24, 0, 0, 0);
                    HeaderDock.Margin = new Thickness(24, 0, 0, 0);
                    FooterDock.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton1.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton2.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton3.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton4.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton5.Margin = new Thickness(24, 0, 0, 0);
                    ToolbarButton6.Margin = new Thickness(24, 0, 0, 0);
                    FooterBorder.Margin = new Thickness(24, 0, 0, 0);

                }
                // Passing null to BeginAnimation removes the held animation on Width, so the local
                // expandedWidth assigned next becomes the effective width instead of being
                // overridden.
                if (sidebarExpanded == true && animationLocked == false && sidebar.ThemeApplied == true && SidebarBorder.Width >= 216) //展开的时候打开其他界面
                {
                    SidebarBorder.BeginAnimation(Border.WidthProperty, null);
                    SidebarBorder.Width = expandedWidth;
                }
                // Set on every leave, whichever branch ran, mirroring the assignment in the enter
                // handler.
                sidebarCollapsed = true;
                Logger.od(Res.lg(591266729) + sender.ToString(), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284300), false);
            }
            catch (System.Exception msg)
            {
               Logger.od(msg.Message.ToString(), Res.lg(591266707), Res.lg(591284300));
            }
        }

        /// <summary>
        /// 首页
        /// </summary>
        private void OnHomeClick(object sender, RoutedEventArgs e)
        {
            // Resets the page counter to its first page before reloading, so LoadPage starts from
            // index 0.
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284424) + e.ToString(), string.Empty, Res.lg(591265909), Res.lg(591284326), true);
                pageIndex = 0;
                LoadPage();
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284326), false);
            }
            catch (System.Exception msg)
            {
                Logger.od(msg.Message.ToString(), Res.lg(591266707), Res.lg(591284326));
            }
        }

        /// <summary>
        /// 固件升级
        /// </summary>
        private void OnFirmwareClick(object sender, RoutedEventArgs e)
        {
            // Opens the firmware view. It highlights ToolbarButton2, creates a fresh Firmware
            // panel, lists the matching readers and sets the mode flags so that later reader
            // clicks take the firmware branch of OnFileButtonClick.
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284424) + e.ToString(), string.Empty, Res.lg(591265909), Res.lg(591284348), true);
                pageIndex = 0;

                // readerHandle and firmwareVersion go to the Firmware constructor by ref, so the
                // constructor may replace either value.
                string firmwareVersion = string.Empty;
                ReaderListPanel.Children.Clear();
                // ToolbarButton2 gets the same resource key that marks selected reader buttons;
                // the other five buttons share a second key.
                ToolbarButton1.Background = this.FindResource(Res.lg(591284246)) as Brush;
                ToolbarButton2.Background = this.FindResource(Res.lg(591267874)) as Brush;
                ToolbarButton3.Background = this.FindResource(Res.lg(591284246)) as Brush;
                ToolbarButton4.Background = this.FindResource(Res.lg(591284246)) as Brush;
                ToolbarButton5.Background = this.FindResource(Res.lg(591284246)) as Brush;
                ToolbarButton6.Background = this.FindResource(Res.lg(591284246)) as Brush;

                cardText.Text = Res.lg(591284278);

                ClearDisplay();
                // firmwarePanel must exist before PopulateFirmwareButtons runs, because that
                // method configures it when a listed entry matches devicePath.
                firmwarePanel = new Firmware(ref readerHandle, ref firmwareVersion);        //初始化firmware
               
                ContentHost.Children.Clear();
                ContentHost.Children.Add(firmwarePanel);
                this.PopulateFirmwareButtons(ReaderListPanel, firmwarePanel);   //数据显示判断是否使能

                // This check runs after PopulateFirmwareButtons, so it overrides the IsEnabled =
                // true set there when devicePath contains neither of the two resource strings.
                if (!(devicePath.Contains(Res.lg(591285190)) || devicePath.Contains(Res.lg(591285200))))   //条件（型号不对，不使能）
                {
                    firmwarePanel.IsEnabled = false;
                }

                // isImageMode must be false here, because OnFileButtonClick tests it before
                // firmwareEnabled.
                isPlainMode = isImageMode = false;
                debugEnabled = isReportMode = isContactSettingsPending = false;
                firmwareEnabled = true;
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284348), false);
            }
            catch (System.Exception msg)
            {
                Logger.od(msg.Message.ToString(), Res.lg(591266707), Res.lg(591284348));
            }
        }
        
        /// <summary>
        /// 打开图像界面
        /// </summary>
        private void OnImageClick(object sender, RoutedEventArgs e)
        {
            // Opens the image view. It highlights ToolbarButton3, rebuilds the reader list and
            // puts the flags into image mode, so later reader clicks call ShowSettingsFor.
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284424) + e.ToString(), string.Empty, Res.lg(591265909), Res.lg(591285217), true);

                pageIndex = 0;
                ClearDisplay();

                ReaderListPanel.Children.Clear();
                ToolbarButton1.Background = this.FindResource(Res.lg(591284246)) as Brush;
                ToolbarButton2.Background = this.FindResource(Res.lg(591284246)) as Brush;
                ToolbarButton3.Background = this.FindResource(Res.lg(591267874)) as Brush;
                ToolbarButton4.Background = this.FindResource(Res.lg(591284246)) as Brush;
                ToolbarButton5.Background = this.FindResource(Res.lg(591284246)) as Brush;
                ToolbarButton6.Background = this.FindResource(Res.lg(591284246)) as Brush;

                cardText.Text = Res.lg(591285120);

                ReaderListPanel.Children.Clear();
                // For the entry that equals devicePath this calls ShowSettingsFor. When no entry
                // is shown or selected, it replaces ContentHost with a fresh imagecontrol.
                this.PopulateFileButtons(ReaderListPanel);   //数据显示

                imagecontrol image;
                // ContentHost is cleared before the add, so when no device is selected only this
                // imagecontrol remains, even if PopulateFileButtons has already added one.
                if (devicePath == string.Empty)
                {
                    ContentHost.Children.Clear();
                    image = new imagecontrol();
                    ContentHost.Children.Add(image);
                }

                // OnFileButtonClick tests isImageMode first, so setting it routes every later
                // reader click to ShowSettingsFor.
                isImageMode = true;
                isPlainMode = false;
                firmwareEnabled = false;
                debugEnabled = isReportMode = isContactSettingsPending = false;
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591285217), false);
            }
            catch (System.Exception msg)
            {
                Logger.od(msg.Message.ToString(), Res.lg(591266707), Res.lg(591285217));
            }
        }
        
        /// <summary>
        /// 普通界面
        /// </summary>
        private void PopulateFileButtons(StackPanel e)
        {
            // dsc collects every product name and dscName only the names that got a button; both
            // are passed to Logger.od after the loop.
            string dsc = string.Empty;
            string dscName = string.Empty;

            try
            {
                bool noneShown = true;
                bool selectedShown = false;

                // Every item's name is appended to dsc, but only indexes 0 to 19 can get a button:
                // with 25 items, dsc holds 25 names and at most 20 buttons are created.
                for (int index = 0; index < deviceState.Items.Count; index++)
                {
                    dsc += deviceState.Items[index].ProductName;
                    if (index >= 20)
                    {
                        continue;
                    }
                    string entry = deviceState.Items[index].ProductName;
                    // With && binding tighter than ||, an entry is shown only when all of these
                    // hold: its category is 0 or it contains the first resource string,
                    // IsKnownModel accepts it, and it contains none of the four other resource
                    // strings.
                    if (!(GetReaderCategory(TrimTrailingMarker(entry)) != 0 && !entry.Contains(Res.lg(591279256)) || (!IsKnownModel(entry) || entry.Contains(Res.lg(591285143)) || entry.Contains(Res.lg(591285200)) || entry.Contains(Res.lg(591277881))) || entry.Contains(Res.lg(591277764))))
                    {
                        readerButton bt = new readerButton();
                        // The last two characters are dropped to form the lookup key. An entry
                        // shorter than two characters throws, and the catch below then ends the
                        // whole loop with the buttons built so far.
                        string bitmapName = this.ResolveSecondaryPath(entry.Substring(0, entry.Length - 2), 0);
                        // ResolveSecondaryPath returns an empty string when the key has no
                        // mapping; File.Exists is false for it, so the button keeps its default
                        // icon.
                        if (bitmapName != null && System.IO.File.Exists(bitmapName))
                        {
                            bt.IconImage.Source = new BitmapImage(new Uri(bitmapName, UriKind.RelativeOrAbsolute));
                        }
                        bt.NameText.Text = entry;
                        bt.ItemButton.Click += new RoutedEventHandler(OnFileButtonClick);
                        noneShown = false;
                        // If several entries equal devicePath, each is highlighted and
                        // ShowSettingsFor runs for each, and selectedButton ends up pointing at
                        // the last one.
                        if (entry == devicePath)     //show color
                        {
                            bt.ItemButton.Background = this.FindResource(Res.lg(591267874)) as Brush;
                            selectedButton = bt.ItemButton;
                            this.ShowSettingsFor(devicePath);
                            selectedShown = true;
                        }
                        e.Children.Add(bt);

                        dscName += entry;
                    }
                }

                Logger.od(Res.lg(591285154) + dsc, Res.lg(591285174) + dscName, string.Empty, Res.lg(591265909), Res.lg(591285070), true);

                // This fallback also runs when buttons exist but devicePath matches none of them,
                // so the content area never keeps the settings of a device that is no longer
                // listed.
                if (noneShown || !selectedShown)
                {
                    this.ClearDisplay();
                    imagecontrol iControl = new imagecontrol();
                    ContentHost.Children.Clear();
                    ContentHost.Children.Add(iControl);
                }
            }
            catch (System.Exception message)
            {
                Logger.od(message.Message.ToString(), Res.lg(591266707), Res.lg(591285070));
            }
            // Placed after the try/catch, so this call runs on both the normal and the exception
            // path.
            Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591285070), false);
        }

        /// <summary>
        /// 固件界面
        /// </summary>
        private void PopulateFirmwareButtons(StackPanel e, Firmware firmware)
        {
            // Builds the firmware reader list with the same 20-item cap as PopulateFileButtons,
            // but with no fallback when nothing is selected. The selected entry also configures
            // the Firmware panel passed in.
            string dsc = string.Empty;
            string dscName = string.Empty;
            try
            {
                for (int index = 0; index < deviceState.Items.Count; index++)
                {
                    dsc += deviceState.Items[index].ProductName;

                    if (index >= 20)
                    {
                        continue;
                    }
                    string entry = deviceState.Items[index].ProductName;
                    // Only entries that contain at least one of these three resource strings get a
                    // button.
                    if (entry.Contains(Res.lg(591279184)) || entry.Contains(Res.lg(591283340)) || entry.Contains(Res.lg(591283367)))
                    {
                        readerButton bt = new readerButton();
                        string bitmapName = this.ResolveSecondaryPath(entry.Substring(0, entry.Length - 2), 0);
                        if (bitmapName != null && System.IO.File.Exists(bitmapName))
                        {
                            bt.IconImage.Source = new BitmapImage(new Uri(bitmapName, UriKind.RelativeOrAbsolute));
                        }
                        bt.NameText.Text = entry;
                        bt.ItemButton.Click += new RoutedEventHandler(OnFileButtonClick);
                        // For the selected device the panel gets its name as title, browsing is
                        // enabled, starting stays disabled until a file path is chosen, and the
                        // status label is reset.
                        if (entry == devicePath)    //选中
                        {
                            bt.ItemButton.Background = this.FindResource(Res.lg(591267874)) as Brush;     //显示背景颜色
                            selectedButton = bt.ItemButton;
                            firmware.titleLabel.Content = devicePath;
                            firmware.IsEnabled = true;
                            firmware.browseButton.IsEnabled = true;
                            firmware.startButton.IsEnabled = false;
                            firmware.pathBox.Text = string.Empty;
                            firmware.statusLabel.Content = Res.lg(591285100);
                        }
                        e.Children.Add(bt);

                        dscName += entry;
                    }
                }
                Logger.od(Res.lg(591285154) + dsc, Res.lg(591285174) + dscName, string.Empty, Res.lg(591265909), Res.lg(591285070), true);
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591285112), false);
            }
            catch (System.Exception message)
            {
                Logger.od(message.Message.ToString(), Res.lg(591266707), Res.lg(591285112));
            }
        }

        /// <summary>
        /// 选择按钮响应函数
        /// </summary>
        private void OnFileButtonClick(object sender, RoutedEventArgs e)
        {
            // Highlights the clicked reader button, stores its name in devicePath and then updates
            // the content area. Only the first of isImageMode, firmwareEnabled and debugEnabled
            // that is true decides the action; with all three false, one special name opens the
            // general view and any other name goes to ReadAndCompareCard.
            DockPanel dockPanel;
            TextBlock tb;
            string dsc;
            GeneralContent general;

            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591282057) + e.ToString(), string.Empty, Res.lg(591265909), Res.lg(591279564), true);

                // The previous selection is painted white before the clicked button takes its
                // place, so only one button at a time shows the highlight brush.
                if (selectedButton != null)
                {
                    selectedButton.Background = Brushes.White;
                }
                else
                {
                    selectedButton = (Button)sender;
                }
                selectedButton = (Button)sender;
                selectedButton.Background = (this.FindResource(Res.lg(591267874)) as Brush); //选中改变颜色

                // The button's Content is expected to be a DockPanel whose second child is the
                // name TextBlock; any other layout throws, and the catch below runs after the
                // highlight has already moved.
                dockPanel = (DockPanel)selectedButton.Content;
                tb = (TextBlock)dockPanel.Children[1];
                dsc = tb.Text;
                // devicePath is updated before the branches, so each branch, and later toolbar
                // handlers, see the new selection.
                devicePath = dsc;
                if (isImageMode)
                {
                    this.ShowSettingsFor(dsc);
                }
                else if (firmwareEnabled)
                {
                    // Repeats the setup done in PopulateFirmwareButtons and also clears the log
                    // and progress bar; the model check from OnFirmwareClick is not applied here,
                    // so the panel is enabled for any clicked entry.
                    firmwarePanel.titleLabel.Content = devicePath;
                    firmwarePanel.IsEnabled = true;
                    firmwarePanel.browseButton.IsEnabled = true;
                    firmwarePanel.startButton.IsEnabled = false;
                    firmwarePanel.pathBox.Text = string.Empty;
                    firmwarePanel.logBox.Document.Blocks.Clear();
                    firmwarePanel.progressBar.Value = 0;
                    firmwarePanel.statusLabel.Content = Res.lg(591285100);
                    // Lets the start button's tooltip appear while the button is disabled.
                    ToolTipService.SetShowOnDisabled(firmwarePanel.startButton, true);
                }
                else if (debugEnabled)
                {
                    // A new DebugControl is built on every click, with the current readerHandle
                    // and the newly chosen devicePath.
                    ContentHost.Children.Clear();
                    debugPanel = new DebugControl(readerHandle, devicePath);
                    ContentHost.Children.Add(debugPanel);
                }
                else if (dsc == Res.lg(591283779))
                {
                    // Builds the general view. A status text taken from commandBuffer picks one of
                    // five status images, and both grids are bound to shared tables.
                    ClearDisplay();
                    general = new GeneralContent();
                    // Tab changes are recorded in lastSelectedIndex through OnTabChanged.
                    general.Tabs.SelectionChanged += new SelectionChangedEventHandler(this.OnTabChanged);

                    decodedText = string.Empty;
                    // After ReaderApi.bq(commandBuffer, accessMode), the loop below reads
                    // commandBuffer as a zero-terminated byte string.
                    ReaderApi.bq(commandBuffer, accessMode);
                    // Each byte becomes one char of the same code, and reading stops at the first
                    // zero or at the buffer's end: bytes 0x4F 0x4B 0x00 0x41 give "OK".
                    for (int index = 0; index < commandBuffer.Length && commandBuffer[index] != 0; index++)
                    {
                        decodedText += System.Convert.ToChar(commandBuffer[index]).ToString();
                    }

                    // All five branches set the same label text and DataContext; only the status
                    // image URI differs, and text that matches none of the four MessageText
                    // strings gets the last image.
                    if (decodedText == MessageText.DeviceConnected())
                    {
                        general.StatusLabel.Content = decodedText;
                        general.ComponentGrid.DataContext = settingsTable;
                        general.StatusImage.Source = new BitmapImage(new Uri(Res.lg(591285017), UriKind.RelativeOrAbsolute));
                    }
                    else if (decodedText == MessageText.NoDeviceConnected())
                    {
                        general.StatusLabel.Content = decodedText;
                        general.ComponentGrid.DataContext = settingsTable;
                        general.StatusImage.Source = new BitmapImage(new Uri(Res.lg(591283770), UriKind.RelativeOrAbsolute));
                    }
                    else if (decodedText == MessageText.DeviceInUseByOtherApplication())
                    {
                        general.StatusLabel.Content = decodedText;
                        general.ComponentGrid.DataContext = settingsTable;
                        general.StatusImage.Source = new BitmapImage(new Uri(Res.lg(591284724), UriKind.RelativeOrAbsolute));
                    }
                    else if (decodedText == MessageText.DriverNotInstalled())
                    {
                        general.StatusLabel.Content = decodedText;
                        general.ComponentGrid.DataContext = settingsTable;
                        general.StatusImage.Source = new BitmapImage(new Uri(Res.lg(591284648), UriKind.RelativeOrAbsolute));
                    }
                    else
                    {
                        general.StatusLabel.Content = decodedText;
                        general.ComponentGrid.DataContext = settingsTable;
                        general.StatusImage.Source = new BitmapImage(new Uri(Res.lg(591284576), UriKind.RelativeOrAbsolute));
                    }

                    general.DeviceGrid.Items.Refresh();
                    general.DeviceGrid.DataContext = reportTable;

                    // ResetPanelState receives the panel before it is added to ContentHost.
                    this.ResetPanelState(general);
                    ContentHost.Children.Add(general);
                }
                else
                {
                    // Any other entry, outside the image, firmware and debug modes, is handled by
                    // ReadAndCompareCard.
                    ReadAndCompareCard();
                }

                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591279564), false);
            }
            catch (System.Exception message)
            {
                Logger.od(message.Message.ToString(), Res.lg(591266707), Res.lg(591279564));
            }
        }

        /// <summary>
        /// 帮助光标切换
        /// </summary>
        private void OnHelpToggleClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.od(Res.lg(591265887) + sender.ToString(), Res.lg(591284424) + e.ToString(), string.Empty, Res.lg(591265909), Res.lg(591284947), true);

                // The cursor is set to Help first and switched back to Arrow only when the flag
                // was already on, so each click toggles between the two cursors.
                this.Cursor = System.Windows.Input.Cursors.Help;
                if (helpCursorActive == false)
                {
                    helpCursorActive = true;
                }
                else
                {
                    helpCursorActive = false;
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                }
                // PropagateFlag receives the new state after the toggle.
                this.PropagateFlag(helpCursorActive);
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284947), false);
            }
            catch (System.Exception msg)
            {
               Logger.od(msg.Message.ToString(), Res.lg(591266707), Res.lg(591284947));
            }
        }

        #endregion

        #region Fuctions

        /// <summary>
        /// 清空显示区域    
        /// </summary>
        private void ClearDisplay()
        {
            try
            {
                Logger.od(string.Empty, string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284969), true);

                // bottomBorder's child must be a Grid; any other child throws, and a null child
                // fails at Children, and both cases end up in the catch.
                Grid grid = (Grid)this.bottomBorder.Child;
                grid.Children.Clear();

                Logger.od(string.Empty, string.Empty, string.Empty, string.Empty, Res.lg(591284969), false);
            }
            catch (System.Exception message)
            {
                Logger.od(message.Message.ToString(), Res.lg(591266707), Res.lg(591284969));
            }

        }

        /// <summary>
        /// 过滤圗片路径
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="bitmapType">type</param>
        private string ResolvePrimaryPath(string key, int bitmapType)
        {
            // Maps a key through primaryPaths to an image path under the executable's directory. A
            // stored value like "a.png,b.png" gives dir + separator + "a.png" for bitmapType 0 and
            // "b.png" for any other type, and parts after the second are ignored. An unmapped key
            // or any exception gives an empty string.
            string value = null;
            string[] bitmaps;
            string e;
            try
            {
                Logger.od(Res.lg(591284864) + key, Res.lg(591284891) + bitmapType.ToString(), string.Empty, Res.lg(591265909), Res.lg(591284917), true);

                primaryPaths.TryGetValue(key, out value);      //获取Map值
                if (value != null)
                {
                    // A value without a comma yields one part, so the full value is used whatever
                    // bitmapType is.
                    bitmaps = value.Split(',');     //分割Map
                    value = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + Res.lg(591266139) + value;   //赋予图片路径

                    if (bitmaps.Length > 1)
                    {
                        // Only 0 selects the first image; every other number, negative ones
                        // included, selects the second.
                        if (bitmapType == 0)
                        {
                            value = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + Res.lg(591266139) + bitmaps[0];
                        }
                        else
                        {
                            value = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + Res.lg(591266139) + bitmaps[1];
                        }
                    }
                }
                else
                {
                    value = string.Empty;
                    Logger.od(Res.lg(591284818) + value, string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284917), false);
                }
                Logger.od(Res.lg(591284818) + value, string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284917), false);
                e = value;

            }
            catch (Exception ex)
            {
                Logger.od(ex.Message.ToString(), Res.lg(591266707), Res.lg(591284917));
                return string.Empty;
            }

            return e;
        }

        /// <summary>
        /// 过滤圗片路径（次要）
        /// </summary>
        private string ResolveSecondaryPath(string key, int bitmapType)
        {
            string value;
            string[] bitmaps;
            string e;

            try
            {
                Logger.od(Res.lg(591284864) + key, Res.lg(591284891) + bitmapType.ToString(), string.Empty, Res.lg(591265909), Res.lg(591284833), true);

                value = null;
                // Same lookup as ResolvePrimaryPath, but against secondaryPaths; both reader-list
                // builders call it with bitmapType 0, so they always get the first image of a
                // pair.
                secondaryPaths.TryGetValue(key, out value);      //获取Map值
                if (value != null)
                {
                    bitmaps = value.Split(',');     //分割Map
                    value = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + Res.lg(591266139) + value;   //赋予图片路径

                    if (bitmaps.Length > 1)
                    {
                        if (bitmapType == 0)
                        {
                            value = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + Res.lg(591266139) + bitmaps[0];
                        }
                        else
                        {
                            value = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + Res.lg(591266139) + bitmaps[1];
                        }
                    }
                }
                else
                {
                    value = string.Empty;
                }

                Logger.od(Res.lg(591284738) + value, string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284917), false);
                e = value;
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message.ToString(), Res.lg(591266707), Res.lg(591284833));
                return string.Empty;
            }

            return e;
        }

        /// <summary>
        /// 从配置文件获取值
        /// </summary>
        private string ReadXmlValue(string key)
        {
            // Looks up the value for key. It first asks ReaderApi.bq through an XmlSearchState and
            // only then scans the XML file next to the executable. It returns the found text, null
            // when the matched target element has no text, or an empty string when nothing matched
            // or an exception occurred.
            Logger.od(Res.lg(591284755) + key, string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284775), true);
            // Only one trailing space is removed: "ABC  " becomes "ABC ".
            if (key.Length > 0)
            {
                if (key.LastIndexOf(' ') == key.Length - 1)         //去空格
                {
                    key = key.Substring(0, key.Length - 1);
                }
            }

            XmlTextReader xr = null;

            try
            {
                try
                {
                    string appPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                    appPath += Res.lg(591285697);
                    xr = new XmlTextReader(appPath);
                    // A null resolver stops the reader from resolving external resources such as
                    // DTDs.
                    xr.XmlResolver = null;

                    XmlSearchState f = new XmlSearchState();
                    f.Name = key;
                    bool bR = ReaderApi.bq(ref f, accessMode);

                    // A non-empty Description from ReaderApi.bq is returned directly, and the XML
                    // file is not read at all.
                    if (f.Description != string.Empty)
                    {
                        Logger.od(Res.lg(591285724) + f.Description, string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284775), false);
                        return f.Description;
                    }

                    // Only the first element with the outer name is searched, since the break
                    // after its inner loop ends the scan.
                    while (xr.Read())
                    {
                        if (xr.NodeType == XmlNodeType.Element &&
                            xr.Name == Res.lg(591285744))
                        {
                            xr.Read();
                            while (xr.NodeType != XmlNodeType.EndElement ||
                                   xr.Name != Res.lg(591285744))
                            {
                                xr.Read();
                                if (xr.NodeType == XmlNodeType.Element &&
                                    xr.Name == Res.lg(591285756))
                                {
                                    xr.Read();
                                    // An exact-name entry matches the key ignoring case; the
                                    // reader then skips ahead to the next element with the value
                                    // name and returns its text.
                                    if (xr.NodeType == XmlNodeType.Text &&
                                        xr.Value.ToUpper() == key.ToUpper())
                                    {
                                        while (xr.NodeType != XmlNodeType.Element ||
                                              xr.Name != Res.lg(591285638))
                                        {
                                            xr.Read();
                                        }

                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            Logger.od(Res.lg(591285724) + xr.Value, string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284775), false);
                                            return xr.Value;
                                        }
                                        else
                                        {
                                            Logger.od(Res.lg(591285653), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284775), false);
                                            return null;
                                        }
                                    }
                                }
                                else if (xr.NodeType == XmlNodeType.Element &&
                                    xr.Name == Res.lg(591285677))
                                {
                                    // A pattern entry matches only a key of the same length,
                                    // case-insensitively, where each '?' matches any one
                                    // character: "AB?D" matches "abXd" but not "ABD".
                                    xr.Read();
                                    bool isEqual = true;
                                    if (xr.Value.Length != key.Length)
                                    {
                                        isEqual = false;
                                    }
                                    else
                                    {
                                        for (int i = 0; i < xr.Value.Length; i++)
                                        {
                                            if ((xr.Value[i] == '?') ||
                                                (xr.Value[i].ToString().ToUpper() == key[i].ToString().ToUpper()))
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                isEqual = false;
                                                break;
                                            }
                                        }
                                    }

                                    // On a pattern match the value is taken from the next element
                                    // with a different name than the one used for exact-name
                                    // matches.
                                    if (isEqual == true)
                                    {
                                        while (xr.NodeType != XmlNodeType.Element ||
                                          xr.Name != Res.lg(591285690))
                                        {
                                            xr.Read();
                                        }

                                        xr.Read();
                                        if (xr.NodeType == XmlNodeType.Text)
                                        {
                                            Logger.od(Res.lg(591285724) + xr.Value, string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284775), false);
                                            return xr.Value;
                                        }
                                        else
                                        {
                                            Logger.od(Res.lg(591285653), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284775), false);
                                            return null;
                                        }
                                    }

                                }

                            }
                            break;
                        }

                    }
                    Logger.od(Res.lg(591276695), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591284775), false);

                }
                catch (Exception ex)
                {
                    Logger.od(ex.Message.ToString(), Res.lg(591266707), Res.lg(591284775));
                }

            }
            finally
            {
                xr.Close();
            }
            // Reached when nothing matched or an exception was caught, so callers cannot tell the
            // two cases apart.
            return string.Empty;
        }

        /// <summary>
        /// 切换显示
        /// </summary>
        private void OnTabChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.od(Res.lg(591265887) + sender, Res.lg(591285576) + e.ToString(), string.Empty, Res.lg(591265909), Res.lg(591285616), true);
                // SelectionChanged bubbles up from selectors nested inside the tabs as well, but
                // sender is still the TabControl the handler was attached to, so the stored value
                // is always the tab index.
                lastSelectedIndex = ((TabControl)sender).SelectedIndex;
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591285616), false);
            }
            catch (System.Exception msg)
            {
                Logger.od(msg.ToString(), Res.lg(591266707), Res.lg(591285616));
            }
        }

        /// <summary>
        /// 查找文件序号
        /// </summary>
        private int FindFileIndex(string key)
        {
            // Returns the zero-based index of the first item whose ProductName equals key exactly,
            // case included, or -1 when none does: for items X, Y, Y and key Y the result is 1.
            int e = 0;
            Logger.od(Res.lg(591284864) + key, string.Empty, string.Empty, Res.lg(591265909), Res.lg(591285520), true);

            foreach (FileEntry entry in deviceState.Items)
            {
                if (entry.ProductName == key)
                {
                    Logger.od(Res.lg(591285541) + e.ToString(), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591285520), false);
                    return e;
                }

                e++;
            }
            Logger.od(Res.lg(591285558), string.Empty, string.Empty, Res.lg(591265909), Res.lg(591285520), false);

            return -1;
        }

        /// <summary>
        /// 重置文件列表
        /// </summary>
        private void ResetFileList(string desc)
        {
            try
            {
                Logger.od(string.Empty, string.Empty, string.Empty, Res.lg(591265909), Res.lg(591285449), true);

                // The list is emptied on every call, so listIsEmpty only records whether desc
                // differs from currentFolder; currentFolder itself is not changed here.
                deviceState.Items.Clear();

                if (desc != currentFolder)       //判断同一款式加载第二次不加载
                {
                    listIsEmpty = true;
                    deviceState.Items.Clear();
                }
                else
                {
                    listIsEmpty = false;
                }
                Logger.od(Res.lg(591266729), string.Empty, string.Empty, string.Empty, Res.lg(591285449), false);
            }
            catch (System.Exception message)
            {
                Logger.od(message.ToString(), Res.lg(591266707), Res.lg(591285449));
            }
        }
        #endregion

    }
}
