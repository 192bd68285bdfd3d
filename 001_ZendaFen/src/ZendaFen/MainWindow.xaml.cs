/*
 * Refreshes the main window from the current device status: the sidebar slides open or shut, the
 * window title is set, and the device list or detail panel is rebuilt. RefreshCardStatus first
 * builds a status string from buffer. If that string matches the connected message, the device
 * list is rebuilt when its text differs from currentLayout; when the list is unchanged, only the
 * panel of the device named by currentKey is updated. Any other status replaces the content with a
 * single status panel, once per status change. The fields cardHandle, decodeKey, currentKey,
 * currentLayout, lastStatus and catalog carry state from one call to the next. aTimer.Enabled is
 * switched off at the start and back on at the end.
 */
using KbwToCcidSwitchApi;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace App.Options
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Each call works from the values the previous call left in currentKey, currentLayout and
        /// lastStatus. Clearing currentLayout forces the next connected call to rebuild the list.
        /// Setting lastStatus to the current status stops the disconnected view from being rebuilt
        /// on every call.
        /// </summary>
        private void RefreshCardStatus()
        {
            // failureCount counts failed EnableAll calls in a row. Failures one to nine are
            // silent, the tenth shows a warning, and from then on the count stays at ten or more,
            // so this block is skipped for good. One success in between sets the count back to
            // zero.
            if (this.failureCount < 10)
            {
                try
                {
                    // Runs on every call while the failure limit has not been reached, not only
                    // the first time.
                    KBWCCIDEnabler.EnableAll(false);
                    failureCount = 0;
                }
                catch (Exception ex)
                {
                    failureCount++;
                    if (failureCount >= 10)
                        ConfigReader.ShowWarning(StringTable.qp(-1287330498)+ex.Message, StringTable.qp(-1287330355));
                }
            }
            // This call passes true as its last argument; the matching call at the end of the
            // method passes false, and the two calls bracket the whole refresh.
            Logger.oh("", "", "", StringTable.qp(-1287352632), StringTable.qp(-1287330327), true);

            // helpMode is passed straight through as the argument, so the enabled state of the
            // controls follows that flag on each refresh.
            SetControlsEnabled(helpMode);
            // Paired with the assignment at the end of the method that sets Enabled back to true.
            aTimer.Enabled = false;
            // cardHandle is passed by ref, so this call can replace the handle that every later
            // ByteCodec call in this method reads.
            if (!ByteCodec.bzf(cardHandle))
                ByteCodec.ahm(ref cardHandle, decodeKey);
            UpdateStatusIcon();
            // Only the values 1 and 0 change the title; any other value leaves the previous title
            // in place.
            int mode = ByteCodec.ahm(decodeKey);
            if (mode == 1)
            {
                TitleText.Text = StringTable.qp(-1287330315);
            }
            else if (mode == 0)
            {
                TitleText.Text = StringTable.qp(-1287330410);
            }
            // Read once and shared by both sidebar branches; a zero result lets neither of them
            // run.
            int activeWindow = GetActiveWindow();
            ByteCodec.ahm(ref cardHandle);
            // Collapses the sidebar when capture is on, the sidebar is at least 216 wide and not
            // already collapsing, the theme flag is off and the pointer is not over the indicator
            // button. The animation starts from panelWidth, not from the current width, so a wider
            // sidebar first jumps to panelWidth.
            if (isCapturing == true && sidebarBorder.Width >= 216 && isCollapsing == false && !StatusIndicator.ThemeApplied && !StatusIndicator.IsPointerOverButton && activeWindow != 0)
            {
                // Storyboard.SetTargetName finds its target by name in the name scope, so the
                // border must be registered under its Name before the storyboard begins.
                RegisterName(this.sidebarBorder.Name, this.sidebarBorder);
                DoubleAnimation animation = new DoubleAnimation();
                animation.From = this.panelWidth;
                // 24 is the collapsed rail width; the left margins set below use the same 24 so
                // the content sits just beside the rail.
                animation.To = 24;
                // The sidebar shrinks from panelWidth to 24 over 0.3 seconds; the expand branch
                // uses the same duration.
                animation.Duration = new Duration(TimeSpan.FromSeconds(0.30));
                Storyboard.SetTargetName(animation, this.sidebarBorder.Name);
                Storyboard.SetTargetProperty(animation, new PropertyPath(System.Windows.FrameworkElement.WidthProperty));
                Storyboard sb = new Storyboard();
                sb.Children.Add(animation);
                // Begin is given the sidebar border so that the target name set on the animation
                // is resolved against it.
                sb.Begin(this.sidebarBorder);
                StatusIndicator.Visibility = Visibility.Visible;
                // Each panel and all seven buttons get a left margin of 24, matching the collapsed
                // rail width.
                ContentScroller.Margin = new Thickness(24, 0, 0, 0);
                SidePanelDock.Margin = new Thickness(24, 0, 0, 0);
                ContentDock.Margin = new Thickness(24, 0, 0, 0);
                FirstButton.Margin = new Thickness(24, 0, 0, 0);
                SecondButton.Margin = new Thickness(24, 0, 0, 0);
                ThirdButton.Margin = new Thickness(24, 0, 0, 0);
                FourthButton.Margin = new Thickness(24, 0, 0, 0);
                FifthButton.Margin = new Thickness(24, 0, 0, 0);
                SixthButton.Margin = new Thickness(24, 0, 0, 0);
                SeventhButton.Margin = new Thickness(24, 0, 0, 0);
                FooterBorder.Margin = new Thickness(24, 0, 0, 0);
                // In the collapsed state the indicator has a transparent background and border
                // with white text; the expand branch switches it to the highlight brush with black
                // text.
                StatusIndicator.TriggerButton.Background = Brushes.Transparent;
                StatusIndicator.FrameBorder.BorderBrush = Brushes.Transparent;
                StatusIndicator.TriggerButton.Foreground = Brushes.White;
                // Records the collapsed state for code that reads isExpanded.
                isExpanded = false;
            }
            else if (isCapturing == false && sidebarBorder.Width == 24 && StatusIndicator.IsPointerOverButton && activeWindow != 0)
            {
                //open workbench menu
                RegisterName(this.sidebarBorder.Name, this.sidebarBorder);
                // Expands only when capture is off, the sidebar is exactly 24 wide and the pointer
                // is over the indicator. The collapse branch needs a width of at least 216 and
                // this branch needs exactly 24, so a sidebar caught at a width in between, such as
                // during an animation, matches neither.
                DoubleAnimation animation = new DoubleAnimation();
                animation.From = 24;
                // This is the reverse of the collapse animation, from 24 to panelWidth over the
                // same 0.3 seconds.
                animation.To = this.panelWidth;
                animation.Duration = new Duration(TimeSpan.FromSeconds(0.30));
                Storyboard.SetTargetName(animation, this.sidebarBorder.Name);
                Storyboard.SetTargetProperty(animation, new PropertyPath(System.Windows.FrameworkElement.WidthProperty));
                Storyboard sb = new Storyboard();
                sb.Children.Add(animation);
                sb.Begin(this.sidebarBorder);
                StatusIndicator.Visibility = Visibility.Visible;
                // The content, scroller, button grid and footer are made visible again so that the
                // widened sidebar shows its full contents.
                ContentBorder.Visibility = Visibility.Visible;
                ContentScroller.Visibility = Visibility.Visible;
                ButtonGrid.Visibility = Visibility.Visible;
                FooterBorder.Visibility = Visibility.Visible;
                isExpanded = true;
                // The tooltip is replaced each time the sidebar expands.
                menuToggle.ToolTip = Messages.ExpandMenu();
                // The same left margin of 24 is applied as in the collapse branch, so content
                // stays in place beside the rail while the sidebar overlays it.
                ContentScroller.Margin = new Thickness(24, 0, 0, 0);
                SidePanelDock.Margin = new Thickness(24, 0, 0, 0);
                ContentDock.Margin = new Thickness(24, 0, 0, 0);
                FirstButton.Margin = new Thickness(24, 0, 0, 0);
                SecondButton.Margin = new Thickness(24, 0, 0, 0);
                ThirdButton.Margin = new Thickness(24, 0, 0, 0);
                FourthButton.Margin = new Thickness(24, 0, 0, 0);
                FifthButton.Margin = new Thickness(24, 0, 0, 0);
                SixthButton.Margin = new Thickness(24, 0, 0, 0);
                SeventhButton.Margin = new Thickness(24, 0, 0, 0);
                FooterBorder.Margin = new Thickness(24, 0, 0, 0);
                // FindResource throws when the key is missing. The same key supplies the highlight
                // brush for selected list entries elsewhere in this method.
                StatusIndicator.TriggerButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                StatusIndicator.TriggerButton.Foreground = Brushes.Black;
                StatusIndicator.FrameBorder.BorderBrush = (Brush)FindResource(StringTable.qp(-1287355799));
            }

            // currentStatus is rebuilt from scratch on each call, after buffer is passed to
            // ByteCodec.ahm together with decodeKey.
            currentStatus = string.Empty;
            ByteCodec.ahm(buffer, decodeKey);
            // Characters are copied until the first '\0' or the end of the buffer. For example, a
            // buffer holding 'O', 'K', '\0', 'x' yields "OK", and a buffer with no '\0' is read in
            // full.
            for (int i = 0; i < buffer.Length && buffer[i] != '\0'; ++i)
            {
                currentStatus += Convert.ToChar(buffer[i]).ToString();
            }
            // Only an exact match with the connected message takes this branch; every other
            // status, including unrecognised ones, goes to the disconnected branch below.
            if (currentStatus == Messages.DeviceConnected())
            {
                try
                {
                    // Storing the connected status here means a later switch to any other status
                    // counts as a change, so the disconnected view is built once.
                    lastStatus = currentStatus;
                    catalog.ReadDeviceNames(ref cardHandle, decodeKey);
                    // Child 3 of the button grid is enabled only when licenseFlag is 1, while
                    // child 5 is enabled on every connected pass. The disconnected branch disables
                    // children 1 to 4 and leaves child 5 as it is.
                    if (licenseFlag == 1)
                    {
                        ButtonGrid.Children[3].IsEnabled = true;
                    }
                    ButtonGrid.Children[5].IsEnabled = true;
                    LogLayoutChange(catalog.GetDeviceListText());
                    // The list is rebuilt only when the device list text differs from the text
                    // stored last time. Because the disconnected branch clears currentLayout, the
                    // first connected call after a disconnect always rebuilds.
                    if (catalog.GetDeviceListText() != currentLayout)
                    {
                        // found becomes true only when a known model in the catalog has exactly
                        // the name held in currentKey; the code after the loop uses it to keep or
                        // drop the selection.
                        bool found = false;
                        ResetFileList(catalog.GetDeviceListText());
                        ResetRegisterSettings();
                        currentLayout = catalog.GetDeviceListText();
                        cardRows.Rows.Clear();
                        // allItem stays null unless isConnected is true; it is read later only
                        // under that same condition.
                        DeviceItem allItem = null;
                        if (isConnected)
                        {
                            ButtonStack.Children.Clear();
                            ContentHost.Children.Clear();
                            allItem = new DeviceItem();
                            // The entry's label is the same StringTable.qp(-1287330370) value that
                            // currentKey is compared with below, so this entry stands for that
                            // key.
                            allItem.NameText.Text = StringTable.qp(-1287330370);
                            allItem.IconImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287330752), UriKind.RelativeOrAbsolute));
                            allItem.ItemButton.Click += new RoutedEventHandler(OnItemClick);
                            ButtonStack.Children.Add(allItem);
                        }
                        // Names are added in order until the first empty string. For example, the
                        // names "A", "B", "", "C" add only A and B to catalog.Items.
                        List<string> keyboardLayouts = catalog.ReadDeviceNames(ref cardHandle, decodeKey);
                        for (int i = 0; i < keyboardLayouts.Count && keyboardLayouts[i] != string.Empty; i++)
                        {
                            DeviceInfoRecord keyboardElement = new DeviceInfoRecord { ProductName = keyboardLayouts[i] };
                            catalog.Items.Add(keyboardElement);
                        }
                        // These three refreshes run after the new items have been added, so they
                        // see the updated catalog.
                        RefreshActionState();
                        RefreshExportState();
                        RefreshEditState();
                        int j = 0;
                        // Every catalog item gets a row in cardRows, known model or not; only
                        // known models get a sidebar button in the next loop.
                        foreach (DeviceInfoRecord keyboard in catalog.Items)
                        {
                            cardRows.Rows.Add(new object[] { keyboard.ProductName });
                        }
                        for (j = 0; j < catalog.Items.Count; j++)
                        {
                            if (IsKnownModel(catalog.Items[j].ProductName))
                            {
                                // The limit applies to the item's index in catalog.Items, not to
                                // how many known models came before it. For example, if the item
                                // at index 20 is a known model, the message is shown and the loop
                                // stops; unknown items are passed over without reaching this
                                // check.
                                if (j >= 20)
                                {
                                    MessageBox.Show(Messages.TooManyDevices(), Messages.Caption(),
                                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    break;
                                }
                                // string.Copy stores a new string instance with the same
                                // characters.
                                catalog.Items[j].ProductName = string.Copy(catalog.Items[j].ProductName);
                                DeviceItem keyboard = null;
                                if (isConnected)
                                {
                                    keyboard = new DeviceItem();
                                    keyboard.NameText.Text = catalog.Items[j].ProductName;
                                    // The last two characters of the product name are dropped
                                    // before the icon lookup; for example, "ABC12" is looked up as
                                    // "ABC". A name shorter than two characters makes Substring
                                    // throw, and the outer catch handles it.
                                    string imgLoc = LookupIcon(catalog.Items[j].ProductName.Substring(0, catalog.Items[j].ProductName.Length - 2), 0);
                                    if (!string.IsNullOrWhiteSpace(imgLoc))
                                    {
                                        keyboard.IconImage.Source = new BitmapImage(new Uri(ResolveAppPath(imgLoc), UriKind.RelativeOrAbsolute));
                                    }
                                    // Each device button shares the single OnItemClick handler
                                    // with the entry created above.
                                    keyboard.ItemButton.Click += new RoutedEventHandler(OnItemClick);
                                    ButtonStack.Children.Add(keyboard);
                                }
                                // An exact match restores the previous selection after the
                                // rebuild. The key is written into the item metadata, cardInfo and
                                // pendingCardInfo so that all three name the same device.
                                if (currentKey == catalog.Items[j].ProductName)
                                {
                                    found = true;
                                    catalog.Items[j].Metadata.DeviceName = currentKey;
                                    cardInfo.DeviceName = currentKey;
                                    pendingCardInfo.DeviceName = currentKey;
                                    if (isConnected)
                                    {
                                        pendingState.DeviceName = catalog.Items[j].ProductName;
                                        // pendingState is passed by ref together with an access
                                        // level derived from the device name, and is then copied
                                        // into entry j by the two calls that follow.
                                        ByteCodec.ahm(ref cardHandle, ref pendingState, GetAccessLevel(TrimTrailingMarker(pendingState.DeviceName)), decodeKey);
                                        CopyHeaderToEntry(j);
                                        CopyTemplateToEntry(j);
                                        // This reads the content of the button that was selected
                                        // before the rebuild, because selectedButton is only
                                        // pointed at the new button further down. The content must
                                        // be a DockPanel with a TextBlock at child 1, or the casts
                                        // throw.
                                        DockPanel controlTemplate = (DockPanel)selectedButton.Content;
                                        TextBlock textBlock = (TextBlock)controlTemplate.Children[1];
                                        Image img = new Image();
                                        Image flagImg = new Image();
                                        // The same two-character trim as for the list icon, but
                                        // with 1 as the second argument instead of 0.
                                        string imgLoc = LookupIcon(catalog.Items[j].ProductName.Substring(0, catalog.Items[j].ProductName.Length - 2), 1);
                                        if (!string.IsNullOrWhiteSpace(imgLoc))
                                        {
                                            img.Source = new BitmapImage(new Uri(ResolveAppPath(imgLoc), UriKind.RelativeOrAbsolute));
                                        }
                                        string flagimgLoc = this.LookupLabel(catalog.Items[j].ProductName.Substring(0, catalog.Items[j].ProductName.Length - 2), 1);
                                        if (!string.IsNullOrWhiteSpace(flagimgLoc))
                                        {
                                            flagImg.Source = new BitmapImage(new Uri(ResolveAppPath(flagimgLoc), UriKind.RelativeOrAbsolute));
                                        }
                                        // The matching device's new button becomes the selected
                                        // button and gets the shared highlight brush.
                                        selectedButton = keyboard.ItemButton;
                                        keyboard.ItemButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                                        // flagImg is passed along even when no label was found, in
                                        // which case its Source is left unset.
                                        DisplayTag(catalog.Items[j], flagImg);
                                    }
                                }
                            }
                        }
                        // When nothing matched, currentKey is cleared unless it holds the
                        // StringTable.qp(-1287330370) value, which survives a rebuild.
                        if (!found)
                        {
                            if (currentKey != StringTable.qp(-1287330370))
                            {
                                currentKey = string.Empty;
                            }
                        }

                        // After the step above, an unmatched key is either empty or the kept
                        // value, so this shows the LogoView whenever a connected rebuild finds no
                        // selected device and the key is not that kept value.
                        if (isConnected == true && (catalog.Items.Count == 0 || found == false) && currentKey != StringTable.qp(-1287330370))
                        {
                            currentKey = string.Empty;
                            ContentHost.Children.Clear();
                            LogoView selectDevice = new LogoView();
                            ContentHost.Children.Add(selectDevice);
                        }

                        // For the kept key, the DetailPanel is bound to cardRows and detailTable,
                        // and the entry created above becomes the highlighted selection.
                        if (currentKey == StringTable.qp(-1287330370) && isConnected == true)
                        {
                            DetailPanel kbwList = new DetailPanel();
                            kbwList.DeviceGrid.DataContext = cardRows;
                            allItem.ItemButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                            selectedButton = allItem.ItemButton;
                            kbwList.Tabs.SelectionChanged += new SelectionChangedEventHandler(OnTabChanged);
                            // The tab index is set after the handler is attached, so OnTabChanged
                            // also sees this initial selection.
                            kbwList.Tabs.SelectedIndex = selectedIndex;
                            kbwList.ComponentGrid.DataContext = detailTable;
                            AddResultTab(kbwList);
                            ContentHost.Children.Add(kbwList);
                        }
                        // Each apply flag below clears ButtonStack, including the device buttons
                        // just added, and fills it with its own list. If several flags are true,
                        // the last one checked, applyDetails, decides what stays.
                        if (applyInputs == true)
                        {
                            ButtonStack.Children.Clear();
                            PopulateDeviceList(ButtonStack);
                        }
                        if (applyHeader == true)
                        {
                            ButtonStack.Children.Clear();
                            // With applyHeader set, filterMode 1 shows the LogoView and any other
                            // value shows a SettingsPage built on the catalog.
                            if (filterMode == 1)
                            {
                                ContentHost.Children.Clear();
                                LogoView selectDevice = new LogoView();
                                ContentHost.Children.Add(selectDevice);
                            }
                            else
                            {
                                ContentHost.Children.Clear();
                                SettingsPage usage = new SettingsPage(catalog);
                                ContentHost.Children.Add(usage);
                            }
                        }
                        if (applyNotes == true)
                        {
                            ButtonStack.Children.Clear();
                            PopulateEditList(ButtonStack, deviceProfile);
                            // The profile controls are switched off and the path is cleared when
                            // no device matched and the status label differs from the
                            // StringTable.qp(-1287349495) value. Content must not be null, or
                            // ToString throws.
                            if (found == false && (deviceProfile.statusLabel.Content.ToString() != StringTable.qp(-1287349495)))
                            {
                                deviceProfile.IsEnabled = false;
                                deviceProfile.pathBox.Text = string.Empty;
                                deviceProfile.browseButton.IsEnabled = false;
                                deviceProfile.startButton.IsEnabled = false;
                            }
                        }
                        if (applyDetails == true)
                        {
                            ButtonStack.Children.Clear();
                            PopulateKeyEntryList(ButtonStack);
                        }
                    }
                    else
                    {
                        // The list is unchanged, so only the open device's panel is updated in
                        // place from a fresh read of its details.
                        if (isConnected == true)
                        {
                            // Neither an empty key nor the StringTable.qp(-1287330370) key names a
                            // single device, so both skip the detail read.
                            if (currentKey != StringTable.qp(-1287330370) && currentKey != string.Empty)
                            {
                                CardDetails deviceInfo = new CardDetails();
                                deviceInfo.DeviceName = currentKey;
                                ByteCodec.ahm(ref cardHandle, ref deviceInfo, decodeKey);
                                // Bit 16, bit 512 or a descriptor length of zero or less sends the
                                // flags and length to ShowRecordDetails for the first hosted
                                // panel. When no panel is hosted, nothing happens.
                                if ((deviceInfo.StatusFlags & 16u) == 16u || (deviceInfo.StatusFlags & 512u) == 512u || !(deviceInfo.DescriptorLength > 0))
                                {
                                    if (ContentHost.Children.Count > 0)
                                    {
                                        this.ShowRecordDetails(ContentHost.Children[0], deviceInfo.StatusFlags, (uint)deviceInfo.DescriptorLength);
                                    }
                                }
                                else
                                {
                                    // Both bits 2 and 32 must be set, which is the value 34. For
                                    // example, flags 0x22 pass, while 0x20 alone does nothing on
                                    // this pass.
                                    if ((deviceInfo.StatusFlags & 34u) == 34u)
                                    {
                                        // Each byte of the descriptor just read is appended with
                                        // one format string. The capacity allows two characters
                                        // per byte, for example 16 for an 8-byte descriptor.
                                        StringBuilder reportDescriptor = new StringBuilder(deviceInfo.DescriptorLength * 2);
                                        for (int j = 0; j < deviceInfo.DescriptorLength; j++)
                                        {
                                            reportDescriptor.AppendFormat(StringTable.qp(-1287330691), deviceInfo.Descriptor[j]);
                                        }
                                        // A negative index means the key has no catalog entry, and
                                        // nothing further is done.
                                        int index = FindFileIndex(currentKey);
                                        if (index >= 0)
                                        {
                                            StringBuilder editReportDescriptor = new StringBuilder(catalog.Items[index].Metadata.DescriptorLength * 2);
                                            for (int j = 0; j < catalog.Items[index].Metadata.DescriptorLength; j++)
                                            {
                                                editReportDescriptor.AppendFormat(StringTable.qp(-1287330691), catalog.Items[index].Metadata.Descriptor[j]);
                                            }
                                            // The two descriptors are compared without regard to
                                            // case, and only a difference leads to a fresh read
                                            // and panel update; equal descriptors leave everything
                                            // untouched.
                                            if (editReportDescriptor.ToString().ToUpper() != reportDescriptor.ToString().ToUpper())
                                            {
                                                cardInfo.DeviceName = currentKey;
                                                // cardInfo is read twice, first with only the key
                                                // and then with an access level derived from the
                                                // trimmed key, before its fields are copied into the
                                                // catalog entry.
                                                ByteCodec.ahm(ref cardHandle, ref cardInfo, decodeKey);
                                                ByteCodec.ahm(ref cardHandle, ref cardInfo, GetAccessLevel(TrimTrailingMarker(currentKey)), decodeKey);
                                                // The fields are copied one at a time into the
                                                // existing metadata object of the entry, so the
                                                // entry's object stays the same one.
                                                catalog.Items[index].Metadata.MemoryDump = cardInfo.MemoryDump;
                                                catalog.Items[index].Metadata.Descriptor = cardInfo.Descriptor;
                                                catalog.Items[index].Metadata.DescriptorLength = cardInfo.DescriptorLength;
                                                catalog.Items[index].Metadata.Port = cardInfo.Port;
                                                catalog.Items[index].Metadata.Version = cardInfo.Version;
                                                catalog.Items[index].Metadata.DeviceName = cardInfo.DeviceName;
                                                catalog.Items[index].Metadata.StatusFlags = cardInfo.StatusFlags;
                                                catalog.Items[index].Metadata.Model = cardInfo.Model;
                                                catalog.Items[index].Metadata.Info = cardInfo.Info;
                                                catalog.Items[index].Metadata.ScanMode = cardInfo.ScanMode;
                                                catalog.Items[index].Metadata.Protocol = cardInfo.Protocol;
                                                catalog.Items[index].Metadata.Speed = cardInfo.Speed;
                                                catalog.Items[index].Metadata.Time = cardInfo.Time;
                                                // The panel type is chosen by substrings of
                                                // currentKey. This group applies when the key
                                                // contains the first value and none of the three
                                                // after it, or any of the five listed next. Keys
                                                // outside both sets go to the reader or card branch
                                                // further down.
                                                if (
                                                    (currentKey.Contains(StringTable.qp(-1287330701))
                                                    && !currentKey.Contains(StringTable.qp(-1287330812))
                                                    && !currentKey.Contains(StringTable.qp(-1287330786))
                                                    && !currentKey.Contains(StringTable.qp(-1287330799)))
                                                    || (currentKey.Contains(StringTable.qp(-1287329679))
                                                     || currentKey.Contains(StringTable.qp(-1287329772))
                                                     || currentKey.Contains(StringTable.qp(-1287345307))
                                                     || currentKey.Contains(StringTable.qp(-1287329562))
                                                     || currentKey.Contains(StringTable.qp(-1287345314))
                                                    )
                                                )
                                                {
                                                    // The twelve values listed here are tested before
                                                    // the keyboard group, so a key that matches both is
                                                    // handled as a RegisterView.
                                                    if (currentKey.Contains(StringTable.qp(-1287328928))
                                                        || currentKey.Contains(StringTable.qp(-1287328769))
                                                        || currentKey.Contains(StringTable.qp(-1287353888))
                                                        || currentKey.Contains(StringTable.qp(-1287329145))
                                                        || currentKey.Contains(StringTable.qp(-1287329065))
                                                        || currentKey.Contains(StringTable.qp(-1287329727))
                                                        || currentKey.Contains(StringTable.qp(-1287329439))
                                                        || currentKey.Contains(StringTable.qp(-1287329514))
                                                        || currentKey.Contains(StringTable.qp(-1287330780))
                                                        || currentKey.Contains(StringTable.qp(-1287353889))
                                                        || currentKey.Contains(StringTable.qp(-1287329950))
                                                        || currentKey.Contains(StringTable.qp(-1287330027)))
                                                    {
                                                        try
                                                        {
                                                            // The hosted control must be a RegisterView; any
                                                            // other type or an empty host throws, and the catch
                                                            // shows the LogoView in its place.
                                                            RegisterView itemRow = (RegisterView)ContentHost.Children[0];
                                                            this.ShowAntennaInfo(itemRow, cardInfo.Port, pendingCardInfo.Model, index);
                                                            // ShowToolTips is called both before and after the
                                                            // values are applied.
                                                            itemRow.ShowToolTips(helpMode);
                                                            this.EnablePanelControls(itemRow, true);
                                                            this.ApplyValues(itemRow);
                                                            itemRow.ShowToolTips(helpMode);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Every failure in the RegisterView update ends with
                                                            // the LogoView replacing the panel, so the host is
                                                            // never left half updated.
                                                            Logger.oh(ex.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287330327));
                                                            ContentHost.Children.Clear();
                                                            LogoView selectDevice = new LogoView();
                                                            ContentHost.Children.Add(selectDevice);
                                                        }
                                                    }
                                                    else if (currentKey.Contains(StringTable.qp(-1287345307))
                                                        || currentKey.Contains(StringTable.qp(-1287329562))
                                                        || currentKey.Contains(StringTable.qp(-1287329679))
                                                        || currentKey.Contains(StringTable.qp(-1287329772)))
                                                    {
                                                        try
                                                        {
                                                            // As in the RegisterView branch, a hosted control of
                                                            // any other type throws, and the catch shows the
                                                            // LogoView.
                                                            KeyboardPanel keyboardPanel = (KeyboardPanel)ContentHost.Children[0];
                                                            this.ShowAntennaInfo(keyboardPanel, cardInfo.Port, pendingCardInfo.Model, index);
                                                            // For keys with either of these two values,
                                                            // pendingState is reread, copied into the entry and
                                                            // the tag is shown. The final step below,
                                                            // RenderDump, runs only for keys with neither value,
                                                            // so each key takes exactly one of the two paths.
                                                            if (currentKey.Contains(StringTable.qp(-1287336784)) || currentKey.Contains(StringTable.qp(-1287337141)))
                                                            {
                                                                cardInfo.DeviceName = currentKey;
                                                                pendingState.DeviceName = catalog.Items[index].ProductName;
                                                                ByteCodec.ahm(ref cardHandle, ref pendingState, GetAccessLevel(TrimTrailingMarker(pendingState.DeviceName)), decodeKey);
                                                                CopyHeaderToEntry(index);
                                                                CopyTemplateToEntry(index);
                                                                Image flagImg = new Image();
                                                                string flagimgLoc = LookupLabel(currentKey.Substring(0, currentKey.Length - 2), 1);
                                                                if (!string.IsNullOrWhiteSpace(flagimgLoc))
                                                                {
                                                                    flagImg.Source = new BitmapImage(new Uri(ResolveAppPath(flagimgLoc), UriKind.RelativeOrAbsolute));
                                                                }
                                                                DisplayTag(catalog.Items[index], flagImg);
                                                            }
                                                            SummaryView summary = new SummaryView();
                                                            RegisterReportWriter writer = new RegisterReportWriter();
                                                            // TabStack is cleared and a fresh SummaryView with
                                                            // an empty title is added on every update.
                                                            keyboardPanel.TabStack.Children.Clear();
                                                            keyboardPanel.TabStack.Children.Add(summary);
                                                            summary.titleText.Text = string.Empty;
                                                            if (!(currentKey.Contains(StringTable.qp(-1287336784)) || currentKey.Contains(StringTable.qp(-1287337141))))
                                                            {
                                                                writer.RenderDump(keyboardPanel, catalog.Items[index].Metadata);
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            Logger.oh(ex.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287330327));
                                                            ContentHost.Children.Clear();
                                                            LogoView selectDevice = new LogoView();
                                                            ContentHost.Children.Add(selectDevice);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // This branch uses a type pattern, so a different
                                                        // hosted control or an empty host just skips the
                                                        // update instead of throwing as the casts above do.
                                                        if (ContentHost.Children.Count != 0 && ContentHost.Children[0] is ImageDetailsPanel imagePanel)
                                                        {
                                                            this.ShowAntennaInfo(imagePanel, cardInfo.Port, pendingCardInfo.Model, index);
                                                            RefreshPanel(imagePanel);
                                                            this.EnablePanelControls(imagePanel, true);
                                                            this.ApplyValues(imagePanel);
                                                            this.ShowStatusLabel(imagePanel, currentKey);
                                                            imagePanel.ShowToolTips(helpMode);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Keys outside the routing groups go to the reader
                                                    // panel when ReaderConnector reports them as
                                                    // connected, and to the card panel otherwise.
                                                    if (ReaderConnector.IsConnected(currentKey))
                                                    {
                                                        if (ContentHost.Children.Count != 0 && ContentHost.Children[0] is ReaderDetailsPanel readerPanel)
                                                        {
                                                            // The five detail labels are enabled and drawn in
                                                            // black so the panel shows as active.
                                                            readerPanel.DetailLabel1.IsEnabled = true;
                                                            readerPanel.DetailLabel2.IsEnabled = true;
                                                            readerPanel.DetailLabel3.IsEnabled = true;
                                                            readerPanel.DetailLabel5.IsEnabled = true;
                                                            readerPanel.DetailLabel4.IsEnabled = true;
                                                            readerPanel.DetailLabel1.Foreground = Brushes.Black;
                                                            readerPanel.DetailLabel2.Foreground = Brushes.Black;
                                                            readerPanel.DetailLabel3.Foreground = Brushes.Black;
                                                            readerPanel.DetailLabel5.Foreground = Brushes.Black;
                                                            readerPanel.DetailLabel4.Foreground = Brushes.Black;
                                                            readerPanel.bfi.Foreground = Brushes.Black;
                                                            this.EnablePanelControls(readerPanel, true);
                                                            this.ApplyValues(readerPanel);
                                                            readerPanel.ShowToolTips(helpMode);
                                                            this.ShowStatusLabel(readerPanel, currentKey);
                                                            readerPanel.ShowToolTips(helpMode);

                                                            cardInfo.DeviceName = currentKey;
                                                            pendingState.DeviceName = catalog.Items[index].ProductName;
                                                            // As in the keyboard branch, pendingState is reread
                                                            // with the trimmed key's access level and copied
                                                            // into the catalog entry before the tag is
                                                            // refreshed.
                                                            ByteCodec.ahm(ref cardHandle, ref pendingState, GetAccessLevel(TrimTrailingMarker(pendingState.DeviceName)), decodeKey);
                                                            CopyHeaderToEntry(index);
                                                            CopyTemplateToEntry(index);

                                                            Image flagImg = new Image();
                                                            string flagimgLoc = LookupLabel(currentKey.Substring(0, currentKey.Length - 2), 1);
                                                            if (!string.IsNullOrWhiteSpace(flagimgLoc))
                                                            {
                                                                flagImg.Source = new BitmapImage(new Uri(ResolveAppPath(flagimgLoc), UriKind.RelativeOrAbsolute));
                                                            }
                                                            DisplayTag(catalog.Items[index], flagImg);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // As in the other pattern-matched branches, nothing
                                                        // is done when the hosted control is not a
                                                        // CardDetailsPanel.
                                                        if (ContentHost.Children.Count != 0 && ContentHost.Children[0] is CardDetailsPanel cardPanel)
                                                        {
                                                            this.ShowAntennaInfo(cardPanel, cardInfo.Port, pendingCardInfo.Model, index);

                                                            // The details group and all six labels are enabled
                                                            // and drawn in black so the panel shows as active.
                                                            cardPanel.DetailsGroup.IsEnabled = true;
                                                            cardPanel.DetailLabel1.IsEnabled = true;
                                                            cardPanel.DetailLabel2.IsEnabled = true;
                                                            cardPanel.DetailLabel3.IsEnabled = true;
                                                            cardPanel.DetailLabel4.IsEnabled = true;
                                                            cardPanel.DetailLabel5.IsEnabled = true;
                                                            cardPanel.DetailLabel6.IsEnabled = true;
                                                            cardPanel.DetailLabel1.Foreground = Brushes.Black;
                                                            cardPanel.DetailLabel2.Foreground = Brushes.Black;
                                                            cardPanel.DetailLabel3.Foreground = Brushes.Black;
                                                            cardPanel.DetailLabel4.Foreground = Brushes.Black;
                                                            cardPanel.DetailLabel5.Foreground = Brushes.Black;
                                                            cardPanel.DetailLabel6.Foreground = Brushes.Black;
                                                            this.EnablePanelControls(cardPanel, true);
                                                            this.ApplyValues(cardPanel);
                                                            cardPanel.ShowToolTips(helpMode);
                                                            this.ShowStatusLabel(cardPanel, currentKey);
                                                            cardPanel.ShowToolTips(helpMode);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When not connected, only applyDetails causes a read; the monitor's
                            // status text and input box follow the flags of the selected device.
                            if (applyDetails == true)
                            {
                                CardDetails mcRaw = new CardDetails();
                                ByteCodec.ahm(ref cardHandle, ref mcRaw, decodeKey);
                                if (currentKey != StringTable.qp(-1287330370) && currentKey != string.Empty)
                                {
                                    pendingCardInfo.DeviceName = currentKey;
                                    ByteCodec.ahm(ref cardHandle, ref pendingCardInfo, decodeKey);
                                    // Bit 16 is checked first, so flags 0x210 show DeviceNotReady.
                                    // A descriptor length of zero or less with neither bit set
                                    // changes nothing.
                                    if ((pendingCardInfo.StatusFlags & 16u) == 16u || (pendingCardInfo.StatusFlags & 512u) == 512u || !(pendingCardInfo.DescriptorLength > 0))
                                    {
                                        if ((pendingCardInfo.StatusFlags & 16u) == 16u)
                                        {
                                            deviceMonitor.StatusBox.Text = Messages.DeviceNotReady();
                                            deviceMonitor.InputBox.IsEnabled = false;
                                        }
                                        else if ((pendingCardInfo.StatusFlags & 512u) == 512u)
                                        {
                                            deviceMonitor.StatusBox.Text = Messages.DeviceInUse();
                                            deviceMonitor.InputBox.IsEnabled = false;
                                        }
                                    }
                                    else
                                    {
                                        // Both bits 2 and 32 must be set to report ready and
                                        // enable input; any other combination leaves the monitor
                                        // as it was.
                                        if ((pendingCardInfo.StatusFlags & 34u) == 34u)
                                        {
                                            deviceMonitor.StatusBox.Text = Messages.DeviceReady();
                                            deviceMonitor.InputBox.IsEnabled = true;
                                        }
                                    }
                                }
                            }
                        }
                        // Runs after both the connected and not-connected update paths of an
                        // unchanged list.
                        RefreshExportState();
                    }
                }
                catch (Win32Exception ex)
                {
                    // Win32Exception is caught before the general Exception clause and goes to
                    // HandleFailure without being logged; other exceptions are logged first.
                    this.HandleFailure(ex);

                }
                catch (Exception ex)
                {
                    Logger.oh(ex.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287330327));
                    this.HandleFailure(ex);
                }
            }
            else
            {
                try
                {
                    // The disconnected view is built only when the status differs from the last
                    // one seen. For example, going from connected to no device rebuilds once, and
                    // later calls with the same status do nothing.
                    if (currentStatus != lastStatus)
                    {
                        // Setting the key to the StringTable.qp(-1287330370) value means that on
                        // reconnect the rebuild finds no match, keeps that key and shows the
                        // DetailPanel list.
                        currentKey = StringTable.qp(-1287330370);
                        lastStatus = currentStatus;

                        // ByteCodec.ahn gets cardHandle by ref and is called only when the handle
                        // is non-zero.
                        if (cardHandle != IntPtr.Zero)
                        {
                            ByteCodec.ahn(ref cardHandle, decodeKey);
                        }
                        // Button-grid children 1 to 4 are disabled; children 0 and 5 are not
                        // touched.
                        ButtonGrid.Children[1].IsEnabled = false;
                        ButtonGrid.Children[2].IsEnabled = false;
                        ButtonGrid.Children[3].IsEnabled = false;
                        ButtonGrid.Children[4].IsEnabled = false;
                        // An empty currentLayout never equals the device list text on the next
                        // connected call, which forces a full rebuild.
                        currentLayout = string.Empty;
                        cardRows.Rows.Clear();
                        ButtonStack.Children.Clear();
                        // The sidebar is reduced to the single entry, highlighted as selected with
                        // the shared brush.
                        DeviceItem allItem = new DeviceItem();
                        allItem.NameText.Text = StringTable.qp(-1287330370);
                        allItem.IconImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287330752), UriKind.RelativeOrAbsolute));
                        allItem.ItemButton.Click += new RoutedEventHandler(OnItemClick);
                        allItem.ItemButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                        ButtonStack.Children.Add(allItem);
                        ContentHost.Children.Clear();
                        DetailPanel kbwList = new DetailPanel();
                        kbwList.Tabs.SelectionChanged += new SelectionChangedEventHandler(OnTabChanged);
                        kbwList.Tabs.SelectedIndex = selectedIndex;
                        kbwList.ComponentGrid.DataContext = detailTable;
                        AddResultTab(kbwList);

                        // The three recognised statuses zero cardHandle and each show their own
                        // image. Any other status text keeps the handle and shows a fourth image.
                        if (currentStatus == Messages.NoDeviceConnected())
                        {
                            cardHandle = IntPtr.Zero;
                            kbwList.StatusLabel.Content = currentStatus;
                            kbwList.StatusImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287330765),UriKind.RelativeOrAbsolute));
                        }
                        else if (currentStatus == Messages.DeviceInUseByOtherApplication())
                        {
                            cardHandle = IntPtr.Zero;
                            kbwList.StatusLabel.Content = currentStatus;
                            kbwList.StatusImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287330571),UriKind.RelativeOrAbsolute));
                        }
                        else if (currentStatus == Messages.DriverNotInstalled())
                        {
                            cardHandle = IntPtr.Zero;
                            kbwList.StatusLabel.Content = currentStatus;
                            kbwList.StatusImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287330655),UriKind.RelativeOrAbsolute));
                        }
                        else
                        {
                            kbwList.StatusLabel.Content = currentStatus;
                            kbwList.StatusImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287330967),UriKind.RelativeOrAbsolute));
                        }
                        ContentHost.Children.Add(kbwList);
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the connected branch, failures here are logged only and not passed to
                    // HandleFailure.
                    Logger.oh(ex.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287330327));
                }
            }
            // Exceptions raised inside the try blocks above are caught there, so this line still
            // runs after a failed refresh.
            aTimer.Enabled = true;
            // This is the closing call of the pair started at the top of the method, with false as
            // its last argument.
            Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, string.Empty, StringTable.qp(-1287330327), false);
        }
    }
}
