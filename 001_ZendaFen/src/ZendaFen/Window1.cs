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
        
        public delegate void SelectionChangedHandler(object sender, System.Windows.Controls.SelectionChangedEventArgs e);
        
        private void ShowSettingsFor(string readerName) {
            try {
                Logger.od(global::Resources.lg(591284864) + readerName, string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591289580), true);
                this.ClearDisplay();
                this.isPlainMode = false;
                this.firmwareEnabled = false;
                this.isContactSettingsPending = false;
                this.isReportMode = false;
                this.debugEnabled = false;
                if (readerName.Contains(global::Resources.lg(591282942))) {
                    ProxCardSettingContent proxSettings = new ProxCardSettingContent(readerName, ref this.readerHandle);
                    this.ContentHost.Children.Add(proxSettings);
                    proxSettings.zp.Focus();
                    if (proxSettings.zp.Focus()) {
                        proxSettings.zp.Background = (System.Windows.Media.Brush)this.FindResource(global::Resources.lg(591267874));
                    }
                } else if (readerName.Contains(global::Resources.lg(591272928))) {
                    ReaderSettingsControl readerSettings = new ReaderSettingsControl(readerName, ref this.readerHandle);
                    this.ContentHost.Children.Add(readerSettings);
                    readerSettings.UpdateToolTips(this.helpCursorActive);
                } else if (readerName.Contains(global::Resources.lg(591283340)) || readerName.Contains(global::Resources.lg(591283367))) {
                    this.pageIndex = 1;
                    byte settingMode = 0;
                    ReaderConfig config = default(ReaderConfig);
                    config.ny = this.devicePath;
                    ReaderApi.bq(ref this.readerHandle, ref config, this.accessMode);
                    if ((config.ns & 16u) == 16u || (config.ns & 512u) == 512u || config.nt <= 0) {
                        this.isDfrMode = false;
                        settingMode = 1;
                    } else {
                        this.isDfrMode = true;
                        settingMode = 0;
                    }
                    int index = this.FindFileIndex(this.devicePath);
                    if (index >= 0) {
                        this.pendingEntry.my = this.devicePath;
                        this.dfrReaderSettingControl = new DFRReaderSettingControl(this.readerHandle, this.pendingEntry, settingMode);
                        this.ContentHost.Children.Clear();
                        this.ContentHost.Children.Add(this.dfrReaderSettingControl);
                        this.dfrStatusCode = this.dfrReaderSettingControl.tg[59];
                    }
                } else if (readerName.Contains(global::Resources.lg(591283728))
                        && !readerName.Contains(global::Resources.lg(591277881))
                        && !readerName.Contains(global::Resources.lg(591277764))
                        && !readerName.Contains(global::Resources.lg(591282942))
                        && !readerName.Contains(global::Resources.lg(591272928))
                        && !readerName.Contains(global::Resources.lg(591283737))) {
                    RFIDSettingControl rfidSettings = new RFIDSettingControl(readerName, ref this.readerHandle);
                    this.ContentHost.Children.Add(rfidSettings);
                    rfidSettings.agz.Focus();
                    rfidSettings.agz.Focus();
                    if (rfidSettings.agz.Focus() || rfidSettings.agz.Focus()) {
                        rfidSettings.agz.Background = (System.Windows.Media.Brush)this.FindResource(global::Resources.lg(591267874));
                    }
                    rfidSettings.aht(this.helpCursorActive);
                } else {
                    ContactSettingControl contactSettings = new ContactSettingControl();
                    this.ContentHost.Children.Add(contactSettings);
                }
                Logger.od(global::Resources.lg(591266729), string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591289580), false);
            } catch (System.Exception ex) {
                Logger.od(ex.ToString(), global::Resources.lg(591266707), global::Resources.lg(591289580));
            }
        }
        
        private void ReadAndCompareCard() {
            try {
                Logger.od(string.Empty, string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591289479), true);
                this.ClearDisplay();
                int index = this.FindFileIndex(this.devicePath);
                if (index >= 0) {
                    ReaderConfig config = default(ReaderConfig);
                    config.ny = this.devicePath;
                    ReaderApi.bq(ref this.readerHandle, ref config, this.accessMode);
                    System.Text.StringBuilder readHex = new System.Text.StringBuilder(config.nt * 2);
                    for (int i = 0; i < config.nt; i++) {
                        readHex.AppendFormat(global::Resources.lg(591283714), config.nz[i]);
                    }
                    
                    uint entryKind = this.deviceState.li[index].ek;
                    string entryName = this.deviceState.li[index].el;
                    bool hasSlot1 = entryName.Contains(global::Resources.lg(591279256));
                    bool hasSlot2 = entryName.Contains(global::Resources.lg(591277881));
                    bool hasSlot3 = entryName.Contains(global::Resources.lg(591285143));
                    bool isCurrent =
                        (entryKind != 0u || hasSlot1 || hasSlot2)
                        && ((entryKind != 1u && this.lastSlotKind != 0) || !hasSlot1 || config.nt == this.lastCountForSlot1)
                        && ((entryKind != 1u && this.lastSlotKind != 0) || !hasSlot2 || config.nt == this.lastCountForSlot2)
                        && ((!hasSlot1 && !hasSlot2) || this.deviceState.li[index].ev != null)
                        && (!hasSlot3 || config.nt == this.lastCountForSlot3);
                    
                    if (!isCurrent) {
                        if (hasSlot1) {
                            this.lastCountForSlot1 = config.nt;
                            this.lastSlotKind = 1;
                        }
                        if (hasSlot2 || entryName.Contains(global::Resources.lg(591277764))) {
                            this.lastCountForSlot2 = config.nt;
                            this.lastSlotKind = 2;
                        }
                        if (hasSlot3) {
                            this.lastCountForSlot3 = config.nt;
                        }
                        this.currentTagState.ny = this.devicePath;
                        this.pendingEntry.my = this.devicePath;
                        ReaderApi.bq(ref this.readerHandle, ref this.pendingEntry, this.GetReaderCategory(this.TrimTrailingMarker(this.devicePath)), this.accessMode);
                        this.CopyHeaderToEntry(index);
                        this.CopyTemplateToEntry(index);
                    }
                    
                    System.Text.StringBuilder storedHex = new System.Text.StringBuilder(this.deviceState.li[index].fc.bw * 2);
                    for (int i = 0; i < this.deviceState.li[index].fc.bw; i++) {
                        storedHex.AppendFormat(global::Resources.lg(591283714), this.deviceState.li[index].fc.cd[i]);
                    }
                    
                    if (readHex.ToString().ToUpper() != storedHex.ToString().ToUpper() || readHex.ToString().Length <= 1) {
                        this.currentTagState.ny = this.devicePath;
                        if (this.deviceState.li[index].ek != 0u && this.deviceState.li[index].fc.cc.Contains(global::Resources.lg(591289508))) {
                            ReaderApi.bq(ref this.readerHandle, ref this.currentTagState, this.GetReaderCategory(this.TrimTrailingMarker(this.devicePath)), this.accessMode);
                            this.deviceState.li[index].fc.cg = this.currentTagState.oc;
                            this.deviceState.li[index].fc.cd = this.currentTagState.nz;
                            this.deviceState.li[index].fc.bw = this.currentTagState.nt;
                            this.deviceState.li[index].fc.bz = this.currentTagState.nv;
                            this.deviceState.li[index].fc.bx = this.currentTagState.nu;
                            this.deviceState.li[index].fc.cc = this.currentTagState.ny;
                            this.deviceState.li[index].fc.bv = this.currentTagState.ns;
                            this.deviceState.li[index].fc.cb = this.currentTagState.nx;
                            this.deviceState.li[index].fc.ce = this.currentTagState.oa;
                            this.deviceState.li[index].fc.cf = this.currentTagState.ob;
                            this.deviceState.li[index].fc.ca = this.currentTagState.nw;
                        }
                        this.lastCompareText = readHex.ToString();
                    }
                    
                    System.Windows.Controls.Image tagImage = new System.Windows.Controls.Image();
                    string imagePath = this.ResolvePrimaryPath(this.devicePath.Substring(0, this.devicePath.Length - 2), 1);
                    if (imagePath != null && System.IO.File.Exists(imagePath)) {
                        tagImage.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(imagePath, System.UriKind.RelativeOrAbsolute));
                    }
                    this.DisplayTag(this.deviceState.li[index], tagImage);
                }
                Logger.od(global::Resources.lg(591266729), string.Empty, string.Empty, global::Resources.lg(591265909), global::Resources.lg(591289479), false);
            } catch (System.Exception ex) {
                Logger.od(ex.ToString(), global::Resources.lg(591266707), global::Resources.lg(591289479));
            }
        }
        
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
        
        private void CopyTemplateToEntry(int index) {
            this.deviceState.li[index].fc.cg = this.pendingEntry.np.oc;
            this.deviceState.li[index].fc.cd = this.pendingEntry.np.nz;
            this.deviceState.li[index].fc.bw = this.pendingEntry.np.nt;
            this.deviceState.li[index].fc.bz = this.pendingEntry.np.nv;
            this.deviceState.li[index].fc.bx = this.pendingEntry.np.nu;
            this.deviceState.li[index].fc.cc = this.pendingEntry.np.ny;
            this.deviceState.li[index].fc.bv = this.pendingEntry.np.ns;
            this.deviceState.li[index].fc.cb = this.pendingEntry.np.nx;
            this.deviceState.li[index].fc.ce = this.pendingEntry.np.oa;
            this.deviceState.li[index].fc.cf = this.pendingEntry.np.ob;
            this.deviceState.li[index].fc.ca = this.pendingEntry.np.nw;
        }
        
        private void CopyHeaderToEntry(int index) {
            this.deviceState.li[index].eo = this.pendingEntry.nb;
            this.deviceState.li[index].es = this.pendingEntry.nf;
            this.deviceState.li[index].ek = this.pendingEntry.mx;
            this.deviceState.li[index].ev = this.pendingEntry.ni;
            this.deviceState.li[index].ez = this.pendingEntry.nm;
            this.deviceState.li[index].ey = this.pendingEntry.nl;
            this.deviceState.li[index].eq = this.pendingEntry.nd;
            this.deviceState.li[index].em = this.pendingEntry.mz;
            this.deviceState.li[index].el = this.pendingEntry.my;
            this.deviceState.li[index].et = this.pendingEntry.ng;
            this.deviceState.li[index].eu = this.pendingEntry.nh;
            this.deviceState.li[index].en = this.pendingEntry.na;
            this.deviceState.li[index].er = this.pendingEntry.ne;
            this.deviceState.li[index].ex = this.pendingEntry.nk;
            this.deviceState.li[index].ep = this.pendingEntry.nc;
            this.deviceState.li[index].fa = this.pendingEntry.nn;
            this.deviceState.li[index].ew = this.pendingEntry.nj;
            this.deviceState.li[index].fb = this.pendingEntry.no;
            this.deviceState.li[index].fc.cc = this.pendingEntry.my;
        }
        
    }
}

#pragma warning restore 1591
