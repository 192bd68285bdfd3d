/*
 * Builds the reader information panel in the main window's content area for a selected file entry,
 * and turns packed numeric codes into display text. DisplayTag tests the entry's product name
 * against resource strings and picks one of four panel variants. It fills the panel from the entry
 * and from index-based helpers, then enables or disables controls from the entry's status flags.
 * DescribeAccessBits turns the two halves of the entry's Mode word into text, and
 * DescribeTagAccess and DescribeReaderModel map other codes and model strings to text.
 * ResetDeviceData clears the metadata of the shared deviceState entries. Each method logs a record
 * before and after its work, and logs any exception it catches without rethrowing it.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.InteropServices;
namespace ZendaFen
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public sealed partial class Window1 : Window
    {

        /// <summary>
        /// copy表示データのクリア
        /// </summary>
        private void ResetDeviceData()
        {
            // Everything, including the logging, is inside the try, so a failure anywhere is
            // logged and the method returns normally.
            try
            {
                Logger.Record_Log(String.Empty, String.Empty, String.Empty, Resources.GetString(591265909), Resources.GetString(591285474), true);

                // The count is fixed at 20, so deviceState.Items must hold at least 20 entries.
                // With fewer, indexing throws and the catch below ends the reset partway.
                for (int i = 0; i < 20; i++)
                {
                    // listIsEmpty is read on each pass but never changed in the loop, so either
                    // all 20 entries are cleared or none are.
                    if (listIsEmpty)
                    {
                        deviceState.Items[i].Metadata.DescriptorLength = 0;
                        // A chained assignment: the rightmost 0 is assigned to each field in the
                        // chain.
                        deviceState.Items[i].Metadata.Version = deviceState.Items[i].Metadata.Port = deviceState.Items[i].Metadata.Port = deviceState.Items[i].Metadata.StatusFlags = deviceState.Items[i].Metadata.Model = deviceState.Items[i].Metadata.ScanMode = deviceState.Items[i].Metadata.Protocol = 0;

                        int j = 0;
                        // An existing Descriptor array is zeroed in place and keeps its length.
                        // Only a null one is replaced, with a fresh 36-byte array that starts all
                        // zero.
                        if (deviceState.Items[i].Metadata.Descriptor != null)
                        {
                            for (j = 0; j < deviceState.Items[i].Metadata.Descriptor.Length; j++)
                            {
                                deviceState.Items[i].Metadata.Descriptor[j] = 0;
                            }
                        }
                        else
                        {
                            deviceState.Items[i].Metadata.Descriptor = new byte[36];
                        }

                        // Info follows the same rule as Descriptor, with 16 bytes when it has to
                        // be created.
                        if (deviceState.Items[i].Metadata.Info != null)
                        {
                            for (j = 0; j < deviceState.Items[i].Metadata.Info.Length; j++)
                            {
                                deviceState.Items[i].Metadata.Info[j] = 0;
                            }
                        }
                        else
                        {
                            deviceState.Items[i].Metadata.Info = new byte[16];
                        }

                        // An empty string rather than null, so that code calling Contains on
                        // DeviceName, as DisplayTag does, does not throw after a reset.
                        deviceState.Items[i].Metadata.DeviceName = String.Empty;
                    }
                }

                Logger.Record_Log(Resources.GetString(591266729), String.Empty, String.Empty, String.Empty, Resources.GetString(591285474), false);
            }
            catch (Exception ex)
            {
                // Entries cleared before the failure stay cleared; the rest keep their old values.
                Logger.Record_Log(ex.ToString(), Resources.GetString(591266707), Resources.GetString(591285474));
            }
        }

        /// <summary>
        /// Creates a panel for entry r and adds it to ContentHost, passing logo.Source to each
        /// panel's constructor. The index no, taken from the product name, selects the matching
        /// deviceState entry and is passed to the helpers Constant, ReaderInfo, RFKind and
        /// ParseEntry.
        /// </summary>
        private void DisplayTag(FileEntry r, Image logo)
        {
            string name = r.ProductName;
            // This lookup runs before the try, so an exception from it reaches the caller instead
            // of being logged here.
            int no = FindFileIndex(r.ProductName);
            try
            {
                Logger.Record_Log(Logger.Get_Log(r.Metadata).ToString(), String.Empty, Resources.GetString(591285501) + no, Resources.GetString(591285404) + logo.Source, String.Empty, Resources.GetString(591265909), Resources.GetString(591285426), true);
                // Outer test: the name contains the first token but not the second, or it contains
                // any of five other tokens. A name matching none of these gets the generic panel
                // in the final else branch.
                if ((name.Contains(Resources.GetString(591283728)) && !name.Contains(Resources.GetString(591283737))) ||
                   (name.Contains(Resources.GetString(591283340))) || (name.Contains(Resources.GetString(591283367))) ||
                   (name.Contains(Resources.GetString(591283394))) || (name.Contains(Resources.GetString(591283321))) ||
                   (name.Contains(Resources.GetString(591272928))))
                {
                    // First sub-branch: the name contains any one of ten tokens. These names get
                    // the panel that reads a serial number through ReaderApi.
                    if ((name.Contains(Resources.GetString(591283119))) || (name.Contains(Resources.GetString(591282946))) ||
                       (name.Contains(Resources.GetString(591267613))) || (name.Contains(Resources.GetString(591282714))) ||
                       (name.Contains(Resources.GetString(591282794))) || (name.Contains(Resources.GetString(591283420))) ||
                       (name.Contains(Resources.GetString(591283708))) || (name.Contains(Resources.GetString(591283625))) ||
                       (name.Contains(Resources.GetString(591283747))) || (name.Contains(Resources.GetString(591267588))))
                    {
                        // HF_EnableSetting is called both here and after the panel is added to
                        // ContentHost, each time with the current helpCursorActive.
                        TORTENIXCardMan5x21_CLContent readerView = new TORTENIXCardMan5x21_CLContent(logo.Source);
                        readerView.HF_EnableSetting(helpCursorActive);
                        CardDataBinder UnS = new CardDataBinder();

                        IntPtr SerialPtr;
                        UInt32 ret;
                        // One token selects the DLfc_ variant with a 1500-byte unmanaged buffer;
                        // all other names use dl_ with 800 bytes. Both calls take readerHandle by
                        // ref, and the buffer pointer then goes to CardDataBinder together with
                        // registerSettings.
                        if ((name.Contains(Resources.GetString(591267613))))
                        {
                            SerialPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(1500);
                            ret = ReaderApi.DLfc_ReaderGetSerialNumber(ref readerHandle, name, SerialPtr, accessMode);
                            UnS.st_copy_Serial(ref SerialPtr, registerSettings);
                            UnS.st_copy_View(readerView, registerSettings);
                        }
                        else
                        {
                            SerialPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(800);
                            ret = ReaderApi.dl_ReaderGetSerialNumber(ref readerHandle, name, SerialPtr, accessMode);
                            UnS.st_copy_Serial(ref SerialPtr, registerSettings);
                            UnS.st_copy_Serial(readerView, registerSettings);
                        }

                        // This text can be replaced by the not-available message below when
                        // PrimaryValue is zero, so this assignment must come first.
                        readerView.READER.Text = Constant(no);

                        string FWver;
                        string LCver; ;
                        string PLATFRMver;
                        // ParseEntry returns three version strings through out parameters, and
                        // these go straight into the three version labels.
                        int iRet = ParseEntry(no, out FWver, out LCver, out PLATFRMver);

                        readerView.PLATFRMver.Content = PLATFRMver;
                        readerView.LCver.Content = LCver;
                        readerView.FWver.Content = FWver;
                        readerView.READERINFO.Text = ReaderInfo(no);
                        readerView.RFKIND.Text = RFKind(no);
                        readerView.TIME.Content = r.Build;

                        // Mode packs two 16-bit values. For example, Mode 0x00400005 gives
                        // wSystemSetting 5 and wExpRate 0x40 = 64. DescribeAccessBits then chooses
                        // the text from the 64.
                        uint wSystemSetting = (r.Mode & 65535);
                        uint wExpRate = (r.Mode >> 16) & 65535;
                        readerView.SCANSPEED.Text = this.DescribeAccessBits(wSystemSetting, wExpRate);

                        // A zero value overrides the text set from the helpers with the
                        // not-available message.
                        if (r.PrimaryValue == 0)
                        {
                            readerView.READER.Text = MessageText.NOT_AVAILABLE();
                        }
                        if (r.SecondaryValue == 0)
                        {
                            readerView.READERINFO.Text = MessageText.NOT_AVAILABLE();
                        }
                        // Both bit 0x20 and bit 0x02 must be set. A flags value of 0x20 alone
                        // gives 0x20 & 0x22 = 0x20, so the controls are disabled.
                        if ((r.Metadata.StatusFlags & 0x22) == 0x22)
                        {
                            this.ShowAntennaInfo(readerView, r.Metadata.Port, r.Metadata.Model, no);
                            this.EnablePanelControls(readerView, true);
                        }
                        else
                        {
                            this.EnablePanelControls(readerView, false);
                        }

                        // ResetPanelState runs both before and after the panel is added to
                        // ContentHost.
                        this.ResetPanelState(readerView);
                        // The handler is attached before SelectedIndex is restored. If
                        // lastSelectedIndex changes the selection, WPF raises SelectionChanged and
                        // OnTabChanged runs at once.
                        readerView.SCANMODE.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnTabChanged);
                        readerView.SCANMODE.SelectedIndex = lastSelectedIndex;
                        // Unlike the second sub-branch, this branch adds the panel without
                        // clearing ContentHost first.
                        ContentHost.Children.Add(readerView);
                        readerView.HF_EnableSetting(helpCursorActive);

                        this.ResetPanelState(readerView);
                    }
                    else
                    {
                        // Second sub-branch: four of the tokens from the outer test. This panel
                        // receives the name in its constructor and shows the tag's UID and IC
                        // fields.
                        if ((name.Contains(Resources.GetString(591283340))) || (name.Contains(Resources.GetString(591283367))) ||
                           (name.Contains(Resources.GetString(591283394))) || (name.Contains(Resources.GetString(591283321))))
                        {
                            int i = 0;
                            ReaderControl_ELBETO_5127_CK_CL UcCopy = new ReaderControl_ELBETO_5127_CK_CL(logo.Source, name);
                            // The host is cleared and the panel added before any field is filled.
                            // If a later step throws, the partly filled panel stays on screen.
                            ContentHost.Children.Clear();
                            ContentHost.Children.Add(UcCopy);
                            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(Resources.GetString(591285321));
                            UcCopy.stbMODEL.Text = Constant(no);
                            // The r.iUIDSizeMaX, iUIDSize, iUID, iIC, iIC_S and iIC_M arrays are
                            // read as length-prefixed. Element 0 holds the count and elements 1 to
                            // count hold the values. In each loop, zero values are skipped.
                            string stoUIDSizeMAX = string.Empty; int len = 0;
                            for (len = 1; len < r.iUIDSizeMaX[0] + 1; len++)
                            {
                                i = r.iUIDSizeMaX[len];

                                if (i == 0)
                                {
                                    continue;
                                }
                                // For the first two tokens each value is appended as the character
                                // with that code. Otherwise it is appended as a decimal number:
                                // values up to 9 get a resource prefix first, and a separator
                                // follows each value except the one at position count. For
                                // example, values 5 and 12 give prefix, "5", separator, "12".
                                if (name.Contains(Resources.GetString(591283340)) || name.Contains(Resources.GetString(591283367)))
                                {
                                    stoUIDSizeMAX = stoUIDSizeMAX + (char)r.iUIDSizeMaX[len];
                                }
                                else
                                {
                                    if (r.iUIDSizeMaX[len] <= 9)
                                    {
                                        stoUIDSizeMAX += Resources.GetString(591267969);
                                    }
                                    stoUIDSizeMAX += r.iUIDSizeMaX[len].ToString();
                                    if (len >= r.iUIDSizeMaX[0])
                                    {
                                        continue;
                                    }
                                    stoUIDSizeMAX += Resources.GetString(591285333);
                                }
                            }
                            // An empty result becomes a placeholder resource string. Every field
                            // below uses the same placeholder, and the UID check that enables the
                            // panel compares against it.
                            if (stoUIDSizeMAX == string.Empty)
                            {
                                stoUIDSizeMAX = Resources.GetString(591285341);
                            }
                            UcCopy.stbUIDSIZEMAX.Text = stoUIDSizeMAX;

                            string stoUIDSize = string.Empty;
                            for (len = 1; len < r.iUIDSize[0] + 1; len++)
                            {
                                i = r.iUIDSize[len];
                                if (i == 0)
                                {
                                    continue;
                                }
                                // Each value is split into its high and low nibble, written as
                                // decimal numbers with a separator between them. For example, 0x4A
                                // (74) gives "4", separator, "10". Successive values are joined
                                // with no separator.
                                stoUIDSize = stoUIDSize + (i / 16);
                                stoUIDSize += Resources.GetString(591285333);
                                stoUIDSize = stoUIDSize + (i % 16);
                            }
                            if (stoUIDSize == string.Empty)
                            {
                                stoUIDSize = Resources.GetString(591285341);
                            }
                            UcCopy.stbUIDSIZE.Text = stoUIDSize;

                            string stoUID = string.Empty;
                            for (len = 1; len < r.iUID[0] + 1; len++)
                            {
                                i = r.iUID[len];
                                if (i == 0)
                                {
                                    continue;
                                }
                                // UID values are appended as characters with those codes.
                                stoUID = stoUID + (char)r.iUID[len];
                            }
                            if (stoUID == string.Empty)
                            {
                                stoUID = Resources.GetString(591285341);
                            }
                            UcCopy.stbUID.Text = stoUID;

                            string stoIC = string.Empty;
                            string ah = string.Empty;
                            string al = string.Empty;
                            for (len = 1; len < r.iIC[0] + 1; len++)
                            {
                                i = r.iIC[len];
                                if (i == 0)
                                {
                                    continue;
                                }
                                // The high and low nibbles go through Hex.ConvertToHex one at a
                                // time and are joined into one pair per value; 0xA3 passes 10 and
                                // then 3. ah and al are cleared after each value, so each call
                                // sees a single nibble.
                                ah = ah + (i / 16);
                                ah = Hex.ConvertToHex(ah);
                                al = al + (i % 16);
                                al = Hex.ConvertToHex(al);
                                stoIC = stoIC + ah + al;
                                ah = string.Empty;
                                al = string.Empty;
                            }
                            if (stoIC == string.Empty)
                            {
                                stoIC = Resources.GetString(591285341);
                            }
                            UcCopy.IC.Content = stoIC;

                            string stoIC_S = string.Empty;
                            string stoIC_S_H = string.Empty;
                            string stoIC_S_L = string.Empty;

                            for (len = 1; len < r.iIC_S[0] + 1; len++)
                            {
                                i = r.iIC_S[len];
                                if (i == 0)
                                {
                                    continue;
                                }
                                stoIC_S_H = stoIC_S_H + (i / 16);
                                stoIC_S_H = Hex.ConvertToHex(stoIC_S_H);
                                stoIC_S_L = stoIC_S_L + (i % 16);
                                stoIC_S_L = Hex.ConvertToHex(stoIC_S_L);
                                // Same nibble pairs as the IC field, but a separator follows each
                                // pair except the one at position count.
                                if (len == r.iIC_S[0])
                                {
                                    stoIC_S = stoIC_S + stoIC_S_H + stoIC_S_L;
                                }
                                else
                                {
                                    stoIC_S = stoIC_S + stoIC_S_H + stoIC_S_L + Resources.GetString(591285333);
                                }
                                stoIC_S_H = string.Empty;
                                stoIC_S_L = string.Empty;
                            }
                            if (stoIC_S == string.Empty)
                            {
                                stoIC_S = Resources.GetString(591285341);
                            }
                            UcCopy.IC_S.Text = stoIC_S;

                            // The nibble variables are shared with the IC_S loop and must be
                            // cleared before reuse. The output has no separators, as for IC.
                            string stoIC_M = string.Empty;
                            stoIC_S_H = string.Empty;
                            stoIC_S_L = string.Empty;
                            for (len = 1; len < r.iIC_M[0] + 1; len++)
                            {
                                i = r.iIC_M[len];
                                if (i == 0)
                                {
                                    continue;
                                }
                                stoIC_S_H = stoIC_S_H + (i / 16);
                                stoIC_S_H = Hex.ConvertToHex(stoIC_S_H);
                                stoIC_S_L = stoIC_S_L + (i % 16);
                                stoIC_S_L = Hex.ConvertToHex(stoIC_S_L);
                                stoIC_M = stoIC_M + stoIC_S_H + stoIC_S_L;
                                stoIC_S_H = string.Empty;
                                stoIC_S_L = string.Empty;
                            }
                            if (stoIC_M == string.Empty)
                            {
                                stoIC_M = Resources.GetString(591285341);
                            }
                            UcCopy.IC_M.Text = stoIC_M;

                            uint wSystemSetting = (r.Mode & 65535);
                            uint wExpRate = (r.Mode >> 16) & 65535;
                            // This branch shows a fixed resource string for the scan speed instead
                            // of decoding Mode.
                            UcCopy.SCANSPEED.Text = Resources.GetString(591285351);
                            // The panel is enabled when both flag bits are set, or when a UID was
                            // read even though the flags say otherwise.
                            if (((r.Metadata.StatusFlags & 0x22) == 0x22) || stoUID != Resources.GetString(591285341))
                            {
                                this.ShowAntennaInfo(UcCopy, r.Metadata.Port, r.Metadata.Model, no);
                                this.EnablePanelControls(UcCopy, true);
                                // A new antenna view replaces whatever the panel's rfid host held,
                                // and its info text starts empty.
                                RFIDAntenna rfid = new RFIDAntenna();
                                CardDataBinder UnS = new CardDataBinder();
                                UcCopy.rfid.Children.Clear();
                                UcCopy.rfid.Children.Add(rfid);
                                rfid.st_RFIDInfo.Text = string.Empty;
                                // Data is copied from Metadata only when DeviceName contains
                                // neither of two tokens. DescribeTagAccess tests the same two
                                // tokens against its FW argument.
                                if (!(r.Metadata.DeviceName.Contains(Resources.GetString(591277881)) || r.Metadata.DeviceName.Contains(Resources.GetString(591277764))))
                                {
                                    UnS.st_copy_UConly(UcCopy, r.Metadata);
                                }
                            }
                            else
                            {
                                this.EnablePanelControls(UcCopy, false);
                                // MemoryDump must have at least one element here, or indexing
                                // throws and the outer catch logs it. The not-supported view is
                                // shown only when the first byte is 0x0B.
                                if (r.Metadata.MemoryDump[0] == (byte)0x0B)
                                {
                                    RFIDAntenna rfid = new RFIDAntenna();
                                    UcCopy.rfid.Children.Clear();
                                    UcCopy.rfid.Children.Add(rfid);
                                    rfid.st_RFIDInfo.Text = MessageText.NOT_SUPPORT();
                                }
                            }
                        }
                        else
                        {
                            // Third sub-branch: the remaining names from the outer test get the CL
                            // panel.
                            CLreaderContent readerView = new CLreaderContent(logo.Source);
                            readerView.HF_EnableSetting(helpCursorActive);

                            // The last two characters of the name are dropped before the check; a
                            // name shorter than two characters makes Substring throw. When the
                            // check returns true, every field keeps the panel's defaults and only
                            // the enabling below runs.
                            if (!NeedsNoClProcessing(name.Substring(0, name.Length - 2)))
                            {
                                // For this token, an identifier is taken from the tag data instead
                                // of the version helpers, and the firmware fields show
                                // not-available.
                                if (name.Contains(Resources.GetString(591282768)))
                                {
                                    // Encoding.Unicode reads r.iIC as UTF-16, with each two bytes
                                    // forming one character. It is then cut to iUIDSizeMaX[0]
                                    // characters: 8 bytes give 4 characters, and a count of 3
                                    // keeps the first 3. A count larger than the decoded length
                                    // makes Substring throw.
                                    string id = System.Text.Encoding.Unicode.GetString(r.iIC);
                                    readerView.PLATFRM_H.Content = Resources.GetString(591285341);

                                    id = id.Substring(0, (int)r.iUIDSizeMaX[0]);

                                    if (id == string.Empty || id == null)
                                    {
                                        readerView.PLATFRM_L.Content = Resources.GetString(591285341);
                                    }
                                    else
                                    {
                                        readerView.PLATFRM_L.Content = id;
                                    }

                                    readerView.LC_H.Content = Resources.GetString(591285341);
                                    readerView.LC_L.Content = Resources.GetString(591285341);
                                    readerView.FW_H.Text = MessageText.NOT_AVAILABLE();
                                    readerView.FW_L.Text = MessageText.NOT_AVAILABLE();
                                    // Three values are formatted with a resource format string and
                                    // joined with the separator. When the result differs from a
                                    // resource string, it is shown and r.PrimaryValue is set to
                                    // 123.
                                    string UID = r.Values[0].ToString(Resources.GetString(591285361)) + Resources.GetString(591285333) + r.Values[1].ToString(Resources.GetString(591285361)) + Resources.GetString(591285333) + r.Values[2].ToString(Resources.GetString(591285361));
                                    if (UID != Resources.GetString(591285370))
                                    {
                                        readerView.ID.Text = UID;
                                        r.PrimaryValue = 123;
                                    }
                                }
                                else
                                {
                                    // For all other names, the labels are filled from the entry's
                                    // Build and from the index-based helpers, as in the first
                                    // sub-branch but placed into different labels.
                                    readerView.PLATFRM_H.Content = r.Build;
                                    readerView.ID.Text = Constant(no);
                                    string FWver;
                                    string LCver;
                                    string PLATFRMver;
                                    int iRet = ParseEntry(no, out FWver, out LCver, out PLATFRMver);

                                    readerView.LC_H.Content = PLATFRMver;
                                    readerView.LC_L.Content = LCver;
                                    readerView.PLATFRM_L.Content = FWver;
                                    readerView.FW_H.Text = ReaderInfo(no);
                                    readerView.RFKIND.Text = RFKind(no);
                                }

                                // The Mode word is split into halves as in the first sub-branch,
                                // and the text goes to the TIME label here.
                                uint wSystemSetting = (r.Mode & 65535);
                                uint wExpRate = (r.Mode >> 16) & 65535;
                                readerView.TIME.Text = DescribeAccessBits(wSystemSetting, wExpRate);
                                // These not-available overrides read deviceState.Items[no] rather
                                // than r.
                                if (deviceState.Items[no].PrimaryValue == 0)
                                {
                                    readerView.ID.Text = MessageText.NOT_AVAILABLE();
                                }
                                if (deviceState.Items[no].SecondaryValue == 0)
                                {
                                    readerView.FW_H.Text = MessageText.NOT_AVAILABLE();
                                }
                            }
                            if ((r.Metadata.StatusFlags & 0x22) == 0x22)
                            {
                                this.ShowAntennaInfo(readerView, r.Metadata.Port, r.Metadata.Model, no);
                                this.EnablePanelControls(readerView, true);
                            }
                            else
                            {
                                this.EnablePanelControls(readerView, false);
                            }
                            // Order here: reset, refresh, and set the device type from devicePath
                            // before the handler is attached and the panel added. Unlike the first
                            // sub-branch, no saved selection index is restored.
                            this.ResetPanelState(readerView);
                            this.RefreshPanel(readerView);
                            this.ChangeFR_Type(readerView, devicePath);
                            readerView.SCANMODE.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnTabChanged);
                            ContentHost.Children.Add(readerView);
                            readerView.HF_EnableSetting(helpCursorActive);
                        }
                    }
                }
                else
                {
                    // The generic panel, for names that match none of the tokens in the outer
                    // test.
                    ReaderContentControl readerView = new ReaderContentControl(logo.Source);
                    readerView.HF_EnableSetting(helpCursorActive);

                    // This branch checks devicePath, not the product name, with its last two
                    // characters removed.
                    if (!NeedsNoClProcessing(devicePath.Substring(0, devicePath.Length - 2)))
                    {
                        readerView.Display_response_speed.Text = Constant(no);
                        readerView.Display_TimerValue_Function.Text = ReaderInfo(no);
                        if (deviceState.Items[no].PrimaryValue == 0)
                        {
                            readerView.Display_response_speed.Text = MessageText.NOT_AVAILABLE();
                        }
                        if (deviceState.Items[no].SecondaryValue == 0)
                        {
                            readerView.Display_TimerValue_Function.Text = MessageText.NOT_AVAILABLE();
                        }
                        readerView.Display_Reader_Name.Content = r.Build;
                        readerView.Display_rf_kind.Text = RFKind(no);
                        // The low half of the Mode word comes from r.Mode and the high half from
                        // deviceState.Items[no].Mode.
                        uint wSystemSetting = (r.Mode & 65535);
                        uint wExpRate = (deviceState.Items[no].Mode >> 16) & 65535;
                        readerView.Display_platform_version.Text = DescribeAccessBits(wSystemSetting, wExpRate);
                        readerView.st_number.Text = r.SerialNumber;
                    }

                    // This panel is added to ContentHost before its controls are enabled or
                    // disabled, unlike the CL panels.
                    ContentHost.Children.Add(readerView);

                    // With both flag bits set, the antenna info is shown and the mode controls are
                    // enabled one by one, with black text.
                    if ((r.Metadata.StatusFlags & 0x22) == 0x22)
                    {
                        this.ShowAntennaInfo(readerView, r.Metadata.Port, r.Metadata.Model, no);
                        readerView.AE_OFF.IsEnabled = true;
                        readerView.AE_RSSI.IsEnabled = true;
                        readerView.AUTO.IsEnabled = true;
                        readerView.BAG.IsEnabled = true;
                        readerView.MANUAL_1.IsEnabled = true;
                        readerView.MANUAL_2.IsEnabled = true;
                        readerView.MANUAL_3.IsEnabled = true;
                        readerView.AE_RSSI.Foreground = System.Windows.Media.Brushes.Black;
                        readerView.AUTO.Foreground = System.Windows.Media.Brushes.Black;
                        readerView.BAG.Foreground = System.Windows.Media.Brushes.Black;
                        readerView.MANUAL_1.Foreground = System.Windows.Media.Brushes.Black;
                        readerView.MANUAL_2.Foreground = System.Windows.Media.Brushes.Black;
                        readerView.MANUAL_3.Foreground = System.Windows.Media.Brushes.Black;
                        readerView.HF_EnableSetting(helpCursorActive);
                    }
                    else
                    {
                        this.EnablePanelControls(readerView, false);
                        this.ResetPanelState(readerView);
                    }
                    this.ChangeFR_Type(readerView, devicePath);
                    this.ResetPanelState(readerView);
                }
                Logger.Record_Log(Resources.GetString(591266729), String.Empty, String.Empty, Resources.GetString(591265909), Resources.GetString(591285426), false);
            }
            catch (Exception ex)
            {
                // Any failure, including one from a helper, is logged here. A panel already added
                // to ContentHost stays there.
                Logger.Record_Log(ex.ToString(), Resources.GetString(591266707), Resources.GetString(591285426));
            }
        }
        /// <summary>
        /// i carries the low half of the Mode word and stoIC the high half; only stoIC selects the
        /// case. (3, 1) gives the first resource string followed by "3", and (0, 1) gives that
        /// string alone. 32 and 64 each give a fixed string, and any other value gives
        /// not-available.
        /// </summary>
        private string DescribeAccessBits(UInt32 i, uint stoIC)
        {
            string @string;
            try
            {
                Logger.Record_Log(Resources.GetString(591285257) + i.ToString(), Resources.GetString(591285280) + stoIC.ToString(), string.Empty, Resources.GetString(591265909), Resources.GetString(591285309), true);
                uint num = stoIC;
                if (num == 1u)
                {
                    if (i != 0u)
                    {
                        @string = Resources.GetString(591286223) + i.ToString();
                    }
                    else
                    {
                        @string = Resources.GetString(591286223);
                    }
                }
                else if (num != 32u)
                {
                    if (num != 64u)
                    {
                        @string = MessageText.NOT_AVAILABLE();
                    }
                    else
                    {
                        @string = Resources.GetString(591286233);
                    }
                }
                else
                {
                    @string = Resources.GetString(591285351);
                }
                Logger.Record_Log(Resources.GetString(591286246) + @string, string.Empty, string.Empty, Resources.GetString(591265909), Resources.GetString(591285309), false);
            }
            catch (Exception ex)
            {
                Logger.Record_Log(ex.ToString(), Resources.GetString(591266707), Resources.GetString(591285309));
                Logger.Record_Log(Resources.GetString(591286266), String.Empty, string.Empty, Resources.GetString(591265909), Resources.GetString(591285309), false);
                // On an exception the caller receives an empty string, not null.
                @string = string.Empty;
            }
            return @string;
        }
        /// <summary>
        /// Returns four display strings. Elements 0 and 1 describe one setting, and elements 2 and
        /// 3 are taken from i and stoUID, or from bytes of i. The FW text chooses between three
        /// decoding schemes.
        /// </summary>
        private string[] DescribeTagAccess(UInt32 i, uint stoIC, string FW, uint stoUID)
        {
            string[] array = new string[4];
            try
            {
                Logger.Record_Log(Resources.GetString(591286162) + i.ToString(), Resources.GetString(591286182) + stoIC.ToString(), Resources.GetString(591284864) + FW, Resources.GetString(591286207) + stoUID.ToString(), string.Empty, Resources.GetString(591265909), Resources.GetString(591286102), true);
                // i is split into bytes: num is bits 16–23, num2 bits 8–15 and num3 bits 0–7. For
                // example, 0x00050201 gives num 5, num2 2 and num3 1. Only the final else branch
                // uses these bytes.
                uint num = (i & 16711680u) >> 16;
                uint num2 = (i & 65280u) >> 8;
                uint num3 = i & 255u;
                if (FW.Contains(Resources.GetString(591285190)))
                {
                    // stoIC values 0 to 11 select a pair of strings. Cases 4 and 8 use the same
                    // string for both elements, and 64 leaves element 1 empty. Any other value
                    // gives not-available in element 1.
                    switch (stoIC)
                    {
                        case 0u:
                            array[0] = Resources.GetString(591286127);
                            array[1] = MessageText.NOT_AVAILABLE();
                            break;
                        case 1u:
                            array[0] = Resources.GetString(591286138);
                            array[1] = Resources.GetString(591286027);
                            break;
                        case 2u:
                            array[0] = Resources.GetString(591286138);
                            array[1] = Resources.GetString(591286040);
                            break;
                        case 3u:
                            array[0] = Resources.GetString(591286138);
                            array[1] = Resources.GetString(591286053);
                            break;
                        case 4u:
                            array[0] = Resources.GetString(591286127);
                            array[1] = Resources.GetString(591286127);
                            break;
                        case 5u:
                            array[0] = Resources.GetString(591286066);
                            array[1] = Resources.GetString(591286027);
                            break;
                        case 6u:
                            array[0] = Resources.GetString(591286066);
                            array[1] = Resources.GetString(591286040);
                            break;
                        case 7u:
                            array[0] = Resources.GetString(591286066);
                            array[1] = Resources.GetString(591286053);
                            break;
                        case 8u:
                            array[0] = Resources.GetString(591286127);
                            array[1] = Resources.GetString(591286127);
                            break;
                        case 9u:
                            array[0] = Resources.GetString(591285955);
                            array[1] = Resources.GetString(591286027);
                            break;
                        case 10u:
                            array[0] = Resources.GetString(591285955);
                            array[1] = Resources.GetString(591286040);
                            break;
                        case 11u:
                            array[0] = Resources.GetString(591285955);
                            array[1] = Resources.GetString(591286053);
                            break;
                        case 64u:
                            array[1] = string.Empty;
                            array[0] = Resources.GetString(591285971);
                            break;
                        default:
                            array[0] = Resources.GetString(591286127);
                            array[1] = MessageText.NOT_AVAILABLE();
                            break;
                    }
                    // Which table applies to stoUID depends on which token the text chosen for
                    // array[0] contains. Values outside a table leave array[3] null here.
                    if (array[0].Contains(Resources.GetString(591285986)))
                    {
                        switch (stoUID)
                        {
                            case 0u:
                                array[3] = Resources.GetString(591285998);
                                break;
                            case 1u:
                                array[3] = Resources.GetString(591286015);
                                break;
                            case 2u:
                                array[3] = Resources.GetString(591285904);
                                break;
                            case 3u:
                                array[3] = Resources.GetString(591285921);
                                break;
                        }
                    }
                    else if (array[0].Contains(Resources.GetString(591285938)))
                    {
                        switch (stoUID)
                        {
                            case 0u:
                                array[3] = Resources.GetString(591285950);
                                break;
                            case 1u:
                                array[3] = Resources.GetString(591285840);
                                break;
                            case 2u:
                            case 3u:
                                array[3] = MessageText.NOT_AVAILABLE();
                                break;
                        }
                    }
                    else if (array[0].Contains(Resources.GetString(591285859)))
                    {
                        if (stoUID <= 3u)
                        {
                            array[3] = MessageText.NOT_AVAILABLE();
                        }
                    }
                    // The same tables as for stoUID, but indexed by the whole of i, not by one of
                    // its bytes.
                    if (array[0].Contains(Resources.GetString(591285986)))
                    {
                        switch (i)
                        {
                            case 0u:
                                array[2] = Resources.GetString(591285998);
                                break;
                            case 1u:
                                array[2] = Resources.GetString(591286015);
                                break;
                            case 2u:
                                array[2] = Resources.GetString(591285904);
                                break;
                            case 3u:
                                array[2] = Resources.GetString(591285921);
                                break;
                        }
                    }
                    else if (array[0].Contains(Resources.GetString(591285938)))
                    {
                        switch (i)
                        {
                            case 0u:
                                array[2] = Resources.GetString(591285950);
                                break;
                            case 1u:
                                array[2] = Resources.GetString(591285840);
                                break;
                            case 2u:
                            case 3u:
                                array[2] = MessageText.NOT_AVAILABLE();
                                break;
                        }
                    }
                    else if (array[0].Contains(Resources.GetString(591285859)))
                    {
                        if (i <= 3u)
                        {
                            array[2] = MessageText.NOT_AVAILABLE();
                        }
                    }
                    // Any element left null by the tables above is filled with not-available. This
                    // keeps every element non-null for the log line.
                    if (array[3] == null || array[2] == null)
                    {
                        array[2] ??= MessageText.NOT_AVAILABLE();
                        array[3] ??= MessageText.NOT_AVAILABLE();
                    }
                }
                else if (FW.Contains(Resources.GetString(591277881)) || FW.Contains(Resources.GetString(591277764)))
                {
                    // For these two firmware tokens, the first two elements are always the
                    // placeholder. i and stoUID values 0 to 4 share one table, and any other value
                    // becomes not-available.
                    array[0] = Resources.GetString(591285341);
                    array[1] = Resources.GetString(591285341);
                    switch (i)
                    {
                        case 0u:
                            array[2] = Resources.GetString(591285998);
                            break;
                        case 1u:
                            array[2] = Resources.GetString(591286015);
                            break;
                        case 2u:
                            array[2] = Resources.GetString(591285904);
                            break;
                        case 3u:
                            array[2] = Resources.GetString(591285921);
                            break;
                        case 4u:
                            array[2] = Resources.GetString(591285840);
                            break;
                    }
                    switch (stoUID)
                    {
                        case 0u:
                            array[3] = Resources.GetString(591285998);
                            break;
                        case 1u:
                            array[3] = Resources.GetString(591286015);
                            break;
                        case 2u:
                            array[3] = Resources.GetString(591285904);
                            break;
                        case 3u:
                            array[3] = Resources.GetString(591285921);
                            break;
                        case 4u:
                            array[3] = Resources.GetString(591285840);
                            break;
                    }
                    if (array[3] == null || array[2] == null)
                    {
                        array[2] ??= MessageText.NOT_AVAILABLE();
                        array[3] ??= MessageText.NOT_AVAILABLE();
                    }
                }
                else
                {
                    // When bits 16–23 are below 9, the low byte selects array[2] and the middle
                    // byte selects array[3], from values 0 to 3. From 9 upward, the middle byte
                    // alone sets both elements. With 0x00050201, array[2] comes from 1 and
                    // array[3] from 2.
                    if (num < 9u)
                    {
                        switch (num3)
                        {
                            case 0u:
                                array[2] = Resources.GetString(591266740);
                                break;
                            case 1u:
                                array[2] = Resources.GetString(591266627);
                                break;
                            case 2u:
                                array[2] = Resources.GetString(591266642);
                                break;
                            case 3u:
                                array[2] = Resources.GetString(591266657);
                                break;
                            default:
                                array[2] = MessageText.NOT_AVAILABLE();
                                break;
                        }
                        switch (num2)
                        {
                            case 0u:
                                array[3] = Resources.GetString(591266740);
                                break;
                            case 1u:
                                array[3] = Resources.GetString(591266627);
                                break;
                            case 2u:
                                array[3] = Resources.GetString(591266642);
                                break;
                            case 3u:
                                array[3] = Resources.GetString(591266657);
                                break;
                            default:
                                array[3] = MessageText.NOT_AVAILABLE();
                                break;
                        }
                    }
                    else
                    {
                        switch (num2)
                        {
                            case 0u:
                                array[2] = Resources.GetString(591285870);
                                array[3] = Resources.GetString(591285870);
                                break;
                            case 1u:
                                array[2] = Resources.GetString(591285886);
                                array[3] = Resources.GetString(591285886);
                                break;
                            default:
                                array[2] = MessageText.NOT_AVAILABLE();
                                array[3] = MessageText.NOT_AVAILABLE();
                                break;
                        }
                    }
                    // Bits 16–23 select the pair for elements 0 and 1, with values 0 to 11. With
                    // 0x00050201, num 5 selects the second group's first pair.
                    switch (num)
                    {
                        case 0u:
                            array[0] = Resources.GetString(591286127);
                            array[1] = MessageText.NOT_AVAILABLE();
                            break;
                        case 1u:
                            array[0] = Resources.GetString(591286138);
                            array[1] = Resources.GetString(591286027);
                            break;
                        case 2u:
                            array[0] = Resources.GetString(591286138);
                            array[1] = Resources.GetString(591286040);
                            break;
                        case 3u:
                            array[0] = Resources.GetString(591286138);
                            array[1] = Resources.GetString(591286053);
                            break;
                        case 4u:
                            array[0] = Resources.GetString(591286138);
                            array[1] = Resources.GetString(591286127);
                            break;
                        case 5u:
                            array[0] = Resources.GetString(591286066);
                            array[1] = Resources.GetString(591286027);
                            break;
                        case 6u:
                            array[0] = Resources.GetString(591286066);
                            array[1] = Resources.GetString(591286040);
                            break;
                        case 7u:
                            array[0] = Resources.GetString(591286066);
                            array[1] = Resources.GetString(591286053);
                            break;
                        case 8u:
                            array[0] = Resources.GetString(591286066);
                            array[1] = Resources.GetString(591286127);
                            break;
                        case 9u:
                            array[0] = Resources.GetString(591285955);
                            array[1] = Resources.GetString(591286027);
                            break;
                        case 10u:
                            array[0] = Resources.GetString(591285955);
                            array[1] = Resources.GetString(591286040);
                            break;
                        case 11u:
                            array[0] = Resources.GetString(591285955);
                            array[1] = Resources.GetString(591286053);
                            break;
                        default:
                            array[0] = MessageText.NOT_AVAILABLE();
                            array[1] = MessageText.NOT_AVAILABLE();
                            break;
                    }
                }
                Logger.Record_Log(Resources.GetString(591285775) + array[0].ToString() + Resources.GetString(591285794) + array[1].ToString() + Resources.GetString(591285794) + array[2].ToString() + Resources.GetString(591285794) + array[3].ToString(), string.Empty, string.Empty, Resources.GetString(591265909), Resources.GetString(591286102), false);
            }
            catch (Exception ex)
            {
                // After an exception, the array is still returned, and elements not yet set are
                // null.
                Logger.Record_Log(ex.ToString(), Resources.GetString(591266707), Resources.GetString(591286102));
            }
            return array;
        }

        /// <summary>
        /// Removes trailing spaces only, upper-cases with the current culture, and compares against
        /// three resource strings. For example, "abc  " becomes "ABC" before the comparison. With
        /// no match, or after an exception such as a null argument reaching TrimEnd, the method
        /// returns an empty string.
        /// </summary>
        private string DescribeReaderModel(string st)
        {
            string @string = string.Empty;
            try
            {
                Logger.Record_Log(Resources.GetString(591284755) + st, String.Empty, string.Empty, Resources.GetString(591265909), Resources.GetString(591285804), true);
                string str = st;

                char[] chs = { ' ' };
                st = str.TrimEnd(chs);
                if (st.ToUpper() == Resources.GetString(591286732))
                {
                    @string = Resources.GetString(591286756);
                }
                else if (st.ToUpper() == Resources.GetString(591286766))
                {
                    @string = Resources.GetString(591286662);
                }
                else if (st.ToUpper() == Resources.GetString(591286673))
                {
                    @string = Resources.GetString(591286697);
                }
                Logger.Record_Log(Resources.GetString(591286708) + @string, String.Empty, string.Empty, Resources.GetString(591265909), Resources.GetString(591285804), false);
            }
            catch (Exception ex)
            {
                Logger.Record_Log(ex.ToString(), Resources.GetString(591266707), Resources.GetString(591285804));
            }
            return @string;
        }
    }
}
