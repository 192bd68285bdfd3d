/*
 * Turns device codes into four display strings, maps status text to labels, and reads an XML file
 * beside the executable, decoding its entries through ByteCodec with the shared decodeKey.
 * LoadSettingsTable rebuilds detailTable and appends to keyLog, and AddResultTab rebuilds
 * listLines and adds a tab built from platformKeyMap. When LoadSettingsTable fails it passes the
 * exception to HandleFailure, which disposes aTimer, shows a message box and shuts the application
 * down. The two Refresh methods scan catalog items to enable buttons at fixed child positions of
 * ButtonGrid. Every method opens with a Logger.Write call whose last argument is true and logs
 * caught exceptions instead of rethrowing them; most also log on the way out with a final false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
namespace App.Options
{
	public sealed partial class MainWindow : Window
	{
        /// <summary>
        /// Returns four strings: slots 0 and 1 come from mode or from the high byte of code, and
        /// slots 2 and 3 come from code and subCode or from the low and middle bytes of code.
        /// deviceName picks one of three schemes. If it contains the first marker, a mode-driven
        /// table is used. If it contains either of two other markers, both leading slots get one
        /// fixed label and code and subCode 0 to 4 are looked up. For any other device, code is
        /// split into byte fields. The array is returned even after an exception, so callers must
        /// accept null slots.
        /// </summary>
        private string[] BuildDisplayStrings(uint code, uint mode, string deviceName, uint subCode)
        {
            // All four slots start as null. Each scheme must leave every slot set before the exit
            // log, which calls ToString on each slot.
            string[] resultado = new string[4];
            try
            {
                Logger.Write(global::StringTable.Get(-1287324382) + code.ToString(), global::StringTable.Get(-1287324210) + mode.ToString(), global::StringTable.Get(-1287331818) + deviceName, global::StringTable.Get(-1287324201) + subCode.ToString(), string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287324162), true);
                // Worked example: code 0x0A0201 gives highByte 10, midByte 2 and lowByte 1. Bits
                // 24 to 31 are masked away and never used. Only the byte-field scheme reads these
                // values; the other two schemes compare the whole code.
                uint highByte = code & 0xFF0000;
                highByte >>= 16;
                uint midByte = code & 0xFF00;
                midByte >>= 8;
                uint lowByte = code & 0xFF;
                // A null deviceName throws here. The catch then returns the array with all four
                // slots still null.
                if (deviceName.Contains(global::StringTable.Get(-1287324281)))
                {
                    // Modes 1 to 3, 5 to 7 and 9 to 11 form three groups, each with its own slot 0
                    // label. Inside a group, the second value is shared, so mode 2, 6 and 10 all
                    // give the same slot 1 label. Modes 0, 4, 8 and any unlisted value fall back
                    // to one shared slot 0 label. Mode 64 alone leaves slot 1 as an empty string.
                    switch (mode)
                    {
                        case 0u:
                            resultado[0] = global::StringTable.Get(-1287324263);
                            resultado[1] = Messages.NotAvailable();
                            break;
                        case 1u:
                            resultado[0] = global::StringTable.Get(-1287324244);
                            resultado[1] = global::StringTable.Get(-1287324227);
                            break;
                        case 2u:
                            resultado[0] = global::StringTable.Get(-1287324244);
                            resultado[1] = global::StringTable.Get(-1287324238);
                            break;
                        case 3u:
                            resultado[0] = global::StringTable.Get(-1287324244);
                            resultado[1] = global::StringTable.Get(-1287324601);
                            break;
                        case 4u:
                            resultado[0] = global::StringTable.Get(-1287324263);
                            resultado[1] = global::StringTable.Get(-1287324263);
                            break;
                        case 5u:
                            resultado[0] = global::StringTable.Get(-1287324588);
                            resultado[1] = global::StringTable.Get(-1287324227);
                            break;
                        case 6u:
                            resultado[0] = global::StringTable.Get(-1287324588);
                            resultado[1] = global::StringTable.Get(-1287324238);
                            break;
                        case 7u:
                            resultado[0] = global::StringTable.Get(-1287324588);
                            resultado[1] = global::StringTable.Get(-1287324601);
                            break;
                        case 8u:
                            resultado[0] = global::StringTable.Get(-1287324263);
                            resultado[1] = global::StringTable.Get(-1287324263);
                            break;
                        case 9u:
                            resultado[0] = global::StringTable.Get(-1287324571);
                            resultado[1] = global::StringTable.Get(-1287324227);
                            break;
                        case 10u:
                            resultado[0] = global::StringTable.Get(-1287324571);
                            resultado[1] = global::StringTable.Get(-1287324238);
                            break;
                        case 11u:
                            resultado[0] = global::StringTable.Get(-1287324571);
                            resultado[1] = global::StringTable.Get(-1287324601);
                            break;
                        case 64u:
                            resultado[1] = string.Empty;
                            resultado[0] = global::StringTable.Get(-1287324555);
                            break;
                        default:
                            resultado[0] = global::StringTable.Get(-1287324263);
                            resultado[1] = Messages.NotAvailable();
                            break;
                    }
                    // The sub-label table is chosen by testing the slot 0 label just set, so
                    // changing a mode label can change which table applies. Only subCode values 0
                    // to 3 are mapped; anything else stays null until the fill-in step below.
                    if (resultado[0].Contains(global::StringTable.Get(-1287324668)))
                    {
                        switch (subCode)
                        {
                            case 0u:
                                resultado[3] = global::StringTable.Get(-1287324648);
                                break;
                            case 1u:
                                resultado[3] = global::StringTable.Get(-1287324631);
                                break;
                            case 2u:
                                resultado[3] = global::StringTable.Get(-1287324614);
                                break;
                            case 3u:
                                resultado[3] = global::StringTable.Get(-1287324469);
                                break;
                        }
                    }
                    else
                    {
                        if (resultado[0].Contains(global::StringTable.Get(-1287324460)))
                        {
                            switch (subCode)
                            {
                                case 0u:
                                    resultado[3] = global::StringTable.Get(-1287324440);
                                    break;
                                case 1u:
                                    resultado[3] = global::StringTable.Get(-1287324422);
                                    break;
                                case 2u:
                                    resultado[3] = Messages.NotAvailable();
                                    break;
                                case 3u:
                                    resultado[3] = Messages.NotAvailable();
                                    break;
                            }
                        }
                        else
                        {
                            // For this third label, subCode 0 to 3 gives NotAvailable directly.
                            // Larger values are left null and also become NotAvailable at the
                            // fill-in step, so slot 3 ends the same either way.
                            if (resultado[0].Contains(global::StringTable.Get(-1287324539)))
                            {
                                if (subCode <= 3u)
                                {
                                    resultado[3] = Messages.NotAvailable();
                                }
                            }
                        }
                    }
                    // Slot 2 uses the same three label tests and the same entries as slot 3, but
                    // keys on the whole code value. For example, code 2 under the first label
                    // gives the same text that subCode 2 gives in slot 3.
                    if (resultado[0].Contains(global::StringTable.Get(-1287324668)))
                    {
                        switch (code)
                        {
                            case 0u:
                                resultado[2] = global::StringTable.Get(-1287324648);
                                break;
                            case 1u:
                                resultado[2] = global::StringTable.Get(-1287324631);
                                break;
                            case 2u:
                                resultado[2] = global::StringTable.Get(-1287324614);
                                break;
                            case 3u:
                                resultado[2] = global::StringTable.Get(-1287324469);
                                break;
                        }
                    }
                    else
                    {
                        if (resultado[0].Contains(global::StringTable.Get(-1287324460)))
                        {
                            switch (code)
                            {
                                case 0u:
                                    resultado[2] = global::StringTable.Get(-1287324440);
                                    break;
                                case 1u:
                                    resultado[2] = global::StringTable.Get(-1287324422);
                                    break;
                                case 2u:
                                    resultado[2] = Messages.NotAvailable();
                                    break;
                                case 3u:
                                    resultado[2] = Messages.NotAvailable();
                                    break;
                            }
                        }
                        else
                        {
                            if (resultado[0].Contains(global::StringTable.Get(-1287324539)))
                            {
                                if (code <= 3u)
                                {
                                    resultado[2] = Messages.NotAvailable();
                                }
                            }
                        }
                    }
                    // Any slot left unset, because the value was above 3 or slot 0 matched none of
                    // the three label tests, becomes NotAvailable. The ??= operator keeps slots
                    // that were already filled.
                    if (resultado[3] == null || resultado[2] == null)
                    {
                        resultado[2] ??= Messages.NotAvailable();
                        resultado[3] ??= Messages.NotAvailable();
                    }
                }
                else
                {
                    // In this scheme, values 0 to 3 reuse the same four entries as the first
                    // sub-label table, and 4 maps to one more entry. Code and subCode are looked
                    // up independently, with no dependence on mode.
                    if (deviceName.Contains(global::StringTable.Get(-1287336784)) || deviceName.Contains(global::StringTable.Get(-1287337141)))
                    {
                        resultado[0] = global::StringTable.Get(-1287324018);
                        resultado[1] = global::StringTable.Get(-1287324018);
                        switch (code)
                        {
                            case 0u:
                                resultado[2] = global::StringTable.Get(-1287324648);
                                break;
                            case 1u:
                                resultado[2] = global::StringTable.Get(-1287324631);
                                break;
                            case 2u:
                                resultado[2] = global::StringTable.Get(-1287324614);
                                break;
                            case 3u:
                                resultado[2] = global::StringTable.Get(-1287324469);
                                break;
                            case 4u:
                                resultado[2] = global::StringTable.Get(-1287324422);
                                break;
                        }
                        switch (subCode)
                        {
                            case 0u:
                                resultado[3] = global::StringTable.Get(-1287324648);
                                break;
                            case 1u:
                                resultado[3] = global::StringTable.Get(-1287324631);
                                break;
                            case 2u:
                                resultado[3] = global::StringTable.Get(-1287324614);
                                break;
                            case 3u:
                                resultado[3] = global::StringTable.Get(-1287324469);
                                break;
                            case 4u:
                                resultado[3] = global::StringTable.Get(-1287324422);
                                break;
                        }
                        // A code or subCode above 4 leaves its slot null, so it is filled with
                        // NotAvailable here.
                        if (resultado[3] == null || resultado[2] == null)
                        {
                            resultado[2] ??= Messages.NotAvailable();
                            resultado[3] ??= Messages.NotAvailable();
                        }
                    }
                    else
                    {
                        // A high byte below 9 maps the low byte to slot 2 and the middle byte to
                        // slot 3 through one four-entry table. For example, 0x020301 gives slot 2
                        // the entry for 1 and slot 3 the entry for 3. Byte values above 3 give
                        // NotAvailable.
                        if (highByte < 9u)
                        {
                            switch (lowByte)
                            {
                                case 0u:
                                    resultado[2] = global::StringTable.Get(-1287353073);
                                    break;
                                case 1u:
                                    resultado[2] = global::StringTable.Get(-1287353058);
                                    break;
                                case 2u:
                                    resultado[2] = global::StringTable.Get(-1287353043);
                                    break;
                                case 3u:
                                    resultado[2] = global::StringTable.Get(-1287353028);
                                    break;
                                default:
                                    resultado[2] = Messages.NotAvailable();
                                    break;
                            }
                            switch (midByte)
                            {
                                case 0u:
                                    resultado[3] = global::StringTable.Get(-1287353073);
                                    break;
                                case 1u:
                                    resultado[3] = global::StringTable.Get(-1287353058);
                                    break;
                                case 2u:
                                    resultado[3] = global::StringTable.Get(-1287353043);
                                    break;
                                case 3u:
                                    resultado[3] = global::StringTable.Get(-1287353028);
                                    break;
                                default:
                                    resultado[3] = Messages.NotAvailable();
                                    break;
                            }
                        }
                        else
                        {
                            // A high byte of 9 or more ignores the low byte and gives slots 2 and
                            // 3 the same text. For example, 0x0A0100 has middle byte 1, so both
                            // slots get the second entry. Middle bytes other than 0 and 1 give
                            // NotAvailable.
                            switch (midByte)
                            {
                                case 0u:
                                    resultado[2] = global::StringTable.Get(-1287324520);
                                    resultado[3] = global::StringTable.Get(-1287324520);
                                    break;
                                case 1u:
                                    resultado[2] = global::StringTable.Get(-1287324504);
                                    resultado[3] = global::StringTable.Get(-1287324504);
                                    break;
                                default:
                                    resultado[2] = Messages.NotAvailable();
                                    resultado[3] = Messages.NotAvailable();
                                    break;
                            }
                        }
                        // This mirrors the mode table of the first scheme, with three differences:
                        // high bytes 4 and 8 join the groups above them, paired with the shared
                        // fallback label in slot 1. Unknown high bytes set both slots to
                        // NotAvailable, and there is no case for 64. Because the high byte is at
                        // most 255, any value from 12 up lands in the default case.
                        switch (highByte)
                        {
                            case 0u:
                                resultado[0] = global::StringTable.Get(-1287324263);
                                resultado[1] = Messages.NotAvailable();
                                break;
                            case 1u:
                                resultado[0] = global::StringTable.Get(-1287324244);
                                resultado[1] = global::StringTable.Get(-1287324227);
                                break;
                            case 2u:
                                resultado[0] = global::StringTable.Get(-1287324244);
                                resultado[1] = global::StringTable.Get(-1287324238);
                                break;
                            case 3u:
                                resultado[0] = global::StringTable.Get(-1287324244);
                                resultado[1] = global::StringTable.Get(-1287324601);
                                break;
                            case 4u:
                                resultado[0] = global::StringTable.Get(-1287324244);
                                resultado[1] = global::StringTable.Get(-1287324263);
                                break;
                            case 5u:
                                resultado[0] = global::StringTable.Get(-1287324588);
                                resultado[1] = global::StringTable.Get(-1287324227);
                                break;
                            case 6u:
                                resultado[0] = global::StringTable.Get(-1287324588);
                                resultado[1] = global::StringTable.Get(-1287324238);
                                break;
                            case 7u:
                                resultado[0] = global::StringTable.Get(-1287324588);
                                resultado[1] = global::StringTable.Get(-1287324601);
                                break;
                            case 8u:
                                resultado[0] = global::StringTable.Get(-1287324588);
                                resultado[1] = global::StringTable.Get(-1287324263);
                                break;
                            case 9u:
                                resultado[0] = global::StringTable.Get(-1287324571);
                                resultado[1] = global::StringTable.Get(-1287324227);
                                break;
                            case 10u:
                                resultado[0] = global::StringTable.Get(-1287324571);
                                resultado[1] = global::StringTable.Get(-1287324238);
                                break;
                            case 11u:
                                resultado[0] = global::StringTable.Get(-1287324571);
                                resultado[1] = global::StringTable.Get(-1287324601);
                                break;
                            default:
                                resultado[0] = Messages.NotAvailable();
                                resultado[1] = Messages.NotAvailable();
                                break;
                        }
                    }
                }
                // The exit log joins the four slots with one repeated separator entry. It is
                // reached only when no exception was thrown.
                Logger.Write(global::StringTable.Get(-1287324487) + resultado[0].ToString() + global::StringTable.Get(-1287324860) + resultado[1].ToString() + global::StringTable.Get(-1287324860) + resultado[2].ToString() + global::StringTable.Get(-1287324860) + resultado[3].ToString(), string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287324162), false);
                return resultado;
            }
            catch (Exception ex)
            {
                // After logging, control falls through to return the array as filled so far, which
                // may still hold nulls.
                Logger.Write(ex.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287324162));
            }
            return resultado;
        }
        /// <summary>
        /// Maps a status string to one of three labels by case-insensitive comparison after
        /// trimming. An unmatched status, or a null one that throws at the trim, returns an empty
        /// string.
        /// </summary>
        private string ResolveStatusLabel(string status)
        {
            string result = string.Empty;
            try
            {
                Logger.Write(global::StringTable.Get(-1287331679) + status, string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287324834), true);
                // Only trailing spaces are removed. Leading spaces, tabs and line breaks stay and
                // would make the comparisons fail; for example, "abc  " becomes "abc".
                status = status.TrimEnd(new char[]
                {
                    ' '
                });
                // ToUpper uses the current culture, so the uppercase form of some letters can
                // depend on the machine's locale settings.
                if (status.ToUpper() == global::StringTable.Get(-1287324802))
                {
                    result = global::StringTable.Get(-1287324922);
                }
                else
                {
                    if (status.ToUpper() == global::StringTable.Get(-1287324904))
                    {
                        result = global::StringTable.Get(-1287324896);
                    }
                    else
                    {
                        if (status.ToUpper() == global::StringTable.Get(-1287324869))
                        {
                            result = global::StringTable.Get(-1287324733);
                        }
                    }
                }
                Logger.Write(global::StringTable.Get(-1287324714) + result, string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287324834), false);
                return result;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287324834));
            }
            return result;
        }
        /// <summary>
        /// Rebuilds detailTable from the XML file next to the executable and appends one formatted
        /// line per kept entry to keyLog. It reads three kinds of elements: one fixed section, one
        /// section chosen from the platform information, and another fixed section. Each text value
        /// is decoded with decodeKey. Any exception is logged and passed to HandleFailure, which
        /// shuts the application down.
        /// </summary>
        private void LoadSettingsTable()
        {
            // One record is reused for every entry, and only Code is assigned before each Decode
            // call. Name and Detail therefore hold whatever the previous Decode left, unless
            // Decode overwrites them.
            LookupRecord record = default(LookupRecord);
            XmlTextReader xmlTextReader = null;
            try
            {
                Logger.Write(string.Empty, string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287324703), true);
                // The file path is the executable's directory with a string table entry appended
                // by plain concatenation, with no separator inserted. ContainsSetting and
                // DecodeDocumentText build the same path.
                string path = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                path += global::StringTable.Get(-1287323817);
                xmlTextReader = new XmlTextReader(path);
                // A null resolver stops the reader from fetching external DTDs or entities named
                // in the file.
                xmlTextReader.XmlResolver = null;
                // detailTable is replaced on each call, while keyLog is only appended to. Calling
                // this twice therefore leaves keyLog with every line listed twice.
                detailTable = new DataTable();
                detailTable.Columns.Add(global::StringTable.Get(-1287327784), typeof(string));
                detailTable.Columns.Add(global::StringTable.Get(-1287324787), typeof(string));
                detailTable.Columns.Add(global::StringTable.Get(-1287324797), typeof(string));
                string sectionName = string.Empty;
                string platformText = string.Empty;
                // The 200-byte buffer is filled from the platform information and decoded as ASCII
                // without trimming. Unwritten bytes become NUL characters, which do not affect the
                // Contains tests.
                byte[] buffer = new byte[200];
                ByteCodec.ReadPlatformInfo(buffer, this.decodeKey);
                platformText = System.Text.Encoding.ASCII.GetString(buffer);
                // The tests run in order and the first match wins, so a marker that is a substring
                // of a later one must stay earlier. If none matches, sectionName stays empty, and
                // since no element has an empty name, the platform section is skipped.
                if (platformText.Contains(global::StringTable.Get(-1287324784)))
                {
                    sectionName = global::StringTable.Get(-1287324740);
                }
                else
                {
                    if (platformText.Contains(global::StringTable.Get(-1287324751)))
                    {
                        sectionName = global::StringTable.Get(-1287325093);
                    }
                    else
                    {
                        if (platformText.Contains(global::StringTable.Get(-1287325073)))
                        {
                            sectionName = global::StringTable.Get(-1287325057);
                        }
                        else
                        {
                            if (platformText.Contains(global::StringTable.Get(-1287325072)))
                            {
                                sectionName = global::StringTable.Get(-1287325184);
                            }
                            else
                            {
                                if (platformText.Contains(global::StringTable.Get(-1287325159)))
                                {
                                    sectionName = global::StringTable.Get(-1287325122);
                                }
                                else
                                {
                                    if (platformText.Contains(global::StringTable.Get(-1287324980)))
                                    {
                                        sectionName = global::StringTable.Get(-1287324963);
                                    }
                                    else
                                    {
                                        if (platformText.Contains(global::StringTable.Get(-1287324969)))
                                        {
                                            sectionName = global::StringTable.Get(-1287324935);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Each node is checked against all three element names in turn, not as else-if. A
                // later check can therefore see the node on which an earlier section loop stopped,
                // which is that section's end tag.
                while (xmlTextReader.Read())
                {
                    if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == global::StringTable.Get(-1287325043))
                    {
                        // Moving to the first child before the loop, and reading again at the top
                        // of each pass, means the node right after the start tag is never examined
                        // as text. A value is only picked up when it sits inside a child element,
                        // such as a section holding elements that each wrap one value.
                        xmlTextReader.Read();
                        while (xmlTextReader.NodeType != XmlNodeType.EndElement || !(xmlTextReader.Name == global::StringTable.Get(-1287325043)))
                        {
                            xmlTextReader.Read();
                            XmlNodeType nodeType = xmlTextReader.NodeType;
                            if (nodeType == XmlNodeType.Text)
                            {
                                record.Code = xmlTextReader.Value;
                                // A status of 0 records the code with a fixed label and an empty
                                // detail. Any other status records the decoded Name and Detail.
                                int status = ByteCodec.Decode(ref record, this.decodeKey);
                                if (status == 0)
                                {
                                    this.detailTable.Rows.Add(new object[]
                                    {
                                        record.Code,
                                        global::StringTable.Get(-1287325054),
                                        string.Empty
                                    });
                                    // PadRight(22) lines the fields up in columns without
                                    // truncating. For example, the code "AB12" gets 18 spaces
                                    // appended, while a 25-character code pushes the next field to
                                    // the right.
                                    this.keyLog.Add(record.Code.PadRight(22) + global::StringTable.Get(-1287325054));
                                }
                                else
                                {
                                    this.detailTable.Rows.Add(new object[]
                                    {
                                        record.Code,
                                        record.Name,
                                        record.Detail
                                    });
                                    this.keyLog.Add(record.Code.PadRight(22) + record.Name.PadRight(22) + record.Detail);
                                }
                            }
                        }
                    }
                    // The platform-specific section is read with the same loop pattern and the
                    // same two outcomes as the first section.
                    if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == sectionName)
                    {
                        xmlTextReader.Read();
                        while (xmlTextReader.NodeType != XmlNodeType.EndElement || !(xmlTextReader.Name == sectionName))
                        {
                            xmlTextReader.Read();
                            XmlNodeType nodeType = xmlTextReader.NodeType;
                            if (nodeType == XmlNodeType.Text)
                            {
                                record.Code = xmlTextReader.Value;
                                int status = ByteCodec.Decode(ref record, this.decodeKey);
                                if (status == 0)
                                {
                                    this.detailTable.Rows.Add(new object[]
                                    {
                                        record.Code,
                                        global::StringTable.Get(-1287325054),
                                        string.Empty
                                    });
                                    this.keyLog.Add(record.Code.PadRight(22) + global::StringTable.Get(-1287325054));
                                }
                                else
                                {
                                    this.detailTable.Rows.Add(new object[]
                                    {
                                        record.Code,
                                        record.Name,
                                        record.Detail
                                    });
                                    this.keyLog.Add(record.Code.PadRight(22) + record.Name.PadRight(22) + record.Detail);
                                }
                            }
                        }
                    }
                    // In this third section, entries that decode with status 0 are dropped, so
                    // neither detailTable nor keyLog gets a row for them.
                    if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == global::StringTable.Get(-1287325009))
                    {
                        xmlTextReader.Read();
                        while (xmlTextReader.NodeType != XmlNodeType.EndElement || !(xmlTextReader.Name == global::StringTable.Get(-1287325009)))
                        {
                            xmlTextReader.Read();
                            XmlNodeType nodeType = xmlTextReader.NodeType;
                            if (nodeType == XmlNodeType.Text)
                            {
                                record.Code = xmlTextReader.Value;
                                int status = ByteCodec.Decode(ref record, this.decodeKey);
                                if (status != 0)
                                {
                                    this.detailTable.Rows.Add(new object[]
                                    {
                                        record.Code,
                                        record.Name,
                                        record.Detail
                                    });
                                    this.keyLog.Add(record.Code.PadRight(22) + record.Name.PadRight(22) + record.Detail);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows and lines added before the exception stay in detailTable and keyLog.
                // HandleFailure then shows a message and shuts down when an application object
                // exists.
                Logger.Write(ex.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287324703));
                this.HandleFailure(ex);
            }
            finally
            {
                // The finally block closes the reader on both the success and the failure path.
                // The exit log below runs after the catch as well.
                xmlTextReader.Close();
            }
            Logger.Write(global::StringTable.Get(-1287352972), string.Empty, string.Empty, string.Empty, global::StringTable.Get(-1287324703), false);
        }
        /// <summary>
        /// Reports a startup or load failure. It disposes aTimer, picks a message box from the
        /// exception's type and message, and then shuts down the current WPF application. Any
        /// exception raised while doing this is logged, and the shutdown path at the end still
        /// runs.
        /// </summary>
        public void HandleFailure(Exception error)
        {
            try
            {
                Logger.Write(global::StringTable.Get(-1287324998) + error.ToString(), string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287325348), true);
                // Once aTimer has been disposed here, the window should not use it again.
                this.aTimer.Start();
                this.aTimer.Dispose();
                // For a missing native library, each of the two message tests is checked
                // separately, so a message matching both shows two boxes. This branch shuts down
                // and returns early, which skips the exit log at the end of the method.
                if (error is DllNotFoundException)
                {
                    if (error.Message.Contains(global::StringTable.Get(-1287325343)))
                    {
                        Logger.Write(error.Message.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325348));
                        System.Windows.MessageBox.Show(Messages.FirstLibraryMissing(), Messages.ErrorCaption(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    if (error.Message.Contains(global::StringTable.Get(-1287325428)))
                    {
                        Logger.Write(error.Message.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325348));
                        System.Windows.MessageBox.Show(Messages.SecondLibraryMissing(), Messages.ErrorCaption(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    if (System.Windows.Application.Current != null)
                    {
                        Logger.Write(error.Message.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325348));
                        System.Windows.Application.Current.Shutdown();
                    }
                    return;
                }
                // A FileNotFoundException shows a box only when its message contains the expected
                // entry. Otherwise nothing is shown, but the shutdown below still happens.
                if (error is FileNotFoundException)
                {
                    if (error.Message.Contains(global::StringTable.Get(-1287325413)))
                    {
                        Logger.Write(error.Message.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325348));
                        System.Windows.MessageBox.Show(Messages.ComponentMissing(), Messages.ErrorCaption(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                else
                {
                    // Any other exception type gets the generic unexpected-error box.
                    Logger.Write(error.Message.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325348));
                    System.Windows.MessageBox.Show(Messages.UnexpectedError(), Messages.ErrorCaption(), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325348));
            }
            Logger.Write(global::StringTable.Get(-1287325379), string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287325348), false);
            // Shutdown runs only when an application object exists; without one, the method just
            // returns after logging.
            if (System.Windows.Application.Current != null)
            {
                Logger.Write(error.Message.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325348));
                System.Windows.Application.Current.Shutdown();
            }
        }
        /// <summary>
        /// Reports whether the fixed settings element contains a text value equal to name, ignoring
        /// case through ToUpper on both sides. It returns false when nothing matches and also when
        /// any exception occurs, such as a missing file or an unreadable document.
        /// </summary>
        private bool ContainsSetting(string name)
        {
            XmlTextReader xmlTextReader = null;
            try
            {
                Logger.Write(global::StringTable.Get(-1287331818) + name, string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287325248), true);
                string path = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                path += global::StringTable.Get(-1287323817);
                xmlTextReader = new XmlTextReader(path);
                xmlTextReader.XmlResolver = null;
                while (xmlTextReader.Read())
                {
                    if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == global::StringTable.Get(-1287325207))
                    {
                        xmlTextReader.Read();
                        // Same read-then-loop pattern as LoadSettingsTable: the first node after
                        // the start tag is not tested, so candidate values must sit inside child
                        // elements.
                        while (xmlTextReader.NodeType != XmlNodeType.EndElement || !(xmlTextReader.Name == global::StringTable.Get(-1287325207)))
                        {
                            xmlTextReader.Read();
                            XmlNodeType nodeType = xmlTextReader.NodeType;
                            if (nodeType == XmlNodeType.Text)
                            {
                                string value = xmlTextReader.Value;
                                if (value.ToUpper() == name.ToUpper())
                                {
                                    Logger.Write(global::StringTable.Get(-1287349495), string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287325248), false);
                                    // Returning from inside the try still runs the finally block,
                                    // so the reader is closed on a match too.
                                    return true;
                                }
                            }
                        }
                    }
                }
                Logger.Write(global::StringTable.Get(-1287325198), string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287325248), false);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325248));
            }
            finally
            {
                xmlTextReader.Close();
            }
            return false;
        }
        /// <summary>
        /// Collects the decoded text of every value in one fixed element, one line per value. It
        /// returns what has been gathered even if reading stops on an exception.
        /// </summary>
        private string DecodeDocumentText()
        {
            XmlTextReader xmlTextReader = null;
            StringBuilder stringBuilder = new StringBuilder();
            EncodedPayload payload = default(EncodedPayload);
            // The 150000-byte buffer is allocated once and not cleared between values. The text
            // taken from it drops only trailing NUL characters.
            byte[] buffer = new byte[150000];
            try
            {
                Logger.Write(string.Empty, string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287325306), true);
                string path = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                path += global::StringTable.Get(-1287323817);
                xmlTextReader = new XmlTextReader(path);
                xmlTextReader.XmlResolver = null;
                while (xmlTextReader.Read())
                {
                    if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == global::StringTable.Get(-1287325266))
                    {
                        xmlTextReader.Read();
                        while (xmlTextReader.NodeType != XmlNodeType.EndElement || !(xmlTextReader.Name == global::StringTable.Get(-1287325266)))
                        {
                            xmlTextReader.Read();
                            XmlNodeType nodeType = xmlTextReader.NodeType;
                            if (nodeType == XmlNodeType.Text)
                            {
                                // Both payload fields are reset to the same string table entry
                                // before each value, so nothing from the previous value is carried
                                // into this one.
                                payload.Content = global::StringTable.Get(-1287352680);
                                payload.Extra = global::StringTable.Get(-1287352680);
                                // The character at index 5 decides whether the first 19 or the
                                // first 18 characters are dropped before decoding. For a
                                // 30-character value, Content gets 11 or 12 characters. A value
                                // shorter than 6 characters, or shorter than the chosen cut,
                                // throws here and ends the whole read.
                                if (xmlTextReader.Value.Substring(5, 1) == global::StringTable.Get(-1287325251))
                                {
                                    payload.Content = xmlTextReader.Value.Substring(19);
                                }
                                else
                                {
                                    payload.Content = xmlTextReader.Value.Substring(18);
                                }
                                // The decode status is not checked; whatever the buffer holds
                                // afterwards is appended as ASCII text.
                                ByteCodec.Decode(ref payload, buffer, this.decodeKey);
                                stringBuilder.Append(System.Text.Encoding.ASCII.GetString(buffer).TrimEnd((char)0));
                                stringBuilder.AppendLine();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325306));
            }
            finally
            {
                // Logging and closing happen in finally, so they run on both normal exit and after
                // a logged exception.
                Logger.Write(global::StringTable.Get(-1287352972), string.Empty, string.Empty, string.Empty, global::StringTable.Get(-1287325306), false);
                xmlTextReader.Close();
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Builds a three-column table from platformKeyMap, keeping only the entries whose decoded
        /// record has a non-empty Name, and mirrors each kept row into listLines. When at least one
        /// row is kept, it adds a tab with a grid view of that table to the panel.
        /// </summary>
        private void AddResultTab(DetailPanel panel)
        {
            try
            {
                Logger.Write(global::StringTable.Get(-1287325259) + panel.ToString(), string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287325604), true);
                string keyObtenida = string.Empty;
                // listLines is cleared first, so it always holds only the rows from this call.
                this.listLines.Clear();
                LookupRecord record = default(LookupRecord);
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(global::StringTable.Get(-1287327784), typeof(string));
                dataTable.Columns.Add(global::StringTable.Get(-1287324787), typeof(string));
                // The first two column names are the same entries detailTable uses; the third is
                // this table's key column.
                dataTable.Columns.Add(global::StringTable.Get(-1287325614), typeof(string));
                foreach (KeyValuePair<string, string> keyValuePair in this.platformKeyMap)
                {
                    keyObtenida = string.Empty;
                    // While enumerating the map, the lookup of the current key returns that pair's
                    // value, so the stored value is the one decoded.
                    if (this.platformKeyMap.TryGetValue(keyValuePair.Key, out keyObtenida))
                    {
                        record.Code = keyObtenida;
                        // Name and Detail are cleared before each decode, so a row is kept only
                        // when this entry's own decode fills Name.
                        record.Detail = string.Empty;
                        record.Name = string.Empty;
                        ByteCodec.Decode(ref record, this.decodeKey);
                        if (record.Name != string.Empty)
                        {
                            dataTable.Rows.Add(new object[]
                            {
                                record.Code,
                                record.Name,
                                keyValuePair.Key
                            });
                            // Example line: a 4-character code and a 6-character name become the
                            // code plus 18 spaces, the name plus 16 spaces, and then the map key.
                            this.listLines.Add(record.Code.PadRight(22) + record.Name.PadRight(22) + keyValuePair.Key);
                        }
                    }
                }
                if (dataTable.Rows.Count > 0)
                {
                    TabItem tabItem = new TabItem();
                    tabItem.Header = global::StringTable.Get(-1287325599);
                    ListView listView = new ListView();
                    GridView gridView = new GridView();
                    GridViewColumn codeColumn = new GridViewColumn();
                    codeColumn.Header = global::StringTable.Get(-1287327784);
                    // Each column's Binding path must equal the matching DataTable column name,
                    // which is why the same entries are used for header, binding and table column.
                    codeColumn.DisplayMemberBinding = new Binding(global::StringTable.Get(-1287327784));
                    gridView.Columns.Add(codeColumn);
                    GridViewColumn nameColumn = new GridViewColumn();
                    nameColumn.Header = global::StringTable.Get(-1287324787);
                    nameColumn.DisplayMemberBinding = new Binding(global::StringTable.Get(-1287324787));
                    gridView.Columns.Add(nameColumn);
                    GridViewColumn keyColumn = new GridViewColumn();
                    keyColumn.Header = global::StringTable.Get(-1287325614);
                    keyColumn.DisplayMemberBinding = new Binding(global::StringTable.Get(-1287325614));
                    gridView.Columns.Add(keyColumn);
                    listView.View = gridView;
                    // A Binding with no path binds ItemsSource to the DataContext itself. Since
                    // DataTable is a list source, WPF shows the rows of its default view.
                    Binding binding = new Binding();
                    listView.DataContext = dataTable;
                    listView.SetBinding(ItemsControl.ItemsSourceProperty, binding);
                    tabItem.Content = listView;
                    // The tab is added only when rows exist, so calling this with an empty result
                    // leaves the panel unchanged.
                    panel.Tabs.Items.Add(tabItem);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325604));
            }
            Logger.Write(global::StringTable.Get(-1287352972), string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287325604), false);
        }
        /// <summary>
        /// Enables the third child of ButtonGrid when any catalog item lacks one marker and either
        /// has access level 0 or contains a second marker. Otherwise it disables that child.
        /// </summary>
        private void RefreshActionState()
        {
            try
            {
                Logger.Write(string.Empty, string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287325580), true);
                bool found = false;
                int index = 0;
                while (index < this.catalog.Items.Count)
                {
                    // The && and || short-circuit: GetAccessLevel runs only for items without the
                    // first marker, and the second marker is checked only when the access level is
                    // not 0. The loop does not stop at the first hit, so every qualifying item is
                    // still evaluated.
                    if (!this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287331523)) && (this.GetAccessLevel(this.TrimTrailingMarker(this.catalog.Items[index].ProductName)) == 0 || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287338428))))
                    {
                        found = true;
                    }
                    index++;
                }
                if (found)
                {
                    // Children are addressed by position, so reordering ButtonGrid's children
                    // changes which button this toggles.
                    this.ButtonGrid.Children[2].IsEnabled = true;
                }
                else
                {
                    this.ButtonGrid.Children[2].IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                // An exception during the scan leaves the button in whatever state it had before.
                Logger.Write(ex.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325580));
            }
            Logger.Write(global::StringTable.Get(-1287352972), string.Empty, string.Empty, string.Empty, global::StringTable.Get(-1287325580), false);
        }
        /// <summary>
        /// Sets whether the fifth child of ButtonGrid is enabled and, when applyHeader is set,
        /// updates DescriptionText to match.
        /// </summary>
        private void RefreshExportState()
        {
            Logger.Write(string.Empty, string.Empty, string.Empty, global::StringTable.Get(-1287352632), global::StringTable.Get(-1287325675), true);
            bool found = false;
            try
            {
                // Only filterMode 1 makes the button depend on the catalog; every other value
                // enables it unconditionally.
                bool filtered = this.filterMode == 1;
                if (filtered)
                {
                    int index = 0;
                    while (index < this.catalog.Items.Count)
                    {
                        // An item qualifies if its ProductName contains any one of these thirteen
                        // markers; the matching is case-sensitive.
                        if (this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287325648)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354169)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354201)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354537)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354617)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354570)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354395)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354474)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354811)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354762)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354863)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287354121)) || this.catalog.Items[index].ProductName.Contains(global::StringTable.Get(-1287345307)))
                        {
                            found = true;
                        }
                        index++;
                    }
                    if (found)
                    {
                        this.ButtonGrid.Children[4].IsEnabled = true;
                        // DescriptionText changes only when applyHeader is true. It gets one label
                        // when the button is enabled and a different entry when it is disabled.
                        if (this.applyHeader)
                        {
                            this.DescriptionText.Text = global::StringTable.Get(-1287325493);
                        }
                    }
                    else
                    {
                        this.ButtonGrid.Children[4].IsEnabled = false;
                        if (this.applyHeader)
                        {
                            this.DescriptionText.Text = global::StringTable.Get(-1287352680);
                        }
                    }
                }
                else
                {
                    this.ButtonGrid.Children[4].IsEnabled = true;
                    if (this.applyHeader)
                    {
                        this.DescriptionText.Text = global::StringTable.Get(-1287325493);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), global::StringTable.Get(-1287352978), global::StringTable.Get(-1287325675));
            }
            // This exit log runs after the catch, so it is written even when the scan failed.
            Logger.Write(global::StringTable.Get(-1287352972), string.Empty, string.Empty, string.Empty, global::StringTable.Get(-1287325675), false);
        }
	}
}
