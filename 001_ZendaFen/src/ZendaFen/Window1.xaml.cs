/*
 * Runs one refresh pass of a window driven by a reader, plus two menu handlers that share its
 * sidebar state. RefreshReaderState turns the reader's status buffer into text and then takes one
 * of three paths. When the device list text has changed, it rebuilds the device list and the
 * content panel. When the list is unchanged, it re-checks the selected entry. When the status text
 * moves away from the connected message, it resets the view once. State carried between passes
 * lives in fields: lastCommand, currentFolder, devicePath, readerHandle and the cached metadata in
 * deviceState.Items. CollapseMenu and ExpandMenu flip animationLocked and sidebar.ThemeApplied,
 * which gate the automatic sidebar width animation in the refresh, while ResetTagBuffers zeroes
 * one entry's cached metadata.
 */
namespace ZendaFen
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Ports;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;

    public sealed partial class Window1 : Window
    {

        /// <summary>
        /// pollTimer is switched off at the start and back on at the end, so it raises no further
        /// ticks while a pass runs. Both device try blocks catch their exceptions, so the re-enable
        /// is reached even when device work fails. The opening and closing Logger.od calls differ
        /// in their last argument, true here and false at the end.
        /// </summary>
        private void RefreshReaderState()
        {
            Logger.od(string.Empty, string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591283958), true);
            PropagateFlag(helpCursorActive);
            pollTimer.Enabled = false;

            // ReaderApi.bq receives readerHandle by ref only while the handle is IntPtr.Zero, so a
            // held handle is reused across passes. The disconnected branch below zeroes the handle
            // for three status texts, which brings this call back on the next pass.
            if (readerHandle == IntPtr.Zero)
            {
                ReaderApi.bq(ref readerHandle, accessMode);
            }
            UpdateStatusImage();

            int readerStatus = ReaderApi.bq(accessMode);
            // Only status values 1 and 0 change StatusText; any other value leaves the previous
            // text in place.
            if (readerStatus == 1)
            {
                StatusText.Text = global::Resources.lg(591283850);
            }
            else if (readerStatus == 0)
            {
                StatusText.Text = global::Resources.lg(591283883);
            }

            // activeWindow must be nonzero for either sidebar animation below to run; when it is
            // zero the sidebar keeps its current width.
            int activeWindow = GetActiveWindow();
            // These ten elements take a 24-unit left margin while the sidebar sits at its narrow
            // width, and ExpandMenu sets the same ten back to a zero margin.
            FrameworkElement[] shiftedElements = new FrameworkElement[]
            {
                SidebarScroll, HeaderDock, FooterDock,
                ToolbarButton1, ToolbarButton2, ToolbarButton3,
                ToolbarButton4, ToolbarButton5, ToolbarButton6,
                FooterBorder
            };

            // Automatic collapse. It runs only when the sidebar is at least 216 wide,
            // animationLocked is off (CollapseMenu clears it, ExpandMenu sets it), the theme is
            // not applied and the pointer is not over the trigger button. Width is animated from
            // expandedWidth down to 24 over 0.3 seconds.
            if (sidebarCollapsed && SidebarBorder.Width >= 216d && !animationLocked && !sidebar.ThemeApplied && !sidebar.IsPointerOverButton && activeWindow != 0)
            {
                // RegisterName makes SidebarBorder.Name resolvable for Storyboard.SetTargetName,
                // so the storyboard can find its target by name.
                RegisterName(SidebarBorder.Name, SidebarBorder);
                DoubleAnimation widthAnimation = new DoubleAnimation();
                widthAnimation.From = expandedWidth;
                widthAnimation.To = 24d;
                widthAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.3));
                Storyboard.SetTargetName(widthAnimation, SidebarBorder.Name);
                Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(FrameworkElement.WidthProperty));
                Storyboard storyboard = new Storyboard();
                storyboard.Children.Add(widthAnimation);
                // A storyboard holds its end value after finishing by default, so
                // SidebarBorder.Width then reads 24. That is the exact value the expand branch
                // below tests. ExpandMenu removes this held value by clearing the animation before
                // it sets 216.
                storyboard.Begin(SidebarBorder);

                // The narrow sidebar stays visible, the shifted elements move 24 units right to
                // clear it, and the trigger button drops its highlight in favour of white text.
                sidebar.Visibility = Visibility.Visible;
                foreach (FrameworkElement element in shiftedElements)
                {
                    element.Margin = new Thickness(24d, 0d, 0d, 0d);
                }
                sidebar.TriggerButton.Background = Brushes.Transparent;
                sidebar.FrameBorder.BorderBrush = Brushes.Transparent;
                sidebar.TriggerButton.Foreground = Brushes.White;
                sidebarExpanded = false;
            }
            else if (!sidebarCollapsed && SidebarBorder.Width == 24d && sidebar.IsPointerOverButton && activeWindow != 0)
            {
                RegisterName(SidebarBorder.Name, SidebarBorder);
                DoubleAnimation widthAnimation = new DoubleAnimation();
                widthAnimation.From = 24d;
                widthAnimation.To = expandedWidth;
                widthAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.3));
                Storyboard.SetTargetName(widthAnimation, SidebarBorder.Name);
                Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(FrameworkElement.WidthProperty));
                Storyboard storyboard = new Storyboard();
                storyboard.Children.Add(widthAnimation);
                storyboard.Begin(SidebarBorder);

                // Besides the sidebar, the content, scroll, toolbar and footer areas are made
                // visible again.
                sidebar.Visibility = Visibility.Visible;
                ContentBorder.Visibility = Visibility.Visible;
                SidebarScroll.Visibility = Visibility.Visible;
                ToolbarGrid.Visibility = Visibility.Visible;
                FooterBorder.Visibility = Visibility.Visible;
                sidebarExpanded = true;
                MenuToggle.ToolTip = MessageText.ExpandMenu();
                foreach (FrameworkElement element in shiftedElements)
                {
                    element.Margin = new Thickness(24d, 0d, 0d, 0d);
                }
                // The trigger button takes the same brush resource that marks the selected list
                // button, reversing the transparent look set by the collapse branch.
                sidebar.TriggerButton.Background = (Brush)FindResource(global::Resources.lg(591267874));
                sidebar.TriggerButton.Foreground = Brushes.Black;
                sidebar.FrameBorder.BorderBrush = (Brush)FindResource(global::Resources.lg(591267874));
            }

            // decodedText is rebuilt from commandBuffer after it has been passed to ReaderApi.bq.
            // One character is taken per element, stopping at the first zero or the buffer end.
            // Three nonzero values followed by a zero give a three-character string, and a buffer
            // that starts with zero gives an empty string.
            decodedText = string.Empty;
            ReaderApi.bq(commandBuffer, accessMode);
            for (int i = 0; i < commandBuffer.Length && commandBuffer[i] != 0; i++)
            {
                decodedText += Convert.ToChar(commandBuffer[i]).ToString();
            }

            // Connected case. Every other status text goes to the else branch, which acts only
            // when that text differs from lastCommand. Storing decodedText in lastCommand here
            // makes the next non-connected text count as a change.
            if (decodedText == MessageText.DeviceConnected())
            {
                try
                {
                    lastCommand = decodedText;
                    deviceState.ReadDeviceNames(ref readerHandle, accessMode);
                    // Toolbar child 3 depends on lastResultCode being 1, while child 5 is enabled
                    // on every connected pass. The disconnected branch disables children 1 to 4
                    // but leaves child 5 alone.
                    if (lastResultCode == 1u)
                    {
                        ToolbarGrid.Children[3].IsEnabled = true;
                    }
                    ToolbarGrid.Children[5].IsEnabled = true;

                    // A full rebuild happens only when the device list text differs from
                    // currentFolder. currentFolder is updated right after, so later passes with
                    // the same list go to the lighter re-check branches instead. The disconnected
                    // branch empties currentFolder to force a rebuild after reconnection, unless
                    // the new list text is itself empty.
                    if (deviceState.GetDeviceListText() != currentFolder)
                    {
                        // selectionFound becomes true only when the loop below meets a known entry
                        // whose name equals devicePath. It decides whether the selection is kept,
                        // whether the placeholder is shown and whether the firmware panel is
                        // disabled.
                        bool selectionFound = false;
                        ResetFileList(deviceState.GetDeviceListText());
                        ResetDeviceData();
                        currentFolder = deviceState.GetDeviceListText();
                        reportTable.Rows.Clear();

                        readerButton generalButton = null;
                        // In plain mode the list always starts with the general button. Its label
                        // is the same resource string that devicePath holds when the general view
                        // is selected.
                        if (isPlainMode)
                        {
                            ReaderListPanel.Children.Clear();
                            ContentHost.Children.Clear();
                            generalButton = new readerButton();
                            generalButton.NameText.Text = global::Resources.lg(591283779);
                            generalButton.IconImage.Source = new BitmapImage(new Uri(global::Resources.lg(591283805), UriKind.RelativeOrAbsolute));
                            generalButton.ItemButton.Click += OnFileButtonClick;
                            ReaderListPanel.Children.Add(generalButton);
                        }

                        List<string> fileNames = deviceState.ReadDeviceNames(ref readerHandle, accessMode);
                        // Names are taken in order until the first empty one; entries after an
                        // empty name are never added, even when they are not empty.
                        for (int i = 0; i < fileNames.Count && fileNames[i] != string.Empty; i++)
                        {
                            FileEntry newEntry = new FileEntry();
                            newEntry.ProductName = fileNames[i];
                            deviceState.Items.Add(newEntry);
                        }

                        RefreshActionState();
                        RefreshExportState();
                        RefreshFirmwareState();

                        // reportTable gets one row per entry, known model or not, whereas only
                        // known models get a list button below.
                        foreach (FileEntry listedEntry in deviceState.Items)
                        {
                            reportTable.Rows.Add(new object[] { listedEntry.ProductName });
                        }

                        // index is the position among all entries, not a count of known ones, so
                        // unknown entries still use up positions. With 22 entries where positions
                        // 0 to 19 are unknown, the known entry at position 20 shows the message
                        // and nothing after it is listed.
                        for (int index = 0; index < deviceState.Items.Count; index++)
                        {
                            if (!IsKnownModel(deviceState.Items[index].ProductName))
                            {
                                continue;
                            }
                            if (index >= 20)
                            {
                                MessageBox.Show(MessageText.TooManyDevices(), MessageText.Caption(), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                break;
                            }

                            deviceState.Items[index].ProductName = string.Copy(deviceState.Items[index].ProductName);
                            string entryName = deviceState.Items[index].ProductName;

                            readerButton fileButton = null;
                            if (isPlainMode)
                            {
                                fileButton = new readerButton();
                                fileButton.NameText.Text = entryName;
                                // The last two characters of the name are dropped before the icon
                                // path is resolved, so a seven-character name is looked up by its
                                // first five. A name shorter than two characters makes Substring
                                // throw, which the outer catch handles. A missing file leaves the
                                // icon empty.
                                string iconPath = ResolveSecondaryPath(entryName.Substring(0, entryName.Length - 2), 0);
                                if (iconPath != null && File.Exists(iconPath))
                                {
                                    fileButton.IconImage.Source = new BitmapImage(new Uri(iconPath, UriKind.RelativeOrAbsolute));
                                }
                                fileButton.ItemButton.Click += OnFileButtonClick;
                                ReaderListPanel.Children.Add(fileButton);
                            }

                            // This restores the previous selection. The matching entry and both
                            // tag-state fields take devicePath, and in plain mode the entry is
                            // passed to the reader again and its tag view and button highlight are
                            // rebuilt.
                            if (devicePath == entryName)
                            {
                                selectionFound = true;
                                deviceState.Items[index].Metadata.DeviceName = devicePath;
                                currentTagState.DeviceName = devicePath;
                                previousTagState.DeviceName = devicePath;
                                if (isPlainMode)
                                {
                                    pendingEntry.DeviceName = deviceState.Items[index].ProductName;
                                    // The category argument is computed from the name after
                                    // TrimTrailingMarker, and the header and template copies that
                                    // follow use the loop index of the matched entry.
                                    ReaderApi.bq(ref readerHandle, ref pendingEntry, GetReaderCategory(TrimTrailingMarker(pendingEntry.DeviceName)), accessMode);
                                    CopyHeaderToEntry(index);
                                    CopyTemplateToEntry(index);

                                    string currentName = deviceState.Items[index].ProductName;
                                    Image tagImage = new Image();
                                    string imagePath = ResolvePrimaryPath(currentName.Substring(0, currentName.Length - 2), 1);
                                    if (imagePath != null && File.Exists(imagePath))
                                    {
                                        tagImage.Source = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));
                                    }
                                    // fileButton is non-null here because this block, like the one
                                    // that created the button, requires isPlainMode.
                                    selectedButton = fileButton.ItemButton;
                                    fileButton.ItemButton.Background = (Brush)FindResource(global::Resources.lg(591267874));
                                    DisplayTag(deviceState.Items[index], tagImage);
                                }
                            }
                        }

                        // An unmatched selection is cleared unless it is the general view label. A
                        // device that left the list therefore loses its selection, while the
                        // general view survives the rebuild.
                        if (!selectionFound && devicePath != global::Resources.lg(591283779))
                        {
                            devicePath = string.Empty;
                        }

                        // In plain mode the placeholder control replaces the content when the list
                        // is empty or the selection was not found, except when the general view is
                        // selected.
                        if (isPlainMode && (deviceState.Items.Count == 0 || !selectionFound) && devicePath != global::Resources.lg(591283779))
                        {
                            devicePath = string.Empty;
                            ContentHost.Children.Clear();
                            ContentHost.Children.Add(new imagecontrol());
                        }

                        // In the general view the device grid binds to reportTable and the
                        // component grid to settingsTable, and the tab index is restored from
                        // lastSelectedIndex. generalButton is non-null because it is created
                        // whenever isPlainMode is true.
                        if (devicePath == global::Resources.lg(591283779) && isPlainMode)
                        {
                            GeneralContent general = new GeneralContent();
                            general.DeviceGrid.DataContext = reportTable;
                            generalButton.ItemButton.Background = (Brush)FindResource(global::Resources.lg(591267874));
                            selectedButton = generalButton.ItemButton;
                            general.Tabs.SelectionChanged += OnTabChanged;
                            general.Tabs.SelectedIndex = lastSelectedIndex;
                            general.ComponentGrid.DataContext = settingsTable;
                            AddResultTab(general);
                            ContentHost.Children.Add(general);
                        }

                        // The image, firmware and debug modes each clear ReaderListPanel and
                        // refill it with their own buttons; if several flags are set, the last one
                        // handled here decides the panel's contents.
                        if (isImageMode)
                        {
                            ReaderListPanel.Children.Clear();
                            PopulateFileButtons(ReaderListPanel);
                        }

                        // Report mode replaces the content area: osMode 1 gets the placeholder,
                        // and every other value gets an OSSetting built on deviceState.
                        if (isReportMode)
                        {
                            if (osMode == 1)
                            {
                                ContentHost.Children.Clear();
                                ContentHost.Children.Add(new imagecontrol());
                            }
                            else
                            {
                                ContentHost.Children.Clear();
                                ContentHost.Children.Add(new OSSetting(deviceState));
                            }
                        }

                        if (firmwareEnabled)
                        {
                            ReaderListPanel.Children.Clear();
                            PopulateFirmwareButtons(ReaderListPanel, firmwarePanel);
                            // The firmware panel is disabled and its path cleared when the
                            // selection was not found, unless its status label already shows the
                            // resource text compared here.
                            if (!selectionFound && firmwarePanel.statusLabel.Content.ToString() != global::Resources.lg(591270321))
                            {
                                firmwarePanel.IsEnabled = false;
                                firmwarePanel.pathBox.Text = string.Empty;
                                firmwarePanel.browseButton.IsEnabled = false;
                                firmwarePanel.startButton.IsEnabled = false;
                            }
                        }

                        if (debugEnabled)
                        {
                            ReaderListPanel.Children.Clear();
                            PopulateDebugButtons(ReaderListPanel);
                        }
                    }
                    else if (isPlainMode)
                    {
                        // When the list is unchanged in plain mode, a specific selection (neither
                        // the general view nor empty) is probed each pass through a fresh
                        // ReaderConfig named after devicePath.
                        if (devicePath != global::Resources.lg(591283779) && devicePath != string.Empty)
                        {
                            ReaderConfig probe = default(ReaderConfig);
                            probe.DeviceName = devicePath;
                            ReaderApi.bq(ref readerHandle, ref probe, accessMode);

                            // If flag bit 16 or bit 512 is set, or the descriptor length is zero
                            // or less, the probe goes to ShowRecordDetails. Otherwise the
                            // descriptor is compared only when both bits 2 and 32 (mask 34) are
                            // set: flags 34 or 35 pass, while 32 alone does nothing.
                            if ((probe.StatusFlags & 16u) == 16u || (probe.StatusFlags & 512u) == 512u || probe.DescriptorLength <= 0)
                            {
                                // The length is cast to uint, so a negative length such as -1
                                // arrives as 4294967295.
                                ShowRecordDetails(ContentHost.Children[0], probe.StatusFlags, (uint)probe.DescriptorLength);
                            }
                            else if ((probe.StatusFlags & 34u) == 34u)
                            {
                                // Both descriptors are turned into text with the same per-byte
                                // format and a capacity of two characters per byte. They are
                                // compared after ToUpper, so a difference only in letter case does
                                // not count as a change.
                                StringBuilder readerHex = new StringBuilder(probe.DescriptorLength * 2);
                                for (int i = 0; i < probe.DescriptorLength; i++)
                                {
                                    readerHex.AppendFormat(global::Resources.lg(591283714), probe.Descriptor[i]);
                                }

                                // A negative index from FindFileIndex skips the comparison and
                                // leaves the view untouched.
                                int fileIndex = FindFileIndex(devicePath);
                                if (fileIndex >= 0)
                                {
                                    StringBuilder fileHex = new StringBuilder(deviceState.Items[fileIndex].Metadata.DescriptorLength * 2);
                                    for (int i = 0; i < deviceState.Items[fileIndex].Metadata.DescriptorLength; i++)
                                    {
                                        fileHex.AppendFormat(global::Resources.lg(591283714), deviceState.Items[fileIndex].Metadata.Descriptor[i]);
                                    }

                                    // A changed descriptor triggers a reload. currentTagState is
                                    // passed by ref to two ReaderApi.bq calls, the second with a
                                    // category, and every field listed is copied into the cached
                                    // metadata. The next pass then finds matching text and skips
                                    // this block until the descriptor changes again.
                                    if (fileHex.ToString().ToUpper() != readerHex.ToString().ToUpper())
                                    {
                                        currentTagState.DeviceName = devicePath;
                                        ReaderApi.bq(ref readerHandle, ref currentTagState, accessMode);
                                        ReaderApi.bq(ref readerHandle, ref currentTagState, GetReaderCategory(TrimTrailingMarker(devicePath)), accessMode);

                                        deviceState.Items[fileIndex].Metadata.MemoryDump = currentTagState.MemoryDump;
                                        deviceState.Items[fileIndex].Metadata.Descriptor = currentTagState.Descriptor;
                                        deviceState.Items[fileIndex].Metadata.DescriptorLength = currentTagState.DescriptorLength;
                                        deviceState.Items[fileIndex].Metadata.Port = currentTagState.Port;
                                        deviceState.Items[fileIndex].Metadata.Version = currentTagState.Version;
                                        deviceState.Items[fileIndex].Metadata.DeviceName = currentTagState.DeviceName;
                                        deviceState.Items[fileIndex].Metadata.StatusFlags = currentTagState.StatusFlags;
                                        deviceState.Items[fileIndex].Metadata.Model = currentTagState.Model;
                                        deviceState.Items[fileIndex].Metadata.Info = currentTagState.Info;
                                        deviceState.Items[fileIndex].Metadata.ScanMode = currentTagState.ScanMode;
                                        deviceState.Items[fileIndex].Metadata.Protocol = currentTagState.Protocol;

                                        // The content panel is chosen by markers in devicePath.
                                        // The outer test passes for the first marker without the
                                        // second, or for any of five others. The DalroRen branch
                                        // re-tests four of those five, so CLreaderContent is
                                        // reached only through the first pair or the remaining
                                        // marker, and only when no marker from the first inner
                                        // list matches. Paths that fail the outer test use
                                        // ReaderContentControl.
                                        if ((devicePath.Contains(global::Resources.lg(591283728)) && !devicePath.Contains(global::Resources.lg(591283737)))
                                            || devicePath.Contains(global::Resources.lg(591283340))
                                            || devicePath.Contains(global::Resources.lg(591283367))
                                            || devicePath.Contains(global::Resources.lg(591283394))
                                            || devicePath.Contains(global::Resources.lg(591283321))
                                            || devicePath.Contains(global::Resources.lg(591272928)))
                                        {
                                            if (devicePath.Contains(global::Resources.lg(591283119))
                                                || devicePath.Contains(global::Resources.lg(591282946))
                                                || devicePath.Contains(global::Resources.lg(591267613))
                                                || devicePath.Contains(global::Resources.lg(591282714))
                                                || devicePath.Contains(global::Resources.lg(591282794))
                                                || devicePath.Contains(global::Resources.lg(591283420))
                                                || devicePath.Contains(global::Resources.lg(591283708))
                                                || devicePath.Contains(global::Resources.lg(591283625))
                                                || devicePath.Contains(global::Resources.lg(591283747))
                                                || devicePath.Contains(global::Resources.lg(591267588)))
                                            {
                                                // ContentHost.Children[0] is cast to the panel type
                                                // this path expects. A different or missing child
                                                // throws, the catch swaps in the placeholder, and
                                                // the outer HandleFailure is not reached.
                                                try
                                                {
                                                    OMNIKEYCardMan5x21_CLContent cardManContent = (OMNIKEYCardMan5x21_CLContent)ContentHost.Children[0];
                                                    // In every panel branch ShowAntennaInfo takes the
                                                    // port from currentTagState and the model from
                                                    // previousTagState.
                                                    ShowAntennaInfo(cardManContent, currentTagState.Port, previousTagState.Model, fileIndex);
                                                    // HF_EnableSetting is called with helpCursorActive
                                                    // both before and after the enable and reset calls.
                                                    cardManContent.HF_EnableSetting(helpCursorActive);
                                                    EnablePanelControls(cardManContent, true);
                                                    ResetPanelState(cardManContent);
                                                    cardManContent.HF_EnableSetting(helpCursorActive);
                                                }
                                                catch (Exception contentError)
                                                {
                                                    Logger.od(contentError.Message, global::Resources.lg(591266707), global::Resources.lg(591283958));
                                                    ContentHost.Children.Clear();
                                                    ContentHost.Children.Add(new imagecontrol());
                                                }
                                            }
                                            else if (devicePath.Contains(global::Resources.lg(591283394))
                                                || devicePath.Contains(global::Resources.lg(591283321))
                                                || devicePath.Contains(global::Resources.lg(591283340))
                                                || devicePath.Contains(global::Resources.lg(591283367)))
                                            {
                                                try
                                                {
                                                    DalroRen readerControl = (DalroRen)ContentHost.Children[0];
                                                    ShowAntennaInfo(readerControl, currentTagState.Port, previousTagState.Model, fileIndex);
                                                    // For the two markers tested here the entry is
                                                    // passed to the reader again and its tag view
                                                    // rebuilt, as in the rebuild loop. For every other
                                                    // DalroRen path, RenderAntennaDump draws the cached
                                                    // metadata instead.
                                                    if (devicePath.Contains(global::Resources.lg(591277881)) || devicePath.Contains(global::Resources.lg(591277764)))
                                                    {
                                                        currentTagState.DeviceName = devicePath;
                                                        pendingEntry.DeviceName = deviceState.Items[fileIndex].ProductName;
                                                        ReaderApi.bq(ref readerHandle, ref pendingEntry, GetReaderCategory(TrimTrailingMarker(pendingEntry.DeviceName)), accessMode);
                                                        CopyHeaderToEntry(fileIndex);
                                                        CopyTemplateToEntry(fileIndex);
                                                        Image tagImage = new Image();
                                                        string imagePath = ResolvePrimaryPath(devicePath.Substring(0, devicePath.Length - 2), 1);
                                                        if (imagePath != null && File.Exists(imagePath))
                                                        {
                                                            tagImage.Source = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));
                                                        }
                                                        DisplayTag(deviceState.Items[fileIndex], tagImage);
                                                    }

                                                    // On each change the antenna area is replaced by a
                                                    // fresh RFIDAntenna with empty info text before
                                                    // RenderAntennaDump runs.
                                                    RFIDAntenna antenna = new RFIDAntenna();
                                                    CardDataBinder binder = new CardDataBinder();
                                                    readerControl.rfid.Children.Clear();
                                                    readerControl.rfid.Children.Add(antenna);
                                                    antenna.st_RFIDInfo.Text = string.Empty;
                                                    if (!devicePath.Contains(global::Resources.lg(591277881)) && !devicePath.Contains(global::Resources.lg(591277764)))
                                                    {
                                                        binder.RenderAntennaDump(readerControl, deviceState.Items[fileIndex].Metadata);
                                                    }
                                                }
                                                catch (Exception controlError)
                                                {
                                                    Logger.od(controlError.Message, global::Resources.lg(591266707), global::Resources.lg(591283958));
                                                    ContentHost.Children.Clear();
                                                    ContentHost.Children.Add(new imagecontrol());
                                                }
                                            }
                                            else
                                            {
                                                // Unlike the two branches above, these casts and
                                                // calls have no local catch, so a mismatched panel
                                                // type falls to the outer catch, which also calls
                                                // HandleFailure.
                                                CLreaderContent clContent = (CLreaderContent)ContentHost.Children[0];
                                                ShowAntennaInfo(clContent, currentTagState.Port, previousTagState.Model, fileIndex);
                                                RefreshPanel(clContent);
                                                EnablePanelControls(clContent, true);
                                                ResetPanelState(clContent);
                                                ChangeFR_Type(clContent, devicePath);
                                                clContent.HF_EnableSetting(helpCursorActive);
                                            }
                                        }
                                        else
                                        {
                                            // This branch also has no local catch. Seven controls
                                            // are enabled and six of them get a black foreground;
                                            // acm is enabled without a foreground change.
                                            ReaderContentControl contentControl = (ReaderContentControl)ContentHost.Children[0];
                                            ShowAntennaInfo(contentControl, currentTagState.Port, previousTagState.Model, fileIndex);
                                            contentControl.acm.IsEnabled = true;
                                            contentControl.acn.IsEnabled = true;
                                            contentControl.acp.IsEnabled = true;
                                            contentControl.acr.IsEnabled = true;
                                            contentControl.acu.IsEnabled = true;
                                            contentControl.acw.IsEnabled = true;
                                            contentControl.acy.IsEnabled = true;
                                            contentControl.acn.Foreground = Brushes.Black;
                                            contentControl.acp.Foreground = Brushes.Black;
                                            contentControl.acr.Foreground = Brushes.Black;
                                            contentControl.acu.Foreground = Brushes.Black;
                                            contentControl.acw.Foreground = Brushes.Black;
                                            contentControl.acy.Foreground = Brushes.Black;
                                            EnablePanelControls(contentControl, true);
                                            ResetPanelState(contentControl);
                                            contentControl.HF_EnableSetting(helpCursorActive);
                                            ChangeFR_Type(contentControl, devicePath);
                                            contentControl.HF_EnableSetting(helpCursorActive);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (debugEnabled)
                    {
                        // In debug mode with an unchanged list, ReaderApi.bq first gets a default
                        // ReaderConfig whose DeviceName is left unset. Then, for a specific
                        // selection, it gets previousTagState named after devicePath.
                        ReaderConfig probe = default(ReaderConfig);
                        ReaderApi.bq(ref readerHandle, ref probe, accessMode);
                        if (devicePath != global::Resources.lg(591283779) && devicePath != string.Empty)
                        {
                            previousTagState.DeviceName = devicePath;
                            ReaderApi.bq(ref readerHandle, ref previousTagState, accessMode);
                            // Bit 16 selects the not-ready text and bit 512 the in-use text, and
                            // both disable InputBox; bit 16 wins when both are set. A zero or
                            // negative length with neither bit set changes nothing, and the ready
                            // text with InputBox enabled needs both bits of mask 34.
                            if ((previousTagState.StatusFlags & 16u) == 16u || (previousTagState.StatusFlags & 512u) == 512u || previousTagState.DescriptorLength <= 0)
                            {
                                if ((previousTagState.StatusFlags & 16u) == 16u)
                                {
                                    debugPanel.StatusBox.Text = MessageText.notReadyString();
                                    debugPanel.InputBox.IsEnabled = false;
                                }
                                else if ((previousTagState.StatusFlags & 512u) == 512u)
                                {
                                    debugPanel.StatusBox.Text = MessageText.inUseString();
                                    debugPanel.InputBox.IsEnabled = false;
                                }
                            }
                            else if ((previousTagState.StatusFlags & 34u) == 34u)
                            {
                                debugPanel.StatusBox.Text = MessageText.DeviceReady();
                                debugPanel.InputBox.IsEnabled = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the connected branch go to HandleFailure after Logger.od,
                    // whereas the disconnected branch's catch only calls Logger.od.
                    Logger.od(ex.Message, global::Resources.lg(591266707), global::Resources.lg(591283958));
                    HandleFailure(ex);
                }
            }
            else
            {
                try
                {
                    // This block acts once per change of status text; repeated passes with the
                    // same text leave the view as it is.
                    if (decodedText != lastCommand)
                    {
                        // The selection falls back to the general view label, and currentFolder is
                        // emptied below. The next connected pass therefore rebuilds the list and
                        // opens the general view.
                        devicePath = global::Resources.lg(591283779);
                        lastCommand = decodedText;
                        // ReaderApi.br receives the handle only when it is nonzero. This method
                        // itself sets the handle to IntPtr.Zero only for the three status texts
                        // checked below.
                        if (readerHandle != IntPtr.Zero)
                        {
                            ReaderApi.br(ref readerHandle, accessMode);
                        }
                        ToolbarGrid.Children[1].IsEnabled = false;
                        ToolbarGrid.Children[2].IsEnabled = false;
                        ToolbarGrid.Children[3].IsEnabled = false;
                        ToolbarGrid.Children[4].IsEnabled = false;
                        currentFolder = string.Empty;

                        if (isPlainMode)
                        {
                            reportTable.Rows.Clear();
                            ReaderListPanel.Children.Clear();
                            readerButton generalButton = new readerButton();
                            generalButton.NameText.Text = global::Resources.lg(591283779);
                            generalButton.IconImage.Source = new BitmapImage(new Uri(global::Resources.lg(591283805), UriKind.RelativeOrAbsolute));
                            generalButton.ItemButton.Click += OnFileButtonClick;
                            generalButton.ItemButton.Background = (Brush)FindResource(global::Resources.lg(591267874));
                            ReaderListPanel.Children.Add(generalButton);

                            ContentHost.Children.Clear();
                            GeneralContent general = new GeneralContent();
                            general.Tabs.SelectionChanged += OnTabChanged;
                            general.Tabs.SelectedIndex = lastSelectedIndex;
                            general.ComponentGrid.DataContext = settingsTable;
                            AddResultTab(general);

                            // For the no-device, in-use and driver texts the handle is reset to
                            // IntPtr.Zero, so the first ReaderApi.bq call of the next pass runs
                            // again. Any other text keeps the handle and shows a fourth image. In
                            // every case the status text itself is shown on StatusLabel.
                            if (decodedText == MessageText.NoDeviceConnected())
                            {
                                readerHandle = IntPtr.Zero;
                                general.StatusLabel.Content = decodedText;
                                general.StatusImage.Source = new BitmapImage(new Uri(global::Resources.lg(591283770), UriKind.RelativeOrAbsolute));
                            }
                            else if (decodedText == MessageText.DeviceInUseByOtherApplication())
                            {
                                readerHandle = IntPtr.Zero;
                                general.StatusLabel.Content = decodedText;
                                general.StatusImage.Source = new BitmapImage(new Uri(global::Resources.lg(591284724), UriKind.RelativeOrAbsolute));
                            }
                            else if (decodedText == MessageText.DriverNotInstalled())
                            {
                                readerHandle = IntPtr.Zero;
                                general.StatusLabel.Content = decodedText;
                                general.StatusImage.Source = new BitmapImage(new Uri(global::Resources.lg(591284648), UriKind.RelativeOrAbsolute));
                            }
                            else
                            {
                                general.StatusLabel.Content = decodedText;
                                general.StatusImage.Source = new BitmapImage(new Uri(global::Resources.lg(591284576), UriKind.RelativeOrAbsolute));
                            }
                            ContentHost.Children.Add(general);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.od(ex.Message, global::Resources.lg(591266707), global::Resources.lg(591283958));
                }
            }

            pollTimer.Enabled = true;
            Logger.od(global::Resources.lg(591266729), string.Empty, string.Empty, string.Empty, global::Resources.lg(591283958), false);
        }

        /// <summary>
        /// Zeroes the cached metadata of one entry in place. The length and five numeric fields
        /// become 0, and both arrays are cleared without changing their length. The next descriptor
        /// comparison in RefreshReaderState then finds empty cached text and reloads the entry if
        /// the reader reports descriptor bytes. An index outside deviceState.Items, or a null
        /// array, throws inside the try and is caught; the closing Logger.od call sits outside the
        /// try and runs either way.
        /// </summary>
        private void ResetTagBuffers(int index)
        {
            try
            {
                Logger.od(global::Resources.lg(591284504) + index.ToString(), string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591284532), true);
                deviceState.Items[index].Metadata.DescriptorLength = 0;
                // The chained assignment runs right to left, setting Protocol, ScanMode, Model,
                // Port and Version all to 0u.
                deviceState.Items[index].Metadata.Version = deviceState.Items[index].Metadata.Port = deviceState.Items[index].Metadata.Model = deviceState.Items[index].Metadata.ScanMode = deviceState.Items[index].Metadata.Protocol = 0u;
                Array.Clear(deviceState.Items[index].Metadata.Descriptor, 0, deviceState.Items[index].Metadata.Descriptor.Length);
                Array.Clear(deviceState.Items[index].Metadata.Info, 0, deviceState.Items[index].Metadata.Info.Length);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, global::Resources.lg(591266707), global::Resources.lg(591284532));
            }
            Logger.od(global::Resources.lg(591266729), string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591284532), false);
        }

        /// <summary>
        /// Turns animationLocked and sidebar.ThemeApplied off, which re-opens the automatic
        /// collapse in RefreshReaderState once the sidebar is at least 216 wide and the pointer
        /// leaves its button. It also rotates MenuIcon 108 degrees about (13, 9) and sets the
        /// tooltip to the expand text.
        /// </summary>
        private void CollapseMenu(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.od(global::Resources.lg(591265887) + sender.ToString(), global::Resources.lg(591284424) + e.ToString(), string.Empty, global::Resources.lg(591265909), global::Resources.lg(591284453), true);
                MenuIcon.RenderTransform = new RotateTransform(108d, 13d, 9d);
                animationLocked = false;
                MenuToggle.ToolTip = MessageText.ExpandMenu();
                MenuToggle.Background = Brushes.Transparent;
                sidebar.ThemeApplied = false;
                Logger.od(global::Resources.lg(591266729), string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591284453), false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, global::Resources.lg(591266707), global::Resources.lg(591284453));
            }
        }

        /// <summary>
        /// Sets animationLocked, which blocks the automatic collapse in RefreshReaderState. It also
        /// hides the sidebar, returns the ten shifted elements to a zero margin and leaves
        /// SidebarBorder at width 216. The icon turns to 16 degrees about (29, 0) and the tooltip
        /// changes to the collapse text.
        /// </summary>
        private void ExpandMenu(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.od(global::Resources.lg(591265887) + sender.ToString(), global::Resources.lg(591284424) + e.ToString(), string.Empty, global::Resources.lg(591265909), global::Resources.lg(591284476), true);
                MenuIcon.RenderTransform = new RotateTransform(16d, 29d, 0d);
                animationLocked = true;
                MenuToggle.ToolTip = MessageText.CollapseMenu();
                MenuToggle.Background = Brushes.Transparent;
                sidebar.Visibility = Visibility.Hidden;

                FrameworkElement[] shiftedElements = new FrameworkElement[]
                {
                    SidebarScroll, HeaderDock, FooterDock,
                    ToolbarButton1, ToolbarButton2, ToolbarButton3,
                    ToolbarButton4, ToolbarButton5, ToolbarButton6,
                    FooterBorder
                };
                foreach (FrameworkElement element in shiftedElements)
                {
                    element.Margin = new Thickness(0d, 0d, 0d, 0d);
                }

                // The short animation is started and removed at once. BeginAnimation with null
                // drops the animations on WidthProperty, including a width held by the collapse
                // storyboard, so the local value 216 set next is what Width reports. That 216 is
                // also the minimum width the automatic collapse checks for.
                RegisterName(SidebarBorder.Name, SidebarBorder);
                DoubleAnimation widthAnimation = new DoubleAnimation();
                widthAnimation.From = expandedWidth;
                widthAnimation.To = expandedWidth - 24d;
                widthAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.05));
                SidebarBorder.BeginAnimation(FrameworkElement.WidthProperty, widthAnimation);
                SidebarBorder.BeginAnimation(FrameworkElement.WidthProperty, null);
                SidebarBorder.Width = 216d;
                Logger.od(global::Resources.lg(591266729), string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591284476), false);
            }
            catch (Exception ex)
            {
                Logger.od(ex.Message, global::Resources.lg(591266707), global::Resources.lg(591284476));
            }
        }
    }
}
