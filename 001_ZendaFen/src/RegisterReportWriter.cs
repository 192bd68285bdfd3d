/*
 * Renders register settings and memory dumps as readable text, either into SummaryView controls or
 * into strings and StringBuilders. Register data arrives as an array of S_623_REGISTER_SETTINGS
 * structures. Each structure holds a byte buffer of tag-length-value records, and tags 128 to 131
 * pick one of four text sections. The Build methods first fill that array from unmanaged memory
 * through a ByteCodec call and ReadRegisterStructs, while the Render methods take an array the
 * caller has already filled. The dump methods lay out the 448 bytes at indices 4 to 451 as 28
 * labelled rows of 16 bytes, grouped in pairs under 14 headings. The methods shown use no fields,
 * and most work runs inside try blocks whose catch passes the exception text to Logger.oh.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using App.Options;
using ZendaFen;

internal sealed partial class RegisterReportWriter
{
	/// <summary>
	/// Adds one SummaryView per antenna to a RegisterView and decodes that antenna's
	/// tag-length-value buffer into the view's four text sections.
	/// </summary>
	internal void RenderRegisterSet(object view, ZendaFen.S_623_REGISTER_SETTINGS[] settings)
	{
		// view must be non-null, because ToString is called here outside the try block. This call
		// passes true and the matching call at the end passes false, so they bracket the method.
		Logger.oh(StringTable.qp(-1287352798) + view.ToString(), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287352617), true);
		// Any other kind of view adds nothing, but both Logger.oh calls still run.
		if (view is RegisterView)
		{
			RegisterView registerView = (RegisterView)view;
			try
			{
				// These counters are declared once and reused; offset is set back to 0 for each
				// antenna before its buffer is walked.
				int length = 0;
				int tag = 0;
				int offset = 0;
				int j = 0;
				// The antenna count always comes from settings[0], so settings must hold at least
				// that many entries. An index error is caught below, after the views for earlier
				// antennas have already been added.
				while (j < (int)settings[0].m_Antenna_Count)
				{
					SummaryView summaryView = new SummaryView();
					// The view is added to the stack before it is filled, so a parse failure later
					// still leaves it, partly filled, on screen.
					registerView.RegisterStack.Children.Add(summaryView);
					// The antenna number shown is 1-based: j = 0 is displayed as 1.
					summaryView.titleLabel.Content = StringTable.qp(-1287352604) + (j + 1).ToString();
					offset = 0;
					// Each record is a tag byte, a length byte, then that many value bytes. For
					// example, with buffer 80 02 AA BB 81 01 CC and size 7: the tag at 0 gives
					// length 2 and values AA BB, offset moves to 4; the tag at 4 gives length 1
					// and value CC; offset reaches 7 and the loop stops.
					while ((long)offset < (long)((ulong)settings[j].m_dwBufSize))
					{
						tag = Convert.ToInt32(settings[j].m_pbBuffer[offset]);
						offset++;
						// Length is a single byte, so one record carries at most 255 value bytes.
						length = Convert.ToInt32(settings[j].m_pbBuffer[offset]);
						// After the two header bytes, offset points at the first value byte, and
						// value n is read at n + offset.
						offset++;
						// Tag 128 feeds titleText. If several 128 records appear, their bytes are
						// appended to the same text, and the label is set again each time.
						if (tag == 128)
						{
							summaryView.subtitleLabel.Content = StringTable.qp(-1287352581);
							for (int n = 0; n < length; n++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								// A new two-character-capacity builder formats each byte with the
								// same format string the other methods use.
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[n + offset]).ToString();
								// Odd n gets one prefix and suffix pair, even n the other. At
								// multiples of 12 the same parity rule chooses between the same
								// two pairs.
								if (n % 12 == 0)
								{
									if (n % 2 != 0)
									{
										summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
									}
									else
									{
										summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
									}
								}
								else if (n % 2 != 0)
								{
									summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
								}
								else
								{
									summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
								}
							}
						}
						// Tag 129 builds detailText in the same way as the title section.
						if (tag == 129)
						{
							summaryView.detailLabel.Content = StringTable.qp(-1287352646);
							for (int n = 0; n < length; n++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[n + offset]).ToString();
								if (n % 12 == 0)
								{
									if (n % 2 != 0)
									{
										summaryView.detailText.Text = summaryView.detailText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
									}
									else
									{
										summaryView.detailText.Text = summaryView.detailText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
									}
								}
								else if (n % 2 != 0)
								{
									summaryView.detailText.Text = summaryView.detailText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
								}
								else
								{
									summaryView.detailText.Text = summaryView.detailText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
								}
							}
						}
						// Tag 130 builds noteText in the same way.
						if (tag == 130)
						{
							summaryView.noteLabel.Content = StringTable.qp(-1287353014);
							for (int n = 0; n < length; n++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[n + offset]).ToString();
								if (n % 12 == 0)
								{
									if (n % 2 != 0)
									{
										summaryView.noteText.Text = summaryView.noteText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
									}
									else
									{
										summaryView.noteText.Text = summaryView.noteText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
									}
								}
								else if (n % 2 != 0)
								{
									summaryView.noteText.Text = summaryView.noteText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
								}
								else
								{
									summaryView.noteText.Text = summaryView.noteText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
								}
							}
						}
						// Tag 131 builds footerText in the same way.
						if (tag == 131)
						{
							summaryView.footerLabel.Content = StringTable.qp(-1287352999);
							for (int n = 0; n < length; n++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[n + offset]).ToString();
								if (n % 12 == 0)
								{
									if (n % 2 != 0)
									{
										summaryView.footerText.Text = summaryView.footerText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
									}
									else
									{
										summaryView.footerText.Text = summaryView.footerText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
									}
								}
								else if (n % 2 != 0)
								{
									summaryView.footerText.Text = summaryView.footerText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
								}
								else
								{
									summaryView.footerText.Text = summaryView.footerText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
								}
							}
						}
						// This skips the value bytes whatever the tag, so tags other than 128 to
						// 131 are passed over without output. With length 0, offset lands straight
						// on the next tag.
						offset += length;
					}
					j++;
				}
			}
			catch (Exception ex)
			{
				// Views and text already added stay in place; only the rest of the parsing is
				// abandoned.
				Logger.oh(ex.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287352617));
			}
		}
		Logger.oh(StringTable.qp(-1287352972), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287352617), false);
	}

	/// <summary>
	/// Works like RenderRegisterSet, but always renders exactly four sections and titles each with
	/// a name from areaNames instead of a number.
	/// </summary>
	internal void RenderRegisterSetLabeled(object view, ZendaFen.S_623_REGISTER_SETTINGS[] settings)
	{
		Logger.oh(StringTable.qp(-1287352798) + view.ToString(), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287352617), true);
		// Entry j of areaNames titles the view built from settings[j], so the order here must
		// match the order of the settings array.
		string[] areaNames = new string[]
		{
			StringTable.qp(-1287353073),
			StringTable.qp(-1287353058),
			StringTable.qp(-1287353043),
			StringTable.qp(-1287353028)
		};
		if (view is RegisterView)
		{
			RegisterView registerView = (RegisterView)view;
			try
			{
				int length = 0;
				int tag = 0;
				int offset = 0;
				int j = 0;
				// The count is fixed at 4 rather than read from m_Antenna_Count, so settings must
				// hold at least four entries.
				while (j < 4)
				{
					SummaryView summaryView = new SummaryView();
					registerView.RegisterStack.Children.Add(summaryView);
					summaryView.titleLabel.Content = StringTable.qp(-1287353037) + areaNames[j];
					offset = 0;
					// The same tag-length-value walk as in RenderRegisterSet, with offset reset
					// per area.
					while ((long)offset < (long)((ulong)settings[j].m_dwBufSize))
					{
						tag = Convert.ToInt32(settings[j].m_pbBuffer[offset]);
						offset++;
						length = Convert.ToInt32(settings[j].m_pbBuffer[offset]);
						offset++;
						// Tags 128 to 131 map to the title, detail, note and footer text, with the
						// same odd/even separator rule.
						if (tag == 128)
						{
							summaryView.subtitleLabel.Content = StringTable.qp(-1287352581);
							for (int n = 0; n < length; n++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[n + offset]).ToString();
								if (n % 12 == 0)
								{
									if (n % 2 != 0)
									{
										summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
									}
									else
									{
										summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
									}
								}
								else if (n % 2 != 0)
								{
									summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
								}
								else
								{
									summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
								}
							}
						}
						if (tag == 129)
						{
							summaryView.detailLabel.Content = StringTable.qp(-1287352646);
							for (int n = 0; n < length; n++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[n + offset]).ToString();
								if (n % 12 == 0)
								{
									if (n % 2 != 0)
									{
										summaryView.detailText.Text = summaryView.detailText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
									}
									else
									{
										summaryView.detailText.Text = summaryView.detailText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
									}
								}
								else if (n % 2 != 0)
								{
									summaryView.detailText.Text = summaryView.detailText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
								}
								else
								{
									summaryView.detailText.Text = summaryView.detailText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
								}
							}
						}
						if (tag == 130)
						{
							summaryView.noteLabel.Content = StringTable.qp(-1287353014);
							for (int n = 0; n < length; n++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[n + offset]).ToString();
								if (n % 12 == 0)
								{
									if (n % 2 != 0)
									{
										summaryView.noteText.Text = summaryView.noteText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
									}
									else
									{
										summaryView.noteText.Text = summaryView.noteText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
									}
								}
								else if (n % 2 != 0)
								{
									summaryView.noteText.Text = summaryView.noteText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
								}
								else
								{
									summaryView.noteText.Text = summaryView.noteText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
								}
							}
						}
						if (tag == 131)
						{
							summaryView.footerLabel.Content = StringTable.qp(-1287352999);
							for (int n = 0; n < length; n++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[n + offset]).ToString();
								if (n % 12 == 0)
								{
									if (n % 2 != 0)
									{
										summaryView.footerText.Text = summaryView.footerText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
									}
									else
									{
										summaryView.footerText.Text = summaryView.footerText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
									}
								}
								else if (n % 2 != 0)
								{
									summaryView.footerText.Text = summaryView.footerText.Text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352688);
								}
								else
								{
									summaryView.footerText.Text = summaryView.footerText.Text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287352671);
								}
							}
						}
						// Moves past the value bytes of the current record, including unrecognised
						// tags.
						offset += length;
					}
					j++;
				}
			}
			catch (Exception ex)
			{
				Logger.oh(ex.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287352617));
			}
		}
		Logger.oh(StringTable.qp(-1287352972), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287352617), false);
	}

	/// <summary>
	/// Replaces the panel's tab content with a single SummaryView showing
	/// metadata.MemoryDump[4..451] as a labelled, addressed listing. MemoryDump must hold at least
	/// 452 bytes.
	/// </summary>
	internal void RenderDump(KeyboardPanel panel, ConfigurationMetadata metadata)
	{
		try
		{
			SummaryView summaryView = new SummaryView();
			// Clearing first leaves this view as the only child of TabStack.
			panel.TabStack.Children.Clear();
			panel.TabStack.Children.Add(summaryView);
			// address is a byte that restarts at 40 for every 32-byte block, so it only runs from
			// 40 to 71.
			byte address = 40;
			byte rowIndex = 0;
			byte groupIndex = 0;
			// There are 14 group headings, one for each 32-byte block: 14 × 32 = 448 bytes.
			string[] groupNames = new string[]
			{
				StringTable.qp(-1287352871),
				StringTable.qp(-1287352839),
				StringTable.qp(-1287352935),
				StringTable.qp(-1287352903),
				StringTable.qp(-1287353255),
				StringTable.qp(-1287353223),
				StringTable.qp(-1287353319),
				StringTable.qp(-1287353287),
				StringTable.qp(-1287353127),
				StringTable.qp(-1287353100),
				StringTable.qp(-1287353199),
				StringTable.qp(-1287353522),
				StringTable.qp(-1287353495),
				StringTable.qp(-1287353589)
			};
			// There are 28 row labels, one for each 16-byte row: 28 × 16 = 448 bytes.
			string[] rowNames = new string[]
			{
				StringTable.qp(-1287353556),
				StringTable.qp(-1287353561),
				StringTable.qp(-1287353542),
				StringTable.qp(-1287353395),
				StringTable.qp(-1287353408),
				StringTable.qp(-1287353381),
				StringTable.qp(-1287353362),
				StringTable.qp(-1287353375),
				StringTable.qp(-1287353356),
				StringTable.qp(-1287353457),
				StringTable.qp(-1287353470),
				StringTable.qp(-1287353451),
				StringTable.qp(-1287353432),
				StringTable.qp(-1287353437),
				StringTable.qp(-1287353418),
				StringTable.qp(-1287353783),
				StringTable.qp(-1287353764),
				StringTable.qp(-1287353769),
				StringTable.qp(-1287353750),
				StringTable.qp(-1287353731),
				StringTable.qp(-1287353744),
				StringTable.qp(-1287353845),
				StringTable.qp(-1287353826),
				StringTable.qp(-1287353839),
				StringTable.qp(-1287353820),
				StringTable.qp(-1287353457),
				StringTable.qp(-1287353793),
				StringTable.qp(-1287353806)
			};
			// Each value must format to exactly two characters, because every later use first
			// calls Remove(0, 2) to empty the builder.
			StringBuilder stringBuilder = new StringBuilder(2);
			// These steps prime the builder with two characters, so the first Remove(0, 2) inside
			// the loop has something to remove.
			stringBuilder.AppendFormat(StringTable.qp(-1287352693), metadata.MemoryDump[35]).ToString();
			stringBuilder.Remove(0, 2);
			stringBuilder.AppendFormat(StringTable.qp(-1287352693), metadata.MemoryDump[36]).ToString();
			// i runs from 4 to 451, which is 448 bytes.
			int i = 4;
			while (i < 452)
			{
				// At i = 4, 36, 68 and so on, a new 32-byte block begins and the address restarts
				// at 40.
				if ((i - 4 & 31) == 0)
				{
					address = 40;
				}
				string text = string.Empty;
				// The builder now holds only this byte's text, which text keeps for use after the
				// address is written.
				stringBuilder.Remove(0, 2);
				text = stringBuilder.AppendFormat(StringTable.qp(-1287352693), metadata.MemoryDump[i]).ToString();
				// At every 16th byte a row label is written. For example, i = 4 gives row 0, i =
				// 20 gives row 1 and i = 36 gives row 2.
				if ((i - 4 & 15) == 0)
				{
					// Only even rows start a new group, so a group heading appears before rows 0,
					// 2, 4 and so on. That is once per 32 bytes, which matches the address reset.
					if ((rowIndex & 1) == 0)
					{
						summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287353659) + groupNames[(int)groupIndex];
						groupIndex += 1;
					}
					summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287353640) + rowNames[(int)rowIndex] + StringTable.qp(-1287353648);
					rowIndex += 1;
				}
				// This inserts a separator halfway through each row, at i = 12, 28, 44 and so on,
				// never at a row start.
				if ((i - 4) % 8 == 0 && i != 4 && (i - 4) % 16 != 0)
				{
					summaryView.titleText.Text += StringTable.qp(-1287353622);
				}
				// The builder is reused for the address: it is emptied, then the address is
				// formatted into it.
				stringBuilder.Remove(0, 2);
				// Each byte is written as its address, a separator, then its value. For example, i
				// = 20 is written with address 56, because 40 + 16 = 56.
				summaryView.titleText.Text = summaryView.titleText.Text + StringTable.qp(-1287352663) + stringBuilder.AppendFormat(StringTable.qp(-1287352693), address).ToString() + StringTable.qp(-1287353607);
				// The address reset every 32 bytes keeps it at 71 or below, so the byte never
				// wraps.
				address += 1;
				summaryView.titleText.Text = summaryView.titleText.Text + text + StringTable.qp(-1287352688);
				i++;
			}
			// The finished listing text is passed to Logger.oh.
			Logger.oh(StringTable.qp(-1287353613) + summaryView.titleText.Text, "", "", StringTable.qp(-1287352632), StringTable.qp(-1287353708), false);
		}
		catch (Exception ex)
		{
			// Any text already written to the view stays there.
			Logger.oh(ex.ToString(), StringTable.qp(-1287352632), StringTable.qp(-1287353708));
		}
	}

	/// <summary>
	/// Builds the same 448-byte listing as RenderDump, but returns it as a string with its own
	/// separator strings.
	/// </summary>
	internal string FormatDumpText(byte[] data)
	{
		string result;
		try
		{
			// The dump is logged before any checks. A null or short array ends in the catch and
			// returns an empty string.
			Logger.oh(StringTable.qp(-1287353691) + HexFormatter.ToHex(data), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287354036), true);
			// If the first dumped byte, data[4], is zero, the method returns an empty string and
			// builds no listing.
			if (data[4] != 0)
			{
				string text = string.Empty;
				byte address = 40;
				byte rowIndex = 0;
				byte groupIndex = 0;
				string[] groupNames = new string[]
				{
					StringTable.qp(-1287352871),
					StringTable.qp(-1287352839),
					StringTable.qp(-1287352935),
					StringTable.qp(-1287352903),
					StringTable.qp(-1287353255),
					StringTable.qp(-1287353223),
					StringTable.qp(-1287353319),
					StringTable.qp(-1287353287),
					StringTable.qp(-1287353127),
					StringTable.qp(-1287353100),
					StringTable.qp(-1287353199),
					StringTable.qp(-1287353522),
					StringTable.qp(-1287353495),
					StringTable.qp(-1287353589)
				};
				string[] rowNames = new string[]
				{
					StringTable.qp(-1287353556),
					StringTable.qp(-1287353561),
					StringTable.qp(-1287353542),
					StringTable.qp(-1287353395),
					StringTable.qp(-1287353408),
					StringTable.qp(-1287353381),
					StringTable.qp(-1287353362),
					StringTable.qp(-1287353375),
					StringTable.qp(-1287353356),
					StringTable.qp(-1287353457),
					StringTable.qp(-1287353470),
					StringTable.qp(-1287353451),
					StringTable.qp(-1287353432),
					StringTable.qp(-1287353437),
					StringTable.qp(-1287353418),
					StringTable.qp(-1287353783),
					StringTable.qp(-1287353764),
					StringTable.qp(-1287353769),
					StringTable.qp(-1287353750),
					StringTable.qp(-1287353731),
					StringTable.qp(-1287353744),
					StringTable.qp(-1287353845),
					StringTable.qp(-1287353826),
					StringTable.qp(-1287353839),
					StringTable.qp(-1287353820),
					StringTable.qp(-1287353457),
					StringTable.qp(-1287353793),
					StringTable.qp(-1287353806)
				};
				StringBuilder stringBuilder = new StringBuilder(2);
				// Priming with a formatted constant gives the first Remove(0, 2) two characters to
				// remove.
				stringBuilder.AppendFormat(StringTable.qp(-1287352693), 20).ToString();
				int i = 4;
				// The row, group and address rules are the same as in RenderDump: 28 rows of 16
				// bytes, 14 groups, addresses 40 to 71.
				while (i < 452)
				{
					if ((i - 4 & 31) == 0)
					{
						address = 40;
					}
					string hex = string.Empty;
					stringBuilder.Remove(0, 2);
					hex = stringBuilder.AppendFormat(StringTable.qp(-1287352693), data[i]).ToString();
					if ((i - 4 & 15) == 0)
					{
						if ((rowIndex & 1) == 0)
						{
							// Group headings here are wrapped in two separator strings, which
							// RenderDump does not use.
							text = string.Concat(new string[]
							{
								text,
								StringTable.qp(-1287354017),
								groupNames[(int)groupIndex],
								StringTable.qp(-1287354003)
							});
							groupIndex += 1;
						}
						text = string.Concat(new string[]
						{
							text,
							StringTable.qp(-1287354010),
							rowNames[(int)rowIndex],
							StringTable.qp(-1287353648)
						});
						rowIndex += 1;
					}
					// The mid-row separator falls at the 8th byte of each 16-byte row.
					if ((i - 4) % 8 == 0 && i != 4 && (i - 4) % 16 != 0)
					{
						text += StringTable.qp(-1287353990);
					}
					stringBuilder.Remove(0, 2);
					// Each byte is written as its address, a separator, its value, then a suffix.
					text = text + StringTable.qp(-1287352663) + stringBuilder.AppendFormat(StringTable.qp(-1287352693), address).ToString() + StringTable.qp(-1287353607);
					address += 1;
					text = text + hex + StringTable.qp(-1287352688);
					i++;
				}
				Logger.oh(StringTable.qp(-1287354107) + text, "", "", "", StringTable.qp(-1287354036), false);
				// The text is returned only after the whole loop finishes, so an exception
				// part-way through yields an empty string, not a partial listing.
				result = text;
			}
			else
			{
				// This empty-dump path logs only the category argument.
				Logger.oh("", "", "", "", StringTable.qp(-1287354036), false);
				result = string.Empty;
			}
		}
		catch (Exception ex)
		{
			Logger.oh(ex.ToString(), StringTable.qp(-1287352632), StringTable.qp(-1287354036));
			result = string.Empty;
		}
		return result;
	}

	/// <summary>
	/// Reads register structures for a command into settings, then renders every antenna's
	/// tag-length-value buffer as plain text. The builder is returned even when nothing was built.
	/// </summary>
	internal StringBuilder BuildRegisterText(IntPtr handle, int index, string command, byte mode, ZendaFen.S_623_REGISTER_SETTINGS[] settings)
	{
		StringBuilder stringBuilder = new StringBuilder();
		try
		{
			// index is used only in this log message.
			Logger.oh(StringTable.qp(-1287354090) + index.ToString(), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287354054), true);
			string text = string.Empty;
			// Only commands containing one of these three substrings are processed. Any other
			// command returns an empty builder.
			if (command.Contains(StringTable.qp(-1287353911)) || command.Contains(StringTable.qp(-1287353889)) || command.Contains(StringTable.qp(-1287353888)))
			{
				// The buffer is 800 bytes, and ReadRegisterStructs reads settings.Length
				// structures from it, so they must all fit within that size.
				IntPtr buffer = Marshal.AllocHGlobal(800);
				// The handle, command, buffer and mode are passed to ByteCodec.ahm, and the buffer
				// is read right after it returns.
				ByteCodec.ahm(ref handle, command, buffer, mode);
				// The structures are copied into the caller's settings array before the unmanaged
				// buffer is freed. PtrToStructure makes managed copies, so freeing afterwards
				// leaves settings intact.
				ReadRegisterStructs(ref buffer, settings);
				Marshal.FreeHGlobal(buffer);
				// The antenna count comes from settings[0]. Each antenna gets a heading line with
				// its 1-based number.
				for (int j = 0; j < (int)settings[0].m_Antenna_Count; j++)
				{
					// text is cleared only after a tag 131 record. The heading is appended to
					// whatever text holds at that point.
					text += StringTable.qp(-1287354003);
					text = text + StringTable.qp(-1287353964) + (j + 1).ToString() + StringTable.qp(-1287354003);
					stringBuilder.AppendLine(text.ToString());
					// k is advanced by hand for the tag and length bytes, then again at the end.
					// For example, a record at k = 0 with length 3 reads values at 2, 3 and 4,
					// then k becomes 4 and the loop's k++ moves it to 5, the next tag.
					for (int k = 0; k < (int)settings[j].m_dwBufSize; k++)
					{
						int tag = Convert.ToInt32(settings[j].m_pbBuffer[k]);
						k++;
						int length = Convert.ToInt32(settings[j].m_pbBuffer[k]);
						k++;
						if (tag == 128)
						{
							// Each section starts text afresh with its own heading string.
							text = StringTable.qp(-1287353946);
							for (int l = 0; l < length; l++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[l + k]).ToString();
								if (l % 12 == 0)
								{
									if (l % 2 != 0)
									{
										// Odd and even positions get different prefix and suffix
										// pairs, and the multiple-of-12 branch chooses the same
										// pair.
										text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
									}
									else
									{
										text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
									}
								}
								else if (l % 2 != 0)
								{
									text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
								}
								else
								{
									text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
								}
								// An extra separator follows the 14th and 28th bytes (l = 13 and l
								// = 27), which splits long sections into runs of 14.
								if (l == 13 || l == 27)
								{
									text += StringTable.qp(-1287354296);
								}
							}
							// Append is used rather than AppendLine, so sections run on unless the
							// separator strings themselves break lines.
							stringBuilder.Append(text);
						}
						if (tag == 129)
						{
							// Tag 129 repeats the same formatting with its own heading.
							text = StringTable.qp(-1287354275);
							for (int l = 0; l < length; l++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[l + k]).ToString();
								if (l % 12 == 0)
								{
									if (l % 2 != 0)
									{
										text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
									}
									else
									{
										text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
									}
								}
								else if (l % 2 != 0)
								{
									text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
								}
								else
								{
									text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
								}
								if (l == 13 || l == 27)
								{
									text += StringTable.qp(-1287354296);
								}
							}
							stringBuilder.Append(text);
						}
						if (tag == 130)
						{
							// Tag 130 repeats the same formatting with its own heading.
							text = StringTable.qp(-1287354263);
							for (int l = 0; l < length; l++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[l + k]).ToString();
								if (l % 12 == 0)
								{
									if (l % 2 != 0)
									{
										text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
									}
									else
									{
										text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
									}
								}
								else if (l % 2 != 0)
								{
									text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
								}
								else
								{
									text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
								}
								if (l == 13 || l == 27)
								{
									text += StringTable.qp(-1287354296);
								}
							}
							stringBuilder.Append(text);
						}
						if (tag == 131)
						{
							// Tag 131 repeats the same formatting with its own heading.
							text = StringTable.qp(-1287354251);
							for (int l = 0; l < length; l++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[l + k]).ToString();
								if (l % 12 == 0)
								{
									if (l % 2 != 0)
									{
										text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
									}
									else
									{
										text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
									}
								}
								else if (l % 2 != 0)
								{
									text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
								}
								else
								{
									text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
								}
								if (l == 13 || l == 27)
								{
									text += StringTable.qp(-1287354296);
								}
							}
							// The tag 131 section is the only one that ends with a closing string
							// and then clears text.
							text += StringTable.qp(-1287354003);
							stringBuilder.Append(text);
							text = string.Empty;
						}
						// Together with the loop's k++, this moves k past exactly length value
						// bytes. With length 0, k ends on the byte that follows the length byte.
						k += length - 1;
					}
				}
			}
			Logger.oh(StringTable.qp(-1287352972), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287354054), false);
		}
		catch (Exception ex)
		{
			// The builder keeps everything appended before the failure and is still returned.
			Logger.oh(ex.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287354054));
		}
		return stringBuilder;
	}

	/// <summary>
	/// A variant of BuildRegisterText for four named areas. It uses a larger buffer and a different
	/// ByteCodec call, and splits each section every 14 bytes up to 56.
	/// </summary>
	internal StringBuilder BuildRegisterTextLabeled(IntPtr handle, int index, string command, byte mode, ZendaFen.S_623_REGISTER_SETTINGS[] settings)
	{
		StringBuilder stringBuilder = new StringBuilder();
		try
		{
			bool flag = false;
			Logger.oh(StringTable.qp(-1287354090) + index.ToString(), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287354054), true);
			string text = string.Empty;
			// Only one substring selects this path; other commands return an empty builder.
			if (command.Contains(StringTable.qp(-1287353888)))
			{
				// The buffer is 1500 bytes here, and it must hold settings.Length structures for
				// ReadRegisterStructs.
				IntPtr buffer = Marshal.AllocHGlobal(1500);
				// The call here is ByteCodec.ahn, not ahm, with the same arguments.
				ByteCodec.ahn(ref handle, command, buffer, mode);
				ReadRegisterStructs(ref buffer, settings);
				Marshal.FreeHGlobal(buffer);
				string[] areaNames = new string[]
				{
					StringTable.qp(-1287353073),
					StringTable.qp(-1287353058),
					StringTable.qp(-1287353043),
					StringTable.qp(-1287353028)
				};
				int j = 0;
				// The count is fixed at four areas, so settings needs at least four entries. Each
				// area's heading takes its name from areaNames[j].
				while (j < 4)
				{
					text += StringTable.qp(-1287354003);
					text = text + StringTable.qp(-1287354368) + areaNames[j] + StringTable.qp(-1287354003);
					stringBuilder.AppendLine(text.ToString());
					// The same manual stepping as in BuildRegisterText: tag, length, values, then
					// k += length - 1.
					for (int k = 0; k < (int)settings[j].m_dwBufSize; k++)
					{
						int tag = Convert.ToInt32(settings[j].m_pbBuffer[k]);
						k++;
						int length = Convert.ToInt32(settings[j].m_pbBuffer[k]);
						k++;
						if (tag == 128)
						{
							text = StringTable.qp(-1287353946);
							for (int l = 0; l < length; l++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[l + k]).ToString();
								if (l % 12 == 0)
								{
									if (l % 2 != 0)
									{
										text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
									}
									else
									{
										text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
									}
								}
								else if (l % 2 != 0)
								{
									text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
								}
								else
								{
									text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
								}
								// flag ends true only at l = 13, 27, 41 and 55, so a separator
								// follows every 14th byte up to the 56th.
								switch (l)
								{
								case 13:
								case 27:
								case 41:
								case 55:
									flag = true;
									break;
								default:
									flag = (l == 55);
									break;
								}
								if (flag)
								{
									text += StringTable.qp(-1287354296);
								}
							}
							stringBuilder.Append(text);
						}
						// Tag 129 uses the same formatting and split points.
						if (tag == 129)
						{
							text = StringTable.qp(-1287354275);
							for (int l = 0; l < length; l++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[l + k]).ToString();
								if (l % 12 == 0)
								{
									if (l % 2 != 0)
									{
										text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
									}
									else
									{
										text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
									}
								}
								else if (l % 2 != 0)
								{
									text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
								}
								else
								{
									text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
								}
								switch (l)
								{
								case 13:
								case 27:
								case 41:
								case 55:
									flag = true;
									break;
								default:
									flag = (l == 55);
									break;
								}
								if (flag)
								{
									text += StringTable.qp(-1287354296);
								}
							}
							stringBuilder.Append(text);
						}
						// Tag 130 uses the same formatting and split points.
						if (tag == 130)
						{
							text = StringTable.qp(-1287354263);
							for (int l = 0; l < length; l++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[l + k]).ToString();
								if (l % 12 == 0)
								{
									if (l % 2 != 0)
									{
										text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
									}
									else
									{
										text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
									}
								}
								else if (l % 2 != 0)
								{
									text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
								}
								else
								{
									text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
								}
								switch (l)
								{
								case 13:
								case 27:
								case 41:
								case 55:
									flag = true;
									break;
								default:
									flag = (l == 55);
									break;
								}
								if (flag)
								{
									text += StringTable.qp(-1287354296);
								}
							}
							stringBuilder.Append(text);
						}
						// Tag 131 also adds a closing string and clears text, as in
						// BuildRegisterText.
						if (tag == 131)
						{
							text = StringTable.qp(-1287354251);
							for (int l = 0; l < length; l++)
							{
								string hex = string.Empty;
								StringBuilder hexBuilder = new StringBuilder(2);
								hex = hexBuilder.AppendFormat(StringTable.qp(-1287352693), settings[j].m_pbBuffer[l + k]).ToString();
								if (l % 12 == 0)
								{
									if (l % 2 != 0)
									{
										text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
									}
									else
									{
										text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
									}
								}
								else if (l % 2 != 0)
								{
									text = text + StringTable.qp(-1287352680) + hex + StringTable.qp(-1287352680);
								}
								else
								{
									text = text + StringTable.qp(-1287352663) + hex + StringTable.qp(-1287353936);
								}
								switch (l)
								{
								case 13:
								case 27:
								case 41:
								case 55:
									flag = true;
									break;
								default:
									flag = (l == 55);
									break;
								}
								if (flag)
								{
									text += StringTable.qp(-1287354296);
								}
							}
							text += StringTable.qp(-1287354003);
							stringBuilder.Append(text);
							text = string.Empty;
						}
						// Skips the value bytes so the next pass reads the next tag.
						k += length - 1;
					}
					j++;
				}
			}
			Logger.oh(StringTable.qp(-1287352972), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287354054), false);
		}
		catch (Exception ex)
		{
			// A partial builder is returned after an exception.
			Logger.oh(ex.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287354054));
		}
		return stringBuilder;
	}

	/// <summary>
	/// Copies settings.Length consecutive structures from unmanaged memory into settings,
	/// overwriting each entry in place.
	/// </summary>
	internal void ReadRegisterStructs(ref IntPtr pointer, ZendaFen.S_623_REGISTER_SETTINGS[] settings)
	{
		try
		{
			Logger.oh(StringTable.qp(-1287354324) + pointer.ToString(), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287354319), true);
			int offset = 0;
			int i = 0;
			// Entries are filled in index order from the start of the block.
			while (i < settings.Length)
			{
				// IntPtr.Add builds each address from the start pointer plus offset, so the
				// pointer the caller passed is not moved.
				settings[i] = (ZendaFen.S_623_REGISTER_SETTINGS)Marshal.PtrToStructure(IntPtr.Add(pointer, offset), typeof(ZendaFen.S_623_REGISTER_SETTINGS));
				// Each structure follows the previous one directly. For example, with a marshalled
				// size of S, entry 2 is read at pointer + 2S.
				offset += Marshal.SizeOf<ZendaFen.S_623_REGISTER_SETTINGS>(settings[i]);
				i++;
			}
			Logger.oh(StringTable.qp(-1287352972), "", "", StringTable.qp(-1287352632), StringTable.qp(-1287354319), false);
		}
		catch (Exception ex)
		{
			// If a copy fails, entries before it hold the new data and the rest keep their earlier
			// values.
			Logger.oh(ex.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287354319));
		}
	}
}
