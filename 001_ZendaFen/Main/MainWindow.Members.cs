using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using KbwToCcidSwitchApi;
using KbwToCcidSwitchApi.Discovery;

namespace App.Options
{
    public sealed partial class MainWindow
    {
        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x0112)
            {
                switch (wParam.ToInt32())
                {
                    case 1001:
                        MessageBox.Show(DecodeDocumentText(), TitleText.Text);
                        handled = true;
                        break;
                    case 1002:
                        ToggleHelpCursor(this, new RoutedEventArgs());
                        handled = true;
                        break;
                    case 1003:
                        ResetToHome(this, new RoutedEventArgs());
                        handled = true;
                        break;
                }
            }
            return IntPtr.Zero;
        }

        private void MenuKeyboard()
        {
            try
            {
                keyboardData = new List<KeyboardData>(new KeyboardDiscovery().ListKeyboards());
                Logger.oh(keyboardData.Count.ToString(), string.Empty, string.Empty, StringTable.qp(-1287352632), "MainWindow.MenuKeyboard", false);
            }
            catch (Exception ex)
            {
                Logger.oh(ex.Message, StringTable.qp(-1287352978), "MainWindow.MenuKeyboard");
            }
        }

        private void HighlightButton(Button selected)
        {
            foreach (UIElement child in ButtonGrid.Children)
            {
                ((Button)child).Background = (Brush)FindResource(StringTable.qp(child == selected ? -1287355799 : -1287331305));
            }
        }

        private void LoadPage()
        {
            HighlightButton(FirstButton);
            DescriptionText.Text = StringTable.qp(-1287352680);
            ClearContentHost();
            ButtonStack.Children.Clear();
            ContentHost.Children.Clear();
            ContentHost.Children.Add(new LogoView());
            currentLayout = lastStatus = string.Empty;
            isConnected = true;
            applyInputs = applyNotes = false;
            applyDetails = applyHeader = isDetailMode = false;
        }

        void ShowKeyEntryView(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330879) + e.ToString(), string.Empty, StringTable.qp(-1287352632), "MainWindow.ShowKeyEntryView", true);
                keyState = 0;
                HighlightButton(FourthButton);
                DescriptionText.Text = StringTable.qp(-1287352680);
                ClearContentHost();
                ButtonStack.Children.Clear();
                PopulateKeyEntryList(ButtonStack);
                ContentHost.Children.Clear();
                if (FindFileIndex(currentKey) >= 0)
                {
                    deviceMonitor = new KeyEntryPanel(cardHandle, currentKey);
                    ContentHost.Children.Add(deviceMonitor);
                }
                else
                {
                    currentKey = string.Empty;
                    ContentHost.Children.Add(new LogoView());
                }
                isConnected = applyInputs = applyNotes = false;
                applyHeader = isDetailMode = false;
                applyDetails = true;
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), "MainWindow.ShowKeyEntryView", false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), "MainWindow.ShowKeyEntryView");
            }
        }

        void ShowSettingsView(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330879) + e.ToString(), string.Empty, StringTable.qp(-1287352632), "MainWindow.ShowSettingsView", true);
                keyState = 0;
                HighlightButton(FifthButton);
                DescriptionText.Text = StringTable.qp(-1287325493);
                ClearContentHost();
                ButtonStack.Children.Clear();
                ContentHost.Children.Clear();
                if (filterMode == 1)
                {
                    ContentHost.Children.Add(new LogoView());
                }
                else
                {
                    ContentHost.Children.Add(new SettingsPage(catalog));
                }
                isConnected = applyInputs = applyNotes = false;
                applyDetails = isDetailMode = false;
                applyHeader = true;
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), "MainWindow.ShowSettingsView", false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), "MainWindow.ShowSettingsView");
            }
        }

        void ShowDetailsView(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330879) + e.ToString(), string.Empty, StringTable.qp(-1287352632), "MainWindow.ShowDetailsView", true);
                keyState = 0;
                HighlightButton(SeventhButton);
                DescriptionText.Text = StringTable.qp(-1287352680);
                ClearContentHost();
                ButtonStack.Children.Clear();
                ContentHost.Children.Clear();
                DetailPanel detailPanel = new DetailPanel();
                detailPanel.Tabs.SelectionChanged += OnTabChanged;
                detailPanel.Tabs.SelectedIndex = selectedIndex;
                detailPanel.StatusLabel.Content = lastStatus;
                detailPanel.DeviceGrid.DataContext = cardRows;
                detailPanel.ComponentGrid.DataContext = detailTable;
                AddResultTab(detailPanel);
                ContentHost.Children.Add(detailPanel);
                isConnected = applyInputs = applyNotes = false;
                applyDetails = applyHeader = false;
                isDetailMode = true;
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), "MainWindow.ShowDetailsView", false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), "MainWindow.ShowDetailsView");
            }
        }

        private void UpdateStatusIcon()
        {
            StatusIcon.ShowStatus(lastStatus, lastStatus == Messages.DeviceConnected());
        }

        private void LogLayoutChange(string layout)
        {
            if (layout != pendingLayout)
            {
                Logger.oh(layout, string.Empty, string.Empty, StringTable.qp(-1287352632), "MainWindow.LogLayoutChange", false);
                pendingLayout = layout;
            }
        }

        private void ResetFileList(string layout)
        {
            catalog.Items.Clear();
        }

        private void ResetRegisterSettings()
        {
            for (int i = 0; i < registerSettings.Length; i++)
            {
                registerSettings[i].m_Antenna_Count = 0;
                registerSettings[i].m_dwBufSize = 0;
                registerSettings[i].m_pbBuffer = null;
            }
        }

        private string ResolveAppPath(string path)
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), path);
        }

        private void RefreshEditState()
        {
            bool found = false;
            foreach (DeviceInfoRecord record in catalog.Items)
            {
                if (record.ProductName.Contains(StringTable.qp(-1287338484)) || record.ProductName.Contains(StringTable.qp(-1287329679)) || record.ProductName.Contains(StringTable.qp(-1287329772)))
                {
                    found = true;
                }
            }
            ButtonGrid.Children[1].IsEnabled = found;
        }

        private bool IsKnownModel(string name)
        {
            return name.Length > 2 && ContainsSetting(TrimTrailingMarker(name));
        }

        private string TrimTrailingMarker(string name)
        {
            string stem;
            try
            {
                if (name.Substring(name.Length - 2, 1) == " ")
                {
                    stem = name.Substring(0, name.Length - 2);
                }
                else
                {
                    stem = name.Substring(0, name.Length - 3);
                }
            }
            catch
            {
                stem = name;
            }
            return stem;
        }

        private byte GetAccessLevel(string stem)
        {
            return (byte)(ResolveStatusLabel(ReaderValue(stem)) == string.Empty ? 1 : 0);
        }

        private string ReaderValue(string stem)
        {
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.Load(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + StringTable.qp(-1287323817));
            foreach (System.Xml.XmlNode node in document.DocumentElement[global::Resources.lg(591285744)].ChildNodes)
            {
                if ((node.Name == global::Resources.lg(591285756) && node.InnerText.ToUpper() == stem.ToUpper())
                    || (node.Name == global::Resources.lg(591285677) && System.Text.RegularExpressions.Regex.IsMatch(stem, "^" + System.Text.RegularExpressions.Regex.Escape(node.InnerText).Replace("\\?", ".") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase)))
                {
                    return node.NextSibling.InnerText;
                }
            }
            return string.Empty;
        }

        private int FindFileIndex(string name)
        {
            for (int i = 0; i < catalog.Items.Count; i++)
            {
                if (catalog.Items[i].ProductName == name)
                {
                    return i;
                }
            }
            return -1;
        }

        private void CopyHeaderToEntry(int index)
        {
            DeviceInfoRecord record = catalog.Items[index];
            record.ProductName = pendingState.DeviceName;
            record.Values = pendingState.Values;
            record.Build = pendingState.Build;
            record.PrimaryValue = pendingState.PrimaryValue;
            record.SecondaryValue = pendingState.SecondaryValue;
            record.Mode = pendingState.Mode;
            record.State = pendingState.State;
            record.RawData = pendingState.RawData;
            record.RawLength = pendingState.RawLength;
        }

        private void CopyTemplateToEntry(int index)
        {
            ConfigurationMetadata metadata = catalog.Items[index].Metadata;
            metadata.MemoryDump = pendingState.Details.MemoryDump;
            metadata.Descriptor = pendingState.Details.Descriptor;
            metadata.DescriptorLength = pendingState.Details.DescriptorLength;
            metadata.Port = pendingState.Details.Port;
            metadata.Version = pendingState.Details.Version;
            metadata.DeviceName = pendingState.Details.DeviceName;
            metadata.StatusFlags = pendingState.Details.StatusFlags;
            metadata.Model = pendingState.Details.Model;
            metadata.Info = pendingState.Details.Info;
            metadata.ScanMode = pendingState.Details.ScanMode;
            metadata.Protocol = pendingState.Details.Protocol;
            metadata.Speed = pendingState.Details.Speed;
            metadata.Time = pendingState.Details.Time;
        }

        private bool IsUpdateInProgress()
        {
            return applyNotes && deviceProfile != null && deviceProfile.IsUpdating;
        }

        private void ShowCurrentDevice()
        {
            try
            {
                Logger.oh(StringTable.qp(-1287331818) + currentKey, string.Empty, string.Empty, StringTable.qp(-1287352632), "MainWindow.ShowCurrentDevice", true);
                ClearContentHost();
                int index = FindFileIndex(currentKey);
                if (index >= 0)
                {
                    pendingState.DeviceName = currentKey;
                    ByteCodec.ahm(ref cardHandle, ref pendingState, GetAccessLevel(TrimTrailingMarker(currentKey)), decodeKey);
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
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), "MainWindow.ShowCurrentDevice", false);
            }
            catch (Exception ex)
            {
                Logger.oh(ex.Message, StringTable.qp(-1287352978), "MainWindow.ShowCurrentDevice");
            }
        }

        private void ShowSettingsFor(string name)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287331818) + name, string.Empty, string.Empty, StringTable.qp(-1287352632), "MainWindow.ShowSettingsFor", true);
                ClearContentHost();
                ContentHost.Children.Clear();
                if (name.Contains(global::Resources.lg(591282942)))
                {
                    FlagEditor flagEditor = new FlagEditor(name, ref cardHandle);
                    ContentHost.Children.Add(flagEditor);
                    flagEditor.ShowToolTips(helpMode);
                }
                else if (name.Contains(global::Resources.lg(591272928)))
                {
                    LicenseModePage modePage = new LicenseModePage(name, ref cardHandle);
                    ContentHost.Children.Add(modePage);
                    modePage.ShowToolTips(helpMode);
                }
                else if (name.Contains(global::Resources.lg(591283340)) || name.Contains(global::Resources.lg(591283367)))
                {
                    CardDetails probe = default(CardDetails);
                    probe.DeviceName = name;
                    ByteCodec.ahm(ref cardHandle, ref probe, decodeKey);
                    byte mode = (byte)((probe.StatusFlags & 16u) == 16u || (probe.StatusFlags & 512u) == 512u || probe.DescriptorLength <= 0 ? 1 : 0);
                    if (FindFileIndex(name) >= 0)
                    {
                        pendingState.DeviceName = name;
                        ByteCodec.ahm(ref cardHandle, ref pendingState, GetAccessLevel(TrimTrailingMarker(name)), decodeKey);
                        deviceLink = new ModeSelectorPanel(cardHandle, pendingState, mode);
                        ContentHost.Children.Add(deviceLink);
                        modeFlags = deviceLink.Packet[59];
                        deviceLink.ApplyTooltips(helpMode);
                    }
                }
                else if (name.Contains(global::Resources.lg(591283728))
                        && !name.Contains(global::Resources.lg(591277881))
                        && !name.Contains(global::Resources.lg(591277764))
                        && !name.Contains(global::Resources.lg(591283737)))
                {
                    EditorState state = default(EditorState);
                    state.ReaderName = name;
                    StatusEditor statusEditor = new StatusEditor(ref cardHandle, ref state, decodeKey);
                    ContentHost.Children.Add(statusEditor);
                    statusEditor.ShowToolTips(helpMode);
                }
                else if (name.Contains(global::Resources.lg(591277881)) || name.Contains(global::Resources.lg(591277764)))
                {
                    EditorState state = default(EditorState);
                    state.ReaderName = name;
                    PriorityEditor priorityEditor = new PriorityEditor(ref cardHandle, ref state, decodeKey);
                    ContentHost.Children.Add(priorityEditor);
                    priorityEditor.SetTooltipsVisible(helpMode);
                }
                else
                {
                    ReaderDescriptor reader = default(ReaderDescriptor);
                    reader.readerName = name;
                    SlotConfigPanel slotPanel = new SlotConfigPanel(ref cardHandle, ref reader, (byte)FindFileIndex(name), name.Contains(global::Resources.lg(591285200)) ? DeviceKind.Keyboard : DeviceKind.SmartCard);
                    ContentHost.Children.Add(slotPanel);
                    slotPanel.SetToolTips(helpMode);
                }
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), "MainWindow.ShowSettingsFor", false);
            }
            catch (Exception ex)
            {
                Logger.oh(ex.Message, StringTable.qp(-1287352978), "MainWindow.ShowSettingsFor");
            }
        }

        private void PopulateKeyEntryList(StackPanel result)
        {
            for (int j = 0; j < catalog.Items.Count && j < 20; j++)
            {
                string name = catalog.Items[j].ProductName;
                if (IsKnownModel(name) && (name.Contains(StringTable.qp(-1287338484)) || name.Contains(StringTable.qp(-1287329679)) || name.Contains(StringTable.qp(-1287329772))))
                {
                    DeviceItem deviceItem = new DeviceItem();
                    string sertyp = LookupIcon(name.Substring(0, name.Length - 2), 0);
                    if (!string.IsNullOrWhiteSpace(sertyp))
                    {
                        deviceItem.IconImage.Source = new BitmapImage(new Uri(ResolveAppPath(sertyp), UriKind.RelativeOrAbsolute));
                    }
                    deviceItem.NameText.Text = name;
                    deviceItem.ItemButton.Click += OnItemClick;
                    if (name == currentKey)
                    {
                        deviceItem.ItemButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                        selectedButton = deviceItem.ItemButton;
                    }
                    result.Children.Add(deviceItem);
                }
            }
        }

        private void RefreshPanel(ImageDetailsPanel panel)
        {
            FillPanel(panel, FindFileIndex(currentKey));
        }

        private void OnTabChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedIndex = ((TabControl)sender).SelectedIndex;
        }

        private void ShowRecordDetails(UIElement panel, uint flags, uint count)
        {
            ResetItemCounters(FindFileIndex(currentKey));
            EnablePanelControls(panel, false);
            TextBox[] boxes = PanelBoxes(panel);
            if (boxes != null)
            {
                boxes[0].Text = (flags & 16u) == 16u ? Messages.DeviceNotReady() : ((flags & 512u) == 512u ? Messages.DeviceInUse() : TooltipText.Unavailable());
            }
        }

        private void ShowAntennaInfo(object panel, uint code, uint mode, int index)
        {
            TextBox[] boxes = PanelBoxes(panel);
            if (boxes != null && index >= 0)
            {
                string[] texts = BuildDisplayStrings(code, mode, catalog.Items[index].ProductName, catalog.Items[index].Metadata.Version);
                for (int i = 0; i < 4; i++)
                {
                    boxes[i].Text = texts[i];
                }
            }
        }

        private void EnablePanelControls(object panel, bool enabled)
        {
            TextBox[] boxes = PanelBoxes(panel);
            if (boxes != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    boxes[i].IsEnabled = enabled;
                }
            }
        }

        private void ShowStatusLabel(object panel, string key)
        {
            string label = ResolveStatusLabel(ReaderValue(TrimTrailingMarker(key)));
            if (label == string.Empty)
            {
                return;
            }
            if (panel is RegisterView)
            {
                ((RegisterView)panel).StatusLabel.Content = label;
            }
            else if (panel is ImageDetailsPanel)
            {
                ((ImageDetailsPanel)panel).StatusLabel.Content = label;
            }
            else if (panel is KeyboardPanel)
            {
                ((KeyboardPanel)panel).CaptionLabel1.Content = label;
            }
            else if (panel is CardDetailsPanel)
            {
                ((CardDetailsPanel)panel).InfoLabel1.Content = label;
            }
            else if (panel is ReaderDetailsPanel)
            {
                ((ReaderDetailsPanel)panel).InfoLabel1.Content = label;
            }
        }

        private void DisplayTag(DeviceInfoRecord record, Image logo)
        {
            string name = record.ProductName;
            int index = FindFileIndex(name);
            try
            {
                Logger.oh(StringTable.qp(-1287331818) + name, StringTable.qp(-1287354090) + index, string.Empty, StringTable.qp(-1287352632), "MainWindow.DisplayTag", true);
                ClearContentHost();
                ContentHost.Children.Clear();
                UIElement panel;
                if (IsGroupA(name))
                {
                    if (IsRegisterType(name))
                    {
                        RegisterView view = new RegisterView(logo.Source);
                        RegisterReportWriter writer = new RegisterReportWriter();
                        if (name.Contains(StringTable.qp(-1287353888)))
                        {
                            writer.BuildRegisterTextLabeled(cardHandle, index, name, decodeKey, registerSettings);
                            writer.RenderRegisterSetLabeled(view, registerSettings);
                        }
                        else
                        {
                            writer.BuildRegisterText(cardHandle, index, name, decodeKey, registerSettings);
                            writer.RenderRegisterSet(view, registerSettings);
                        }
                        panel = view;
                    }
                    else if (IsKeyboardType(name))
                    {
                        KeyboardPanel keyboardPanel = new KeyboardPanel(logo.Source, name);
                        if (!(name.Contains(StringTable.qp(-1287336784)) || name.Contains(StringTable.qp(-1287337141))))
                        {
                            new RegisterReportWriter().RenderDump(keyboardPanel, record.Metadata);
                        }
                        panel = keyboardPanel;
                    }
                    else
                    {
                        panel = new ImageDetailsPanel(logo.Source);
                    }
                }
                else if (ReaderConnector.IsConnected(name))
                {
                    ReaderDetailsPanel readerPanel = new ReaderDetailsPanel(name);
                    readerPanel.SetImage(logo.Source);
                    panel = readerPanel;
                }
                else
                {
                    panel = new CardDetailsPanel(logo.Source);
                }
                ContentHost.Children.Add(panel);
                ShowAntennaInfo(panel, record.Metadata.Port, record.Metadata.Model, index);
                FillPanel(panel, index);
                EnablePanelControls(panel, (record.Metadata.StatusFlags & 34u) == 34u);
                ApplyValues(panel);
                ShowStatusLabel(panel, name);
                SetControlsEnabled(helpMode);
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), "MainWindow.DisplayTag", false);
            }
            catch (Exception ex)
            {
                Logger.oh(ex.Message, StringTable.qp(-1287352978), "MainWindow.DisplayTag");
            }
        }

        private bool IsGroupA(string name)
        {
            return (name.Contains(StringTable.qp(-1287330701))
                    && !name.Contains(StringTable.qp(-1287330812))
                    && !name.Contains(StringTable.qp(-1287330786))
                    && !name.Contains(StringTable.qp(-1287330799)))
                || name.Contains(StringTable.qp(-1287329679))
                || name.Contains(StringTable.qp(-1287329772))
                || name.Contains(StringTable.qp(-1287345307))
                || name.Contains(StringTable.qp(-1287329562))
                || name.Contains(StringTable.qp(-1287345314));
        }

        private bool IsRegisterType(string name)
        {
            foreach (int id in new int[] { -1287328928, -1287328769, -1287353888, -1287329145, -1287329065, -1287329727, -1287329439, -1287329514, -1287330780, -1287353889, -1287329950, -1287330027 })
            {
                if (name.Contains(StringTable.qp(id)))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsKeyboardType(string name)
        {
            return name.Contains(StringTable.qp(-1287345307))
                || name.Contains(StringTable.qp(-1287329562))
                || name.Contains(StringTable.qp(-1287329679))
                || name.Contains(StringTable.qp(-1287329772));
        }

        private TextBox[] PanelBoxes(object panel)
        {
            if (panel is RegisterView)
            {
                RegisterView view = (RegisterView)panel;
                return new TextBox[] { view.SubtitleBox, view.DescriptionBox, view.NoteBox, view.ValueBox, view.HeightBox, view.PathBox, view.ModifiedBox, view.TitleBox, view.ExtraBox, view.WidthBox, view.CodeBox };
            }
            if (panel is ImageDetailsPanel)
            {
                ImageDetailsPanel view = (ImageDetailsPanel)panel;
                return new TextBox[] { view.SubtitleBox, view.DescriptionBox, view.NoteBox, view.ValueBox, view.HeightBox, view.PathBox, view.ModifiedBox, view.TitleBox, view.ExtraBox, view.WidthBox, view.CodeBox };
            }
            if (panel is KeyboardPanel)
            {
                KeyboardPanel view = (KeyboardPanel)panel;
                return new TextBox[] { view.ValueTextBox1, view.ValueTextBox2, view.ValueTextBox3, view.ValueTextBox4, view.DetailTextBox1, view.DetailTextBox2, view.DetailTextBox3, view.ValueTextBox5, view.ValueTextBox6, view.DetailTextBox4, view.ListTextBox1 };
            }
            if (panel is CardDetailsPanel)
            {
                CardDetailsPanel view = (CardDetailsPanel)panel;
                return new TextBox[] { view.FirstBox, view.SecondBox, view.ThirdBox, view.FourthBox, view.ExtraBox1, view.ExtraBox2, view.ExtraBox3, view.InfoBox1, view.InfoBox2, view.InfoBox3, view.InfoBox4 };
            }
            if (panel is ReaderDetailsPanel)
            {
                ReaderDetailsPanel view = (ReaderDetailsPanel)panel;
                return new TextBox[] { view.InfoBox1, view.InfoBox2, view.InfoBox3, view.InfoBox4, view.DetailBox1, view.DetailBox2, view.DetailBox3, view.InfoBox5, view.InfoBox6, view.InfoBox7, view.InfoBox8 };
            }
            return null;
        }

        private void FillPanel(object panel, int index)
        {
            TextBox[] boxes = PanelBoxes(panel);
            if (boxes == null || index < 0)
            {
                return;
            }
            string first;
            string second;
            string third;
            ReadItemInfo(index, out first, out second, out third);
            boxes[4].Text = first;
            boxes[5].Text = second;
            boxes[6].Text = third;
            boxes[7].Text = FormatValue(index);
            boxes[8].Text = FormatDecimal(index);
            boxes[9].Text = GetStatusText(index);
            boxes[10].Text = catalog.Items[index].ProductName;
        }
    }
}
