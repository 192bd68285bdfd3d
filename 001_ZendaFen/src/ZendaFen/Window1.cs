/*
 * Picks which settings control to host for a selected reader, and reads a device's live descriptor
 * to check it against the stored entry for that device, refreshing that entry when it is out of
 * date. Both paths share the window's readerHandle, devicePath and accessMode, which ReaderApi.bq
 * receives on every call. The reader fills pendingEntry, and CopyHeaderToEntry then
 * CopyTemplateToEntry move it into deviceState.Items. The fields lastCountForSlot1..3 and
 * lastSlotKind persist between calls, so whether an entry is seen as current depends on earlier
 * reads. The window also declares the user32 system-menu entry points GetSystemMenu and
 * InsertMenu.
 */
#pragma warning disable 1591

namespace ZendaFen {
    using System;
    
    
    /// <summary>
    /// Window1
    /// </summary>
    public sealed partial class Window1 : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// GetSystemMenu
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        
        /// <summary>
        /// InsertMenu
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll")]
        public static extern bool InsertMenu(IntPtr hMenu, int wPosition, int wFlags, int wIDNewItem, string lpNewItem);
        
        public delegate void ParameterlessCallback();
        
        /// <summary>
        /// Same signature as a WPF selection-changed handler, so a matching method can be wrapped
        /// in it.
        /// </summary>
        public delegate void SelectionChangedHandler(object sender, System.Windows.Controls.SelectionChangedEventArgs e);
        
        /// <summary>
        /// Tests readerName against resource-string markers in a fixed order, and the first match
        /// wins, so a name that contains several markers gets the earliest branch. Any exception is
        /// caught and passed to Logger.od as text, leaving whatever ClearDisplay left on screen.
        /// </summary>
        private void ShowSettingsFor(string readerName) {
            try {
                Logger.od(global::Resources.lg(591284864) + readerName, string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591289580), true);
                this.ClearDisplay();
                // Mode flags are reset before a new control is hosted, so flags set for a
                // previously shown reader do not carry over to this one.
                this.isPlainMode = false;
                this.firmwareEnabled = false;
                this.isContactSettingsPending = false;
                this.isReportMode = false;
                this.debugEnabled = false;
                if (readerName.Contains(global::Resources.lg(591282942))) {
                    // readerHandle is passed by ref, so the constructor can replace the window's
                    // handle.
                    ProxCardSettingContent proxSettings = new ProxCardSettingContent(readerName, ref this.readerHandle);
                    this.ContentHost.Children.Add(proxSettings);
                    proxSettings.ReadButton.Focus();
                    // Focus returns true only when focus was actually taken, and only then does
                    // the button get the brush from the window resources.
                    if (proxSettings.ReadButton.Focus()) {
                        proxSettings.ReadButton.Background = (System.Windows.Media.Brush)this.FindResource(global::Resources.lg(591267874));
                    }
                } else if (readerName.Contains(global::Resources.lg(591272928))) {
                    ReaderSettingsControl readerSettings = new ReaderSettingsControl(readerName, ref this.readerHandle);
                    this.ContentHost.Children.Add(readerSettings);
                    readerSettings.UpdateToolTips(this.helpCursorActive);
                } else if (readerName.Contains(global::Resources.lg(591283340)) || readerName.Contains(global::Resources.lg(591283367))) {
                    this.pageIndex = 1;
                    byte settingMode = 0;
                    ReaderConfig config = default(ReaderConfig);
                    config.DeviceName = this.devicePath;
                    // After bq has filled config, the mode is chosen from it. With StatusFlags
                    // 0x210, bit 16 is set, so settingMode becomes 1. With StatusFlags 0x01 and
                    // DescriptorLength 8, it becomes 0 and isDfrMode becomes true. A
                    // DescriptorLength of zero or less always gives mode 1.
                    ReaderApi.bq(ref this.readerHandle, ref config, this.accessMode);
                    if ((config.StatusFlags & 16u) == 16u || (config.StatusFlags & 512u) == 512u || config.DescriptorLength <= 0) {
                        this.isDfrMode = false;
                        settingMode = 1;
                    } else {
                        this.isDfrMode = true;
                        settingMode = 0;
                    }
                    // The DFR control is built only when devicePath has a stored entry; otherwise
                    // ContentHost stays cleared while pageIndex is already set to 1.
                    int index = this.FindFileIndex(this.devicePath);
                    if (index >= 0) {
                        this.pendingEntry.DeviceName = this.devicePath;
                        this.dfrReaderSettingControl = new DFRReaderSettingControl(this.readerHandle, this.pendingEntry, settingMode);
                        // The host is cleared again so that only the DFR control is left in it.
                        this.ContentHost.Children.Clear();
                        this.ContentHost.Children.Add(this.dfrReaderSettingControl);
                        // Reads byte 59 of the control's Packet. A Packet shorter than 60 bytes
                        // throws here, and the outer catch handles it.
                        this.dfrStatusCode = this.dfrReaderSettingControl.Packet[59];
                    }
                } else if (readerName.Contains(global::Resources.lg(591283728))
                        && !readerName.Contains(global::Resources.lg(591277881))
                        && !readerName.Contains(global::Resources.lg(591277764))
                        && !readerName.Contains(global::Resources.lg(591282942))
                        && !readerName.Contains(global::Resources.lg(591272928))
                        && !readerName.Contains(global::Resources.lg(591283737))) {
                    // Reached only when the name has this marker and none of the five excluded
                    // ones. Two of those exclusions repeat markers already routed to the earlier
                    // branches.
                    RFIDSettingControl rfidSettings = new RFIDSettingControl(readerName, ref this.readerHandle);
                    this.ContentHost.Children.Add(rfidSettings);
                    rfidSettings.ReadButton.Focus();
                    rfidSettings.ReadButton.Focus();
                    if (rfidSettings.ReadButton.Focus() || rfidSettings.ReadButton.Focus()) {
                        rfidSettings.ReadButton.Background = (System.Windows.Media.Brush)this.FindResource(global::Resources.lg(591267874));
                    }
                    // Receives the same help-cursor flag that the reader-settings branch passes to
                    // UpdateToolTips.
                    rfidSettings.HF_EnableSettingS(this.helpCursorActive);
                } else {
                    // Fallback for any name that matched none of the markers above.
                    ContactSettingControl contactSettings = new ContactSettingControl();
                    this.ContentHost.Children.Add(contactSettings);
                }
                Logger.od(global::Resources.lg(591266729), string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591289580), false);
            } catch (System.Exception ex) {
                Logger.od(ex.ToString(), global::Resources.lg(591266707), global::Resources.lg(591289580));
            }
        }
        
        /// <summary>
        /// Reads the live descriptor for devicePath and decides from the slot counters whether the
        /// stored entry is current, reloading it if not. It then compares the live and stored
        /// descriptors as text, refreshes the metadata on a mismatch, and shows the entry with its
        /// image. Nothing happens when devicePath has no stored entry.
        /// </summary>
        private void ReadAndCompareCard() {
            try {
                Logger.od(string.Empty, string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591289479), true);
                this.ClearDisplay();
                int index = this.FindFileIndex(this.devicePath);
                if (index >= 0) {
                    ReaderConfig config = default(ReaderConfig);
                    config.DeviceName = this.devicePath;
                    ReaderApi.bq(ref this.readerHandle, ref config, this.accessMode);
                    // Each of the first DescriptorLength bytes is appended with one resource
                    // format string, with capacity reserved for two characters per byte. The
                    // stored descriptor is encoded the same way so the two texts can be compared.
                    System.Text.StringBuilder readHex = new System.Text.StringBuilder(config.DescriptorLength * 2);
                    for (int i = 0; i < config.DescriptorLength; i++) {
                        readHex.AppendFormat(global::Resources.lg(591283714), config.Descriptor[i]);
                    }
                    
                    uint entryKind = this.deviceState.Items[index].State;
                    string entryName = this.deviceState.Items[index].ProductName;
                    bool hasSlot1 = entryName.Contains(global::Resources.lg(591279256));
                    bool hasSlot2 = entryName.Contains(global::Resources.lg(591277881));
                    bool hasSlot3 = entryName.Contains(global::Resources.lg(591285143));
                    // Example: entryKind 1, a name with the slot1 marker only, a live length of 8,
                    // lastCountForSlot1 of 8 and non-null RawData give current. A live length of
                    // 10 gives not current. An entry with kind 0 and neither slot1 nor slot2
                    // marker is never current, and a slot3 name always needs its length to match
                    // lastCountForSlot3.
                    bool isCurrent =
                        (entryKind != 0u || hasSlot1 || hasSlot2)
                        && ((entryKind != 1u && this.lastSlotKind != 0) || !hasSlot1 || config.DescriptorLength == this.lastCountForSlot1)
                        && ((entryKind != 1u && this.lastSlotKind != 0) || !hasSlot2 || config.DescriptorLength == this.lastCountForSlot2)
                        && ((!hasSlot1 && !hasSlot2) || this.deviceState.Items[index].RawData != null)
                        && (!hasSlot3 || config.DescriptorLength == this.lastCountForSlot3);
                    
                    if (!isCurrent) {
                        // Records the live lengths so that the next read with the same length
                        // counts as current. If a name matches both slot tests, lastSlotKind ends
                        // as 2 because that assignment runs last.
                        if (hasSlot1) {
                            this.lastCountForSlot1 = config.DescriptorLength;
                            this.lastSlotKind = 1;
                        }
                        if (hasSlot2 || entryName.Contains(global::Resources.lg(591277764))) {
                            this.lastCountForSlot2 = config.DescriptorLength;
                            this.lastSlotKind = 2;
                        }
                        if (hasSlot3) {
                            this.lastCountForSlot3 = config.DescriptorLength;
                        }
                        this.currentTagState.DeviceName = this.devicePath;
                        this.pendingEntry.DeviceName = this.devicePath;
                        // bq fills pendingEntry using a category derived from the trimmed path.
                        // The header is copied before the template on purpose: CopyHeaderToEntry
                        // writes Metadata.DeviceName from pendingEntry.DeviceName, and
                        // CopyTemplateToEntry then overwrites it with Config.DeviceName, so the
                        // Config value is the one kept.
                        ReaderApi.bq(ref this.readerHandle, ref this.pendingEntry, this.GetReaderCategory(this.TrimTrailingMarker(this.devicePath)), this.accessMode);
                        this.CopyHeaderToEntry(index);
                        this.CopyTemplateToEntry(index);
                    }
                    
                    // Encoded after any refresh above, so the comparison uses the reloaded stored
                    // descriptor.
                    System.Text.StringBuilder storedHex = new System.Text.StringBuilder(this.deviceState.Items[index].Metadata.DescriptorLength * 2);
                    for (int i = 0; i < this.deviceState.Items[index].Metadata.DescriptorLength; i++) {
                        storedHex.AppendFormat(global::Resources.lg(591283714), this.deviceState.Items[index].Metadata.Descriptor[i]);
                    }
                    
                    // Upper-casing both sides makes the comparison case-insensitive. A live text
                    // of one character or less, such as an empty descriptor, always counts as a
                    // mismatch.
                    if (readHex.ToString().ToUpper() != storedHex.ToString().ToUpper() || readHex.ToString().Length <= 1) {
                        this.currentTagState.DeviceName = this.devicePath;
                        // The metadata is reloaded only when State is nonzero and the stored
                        // device name has the marker. It then takes the same eleven fields that
                        // CopyTemplateToEntry copies, this time from currentTagState.
                        if (this.deviceState.Items[index].State != 0u && this.deviceState.Items[index].Metadata.DeviceName.Contains(global::Resources.lg(591289508))) {
                            ReaderApi.bq(ref this.readerHandle, ref this.currentTagState, this.GetReaderCategory(this.TrimTrailingMarker(this.devicePath)), this.accessMode);
                            this.deviceState.Items[index].Metadata.MemoryDump = this.currentTagState.MemoryDump;
                            this.deviceState.Items[index].Metadata.Descriptor = this.currentTagState.Descriptor;
                            this.deviceState.Items[index].Metadata.DescriptorLength = this.currentTagState.DescriptorLength;
                            this.deviceState.Items[index].Metadata.Port = this.currentTagState.Port;
                            this.deviceState.Items[index].Metadata.Version = this.currentTagState.Version;
                            this.deviceState.Items[index].Metadata.DeviceName = this.currentTagState.DeviceName;
                            this.deviceState.Items[index].Metadata.StatusFlags = this.currentTagState.StatusFlags;
                            this.deviceState.Items[index].Metadata.Model = this.currentTagState.Model;
                            this.deviceState.Items[index].Metadata.Info = this.currentTagState.Info;
                            this.deviceState.Items[index].Metadata.ScanMode = this.currentTagState.ScanMode;
                            this.deviceState.Items[index].Metadata.Protocol = this.currentTagState.Protocol;
                        }
                        // Set on every mismatch, whether or not the metadata was reloaded.
                        this.lastCompareText = readHex.ToString();
                    }
                    
                    System.Windows.Controls.Image tagImage = new System.Windows.Controls.Image();
                    // Always drops the last two characters, unlike TrimTrailingMarker, which may
                    // drop three. When the path is null or the file is missing, an empty Image is
                    // still passed to DisplayTag.
                    string imagePath = this.ResolvePrimaryPath(this.devicePath.Substring(0, this.devicePath.Length - 2), 1);
                    if (imagePath != null && System.IO.File.Exists(imagePath)) {
                        tagImage.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(imagePath, System.UriKind.RelativeOrAbsolute));
                    }
                    this.DisplayTag(this.deviceState.Items[index], tagImage);
                }
                Logger.od(global::Resources.lg(591266729), string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591289479), false);
            } catch (System.Exception ex) {
                Logger.od(ex.ToString(), global::Resources.lg(591266707), global::Resources.lg(591289479));
            }
        }
        
        /// <summary>
        /// Checks the character second from the end. If it equals the resource marker, two
        /// characters are removed; otherwise three. For a path of length 2 that does not match,
        /// Substring with length -1 throws, and the catch returns an empty string.
        /// </summary>
        private string TrimTrailingMarker(string path) {
            string trimmed;
            try {
                if (path.Substring(path.Length - 2, 1) == global::Resources.lg(591266757)) {
                    trimmed = path.Substring(0, path.Length - 2);
                } else {
                    trimmed = path.Substring(0, path.Length - 3);
                }
            } catch {
                trimmed = path.Substring(0, path.Length - 2);
            }
            return trimmed;
        }
        
        /// <summary>
        /// Copies all eleven fields of pendingEntry.Config into the entry's Metadata. It must run
        /// after CopyHeaderToEntry so that Config.DeviceName is the final Metadata.DeviceName.
        /// </summary>
        private void CopyTemplateToEntry(int index) {
            this.deviceState.Items[index].Metadata.MemoryDump = this.pendingEntry.Config.MemoryDump;
            this.deviceState.Items[index].Metadata.Descriptor = this.pendingEntry.Config.Descriptor;
            this.deviceState.Items[index].Metadata.DescriptorLength = this.pendingEntry.Config.DescriptorLength;
            this.deviceState.Items[index].Metadata.Port = this.pendingEntry.Config.Port;
            this.deviceState.Items[index].Metadata.Version = this.pendingEntry.Config.Version;
            this.deviceState.Items[index].Metadata.DeviceName = this.pendingEntry.Config.DeviceName;
            this.deviceState.Items[index].Metadata.StatusFlags = this.pendingEntry.Config.StatusFlags;
            this.deviceState.Items[index].Metadata.Model = this.pendingEntry.Config.Model;
            this.deviceState.Items[index].Metadata.Info = this.pendingEntry.Config.Info;
            this.deviceState.Items[index].Metadata.ScanMode = this.pendingEntry.Config.ScanMode;
            this.deviceState.Items[index].Metadata.Protocol = this.pendingEntry.Config.Protocol;
        }
        
        /// <summary>
        /// Copies pendingEntry's top-level fields into the stored entry, with the short-named
        /// fields paired as written. ProductName takes pendingEntry.DeviceName, and this is the
        /// name that ReadAndCompareCard later tests for slot markers.
        /// </summary>
        private void CopyHeaderToEntry(int index) {
            this.deviceState.Items[index].Build = this.pendingEntry.Build;
            this.deviceState.Items[index].RawLength = this.pendingEntry.RawLength;
            this.deviceState.Items[index].State = this.pendingEntry.State;
            this.deviceState.Items[index].RawData = this.pendingEntry.RawData;
            this.deviceState.Items[index].ez = this.pendingEntry.nm;
            this.deviceState.Items[index].ey = this.pendingEntry.nl;
            this.deviceState.Items[index].SecondaryValue = this.pendingEntry.SecondaryValue;
            this.deviceState.Items[index].em = this.pendingEntry.mz;
            this.deviceState.Items[index].ProductName = this.pendingEntry.DeviceName;
            this.deviceState.Items[index].et = this.pendingEntry.ng;
            this.deviceState.Items[index].eu = this.pendingEntry.nh;
            this.deviceState.Items[index].Values = this.pendingEntry.Values;
            this.deviceState.Items[index].Mode = this.pendingEntry.Mode;
            this.deviceState.Items[index].ex = this.pendingEntry.nk;
            this.deviceState.Items[index].PrimaryValue = this.pendingEntry.PrimaryValue;
            this.deviceState.Items[index].fa = this.pendingEntry.nn;
            this.deviceState.Items[index].ew = this.pendingEntry.nj;
            this.deviceState.Items[index].fb = this.pendingEntry.no;
            this.deviceState.Items[index].Metadata.DeviceName = this.pendingEntry.DeviceName;
        }
        
    }
}

#pragma warning restore 1591
