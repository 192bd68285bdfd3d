/*
 * Turns one entry of catalog.Items into display text and adjusts whichever panel is the first
 * child of ContentHost. FormatValue and FormatDecimal return text only when GetAccessLevel of the
 * trimmed ProductName is 0; otherwise they return a fixed table string, which is also the fallback
 * when they throw. GetStatusText picks one of two status strings from the item's Mode or State
 * field, depending on markers in ProductName. ReadItemInfo scans the item's raw bytes for one
 * tagged record and splits its text into up to three fields. ApplyValues and SetControlsEnabled
 * act on shared window state (isConnected, currentKey, the apply flags and helpMode) and do
 * nothing when ContentHost's first child is not one of the panel types they check.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace App.Options
{
	public sealed partial class MainWindow : System.Windows.Window
	{
		/// <summary>
		/// Returns the display text for an item's main value. The format is chosen from
		/// ProductName: a hex list, a three-number triple, or PrimaryValue in hundredths with or
		/// without Build appended.
		/// </summary>
		private string FormatValue(int index)
		{
			string result;
			string text;
			try
			{
				Diagnostics2.Log(StringTable.Get(-1287354090) + index.ToString(), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327318), true);
				// The culture is built from a fixed name, so the decimal separator in the output
				// does not follow the user's regional settings.
				System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(StringTable.Get(-1287323934));
				float value;
				// Any access level other than 0 skips formatting and returns the fixed table
				// string from the else branch.
				if (GetAccessLevel(TrimTrailingMarker(catalog.Items[index].ProductName)) == 0)
				{
					// The hex-list test runs before the triple test, so a name that matches
					// markers of both is formatted as a hex list.
					bool isHexList = catalog.Items[index].ProductName.Contains(StringTable.Get(-1287329679)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287329772)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287345307)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287329562));
					bool isTriple = catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354169)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354201)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354537)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354617)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354570)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354395)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354474)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354811)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354762)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354863)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287354121)) || catalog.Items[index].ProductName.Contains(StringTable.Get(-1287326441));
					if (isHexList)
					{
						string hex = string.Empty;
						string highDigit = string.Empty;
						string lowDigit = string.Empty;
						// Values[0] holds the entry count and the entries follow at positions 1 to
						// Values[0]. A count of 0 or less skips the loop and leaves hex empty.
						for (int position = 1; position < catalog.Items[index].Values[0] + 1; position++)
						{
							int current = catalog.Items[index].Values[position];
							// Each entry is split into a quotient and a remainder by 16, each
							// written as a decimal string and passed to HexFormatter.ToHex; for
							// 171 the strings are "10" and "11".
							highDigit = string.Concat(highDigit, current / 16);
							highDigit = HexFormatter.ToHex(highDigit);
							lowDigit = string.Concat(lowDigit, current % 16);
							lowDigit = HexFormatter.ToHex(lowDigit);
							// The separator goes after every entry except the last.
							if (position == catalog.Items[index].Values[0])
							{
								hex = hex + highDigit + lowDigit;
							}
							else
							{
								hex = hex + highDigit + lowDigit + StringTable.Get(-1287323914);
							}
							// Both digit strings are cleared here; otherwise the next entry's
							// digits would be concatenated onto this one's.
							highDigit = string.Empty;
							lowDigit = string.Empty;
						}
						// An empty list shows the same fixed string that the access-denied and
						// exception paths return.
						if (hex == string.Empty)
						{
							hex = StringTable.Get(-1287324018);
						}
						Diagnostics2.Log(StringTable.Get(-1287327298) + hex, string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327318), false);
						result = (text = hex);
					}
					else if (isTriple)
					{
						// Values[0] to Values[2] are read before the zero test. An array shorter
						// than three throws here, and the catch returns the fixed string.
						text = catalog.Items[index].Values[0].ToString(StringTable.Get(-1287356202)) + StringTable.Get(-1287323914) + catalog.Items[index].Values[1].ToString(StringTable.Get(-1287356202)) + StringTable.Get(-1287323914) + catalog.Items[index].Values[2].ToString(StringTable.Get(-1287356202));
						// Only an all-zero triple shows as unavailable; a single nonzero value
						// keeps all three numbers.
						if (catalog.Items[index].Values[0] == 0 && catalog.Items[index].Values[1] == 0 && catalog.Items[index].Values[2] == 0)
						{
							text = TooltipText.Unavailable();
						}
						result = text;
					}
					else if (catalog.Items[index].Build != 0u)
					{
						// PrimaryValue counts hundredths. The three cases differ only in the table
						// string placed between the number and Build: 300 gives 3 (whole), 350
						// gives 3.5 (tenths), 357 gives 3.57.
						value = (float)catalog.Items[index].PrimaryValue / 100f;
						if (catalog.Items[index].PrimaryValue % 100u == 0u)
						{
							text = value.ToString(StringTable.Get(-1287327669), culture) + StringTable.Get(-1287327677) + catalog.Items[index].Build.ToString();
						}
						else if (catalog.Items[index].PrimaryValue % 100u % 10u == 0u)
						{
							text = value.ToString(StringTable.Get(-1287327669), culture) + StringTable.Get(-1287327658) + catalog.Items[index].Build.ToString();
						}
						else
						{
							text = value.ToString(StringTable.Get(-1287327669), culture) + StringTable.Get(-1287323914) + catalog.Items[index].Build.ToString();
						}
						Diagnostics2.Log(StringTable.Get(-1287327298) + text, string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327318), false);
						result = text;
					}
					else
					{
						// Same three-way split as the Build branch, but with nothing after the
						// suffix. Here the third case, for example 357, gets no suffix at all.
						value = (float)catalog.Items[index].PrimaryValue / 100f;
						if (catalog.Items[index].PrimaryValue % 100u == 0u)
						{
							text = value.ToString(StringTable.Get(-1287327669), culture) + StringTable.Get(-1287327633);
						}
						else if (catalog.Items[index].PrimaryValue % 100u % 10u == 0u)
						{
							text = value.ToString(StringTable.Get(-1287327669), culture) + StringTable.Get(-1287355448);
						}
						else
						{
							text = value.ToString(StringTable.Get(-1287327669), culture);
						}
						Diagnostics2.Log(StringTable.Get(-1287327298) + text, string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327318), false);
						result = text;
					}
				}
				else
				{
					Diagnostics2.Log(StringTable.Get(-1287327647), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327318), false);
					result = StringTable.Get(-1287324018);
				}
			}
			catch (System.Exception ex)
			{
				// On any exception the caller gets the same fixed string as for a nonzero access
				// level, so an error looks like restricted access.
				Diagnostics2.Log(ex.ToString(), StringTable.Get(-1287352978), StringTable.Get(-1287327318));
				result = StringTable.Get(-1287324018);
			}
			return result;
		}

		/// <summary>
		/// Formats SecondaryValue in hundredths, using the same access gate, culture and three-way
		/// suffix rule as the no-Build case of FormatValue.
		/// </summary>
		private string FormatDecimal(int index)
		{
			string text;
			string result;
			try
			{
				System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(StringTable.Get(-1287323934));
				Diagnostics2.Log(StringTable.Get(-1287354090) + index.ToString(), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327735), true);
				float value;
				if (GetAccessLevel(TrimTrailingMarker(catalog.Items[index].ProductName)) == 0)
				{
					value = (float)catalog.Items[index].SecondaryValue / 100f;
					// For example, 500 takes the whole-number suffix, 520 the tenths suffix, and
					// 525 no suffix.
					if (catalog.Items[index].SecondaryValue % 100u == 0u)
					{
						text = value.ToString(StringTable.Get(-1287327669), culture) + StringTable.Get(-1287327633);
						Diagnostics2.Log(StringTable.Get(-1287327714) + text, string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327318), false);
						result = text;
					}
					else if (catalog.Items[index].SecondaryValue % 100u % 10u == 0u)
					{
						text = value.ToString(StringTable.Get(-1287327669), culture) + StringTable.Get(-1287355448);
						Diagnostics2.Log(StringTable.Get(-1287327714) + text, string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327735), false);
						result = text;
					}
					else
					{
						text = value.ToString(StringTable.Get(-1287327669), culture);
						Diagnostics2.Log(StringTable.Get(-1287327714) + text, string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327735), false);
						result = text;
					}
				}
				else
				{
					// A nonzero access level returns the fixed string without reading
					// SecondaryValue.
					Diagnostics2.Log(StringTable.Get(-1287327708), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327735), false);
					result = StringTable.Get(-1287324018);
				}
			}
			catch (System.Exception ex)
			{
				Diagnostics2.Log(ex.ToString(), StringTable.Get(-1287352978), StringTable.Get(-1287327735));
				result = StringTable.Get(-1287324018);
			}
			return result;
		}

		/// <summary>
		/// Returns one of three table strings, chosen from Mode or State. The first string is the
		/// default for every unmatched value and for exceptions.
		/// </summary>
		private string GetStatusText(int index)
		{
			string status;
			try
			{
				Diagnostics2.Log(StringTable.Get(-1287354090) + index.ToString(), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327539), true);
				// Mode is used only when the name contains the first marker and lacks the second;
				// every other name falls back to State.
				bool usesMode = catalog.Items[index].ProductName.Contains(StringTable.Get(-1287330701)) && !catalog.Items[index].ProductName.Contains(StringTable.Get(-1287330812));
				if (usesMode)
				{
					// Only Mode 1 changes the result; 0 and every other value give the default
					// string.
					if (catalog.Items[index].Mode == 0u)
					{
						Diagnostics2.Log(StringTable.Get(-1287327550), StringTable.Get(-1287352632), string.Empty, string.Empty, StringTable.Get(-1287327539), false);
						status = StringTable.Get(-1287327506);
					}
					else if (catalog.Items[index].Mode == 1u)
					{
						Diagnostics2.Log(StringTable.Get(-1287327520), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327539), false);
						status = StringTable.Get(-1287327608);
					}
					else
					{
						Diagnostics2.Log(StringTable.Get(-1287327550), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327539), false);
						status = StringTable.Get(-1287327506);
					}
				}
				else
				{
					// Only State 2 changes the result; 0 and every other value give the default
					// string.
					if (catalog.Items[index].State == 0u)
					{
						Diagnostics2.Log(StringTable.Get(-1287327550), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327539), false);
						status = StringTable.Get(-1287327506);
					}
					else if (catalog.Items[index].State == 2u)
					{
						Diagnostics2.Log(StringTable.Get(-1287327586), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327539), false);
						status = StringTable.Get(-1287327580);
					}
					else
					{
						Diagnostics2.Log(StringTable.Get(-1287327550), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327539), false);
						status = StringTable.Get(-1287327506);
					}
				}
			}
			catch (System.Exception ex)
			{
				Diagnostics2.Log(ex.ToString(), StringTable.Get(-1287352978), StringTable.Get(-1287327539));
				status = StringTable.Get(-1287327506);
			}
			return status;
		}

		/// <summary>
		/// Finds the record tagged 181 in RawData and splits its text on ';' into three outputs.
		/// Returns 1 when the record is missing, overruns RawLength or is empty, and 0 otherwise.
		/// </summary>
		private int ReadItemInfo(int index, out string first, out string second, out string third)
		{
			int offset = 0;
			int result;
			first = string.Empty;
			second = string.Empty;
			third = string.Empty;
			Diagnostics2.Log(StringTable.Get(-1287354090) + index.ToString(), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327560), true);
			// RawData is a chain of records: a tag byte, a length byte, then that many payload
			// bytes. For bytes 16, 3, a, b, c, 181, the first record is skipped from offset 0 to
			// 5, where the tag matches.
			while (catalog.Items[index].RawData[offset] != 181)
			{
				// Reads are not guarded by the catch below, so an index past the end of RawData
				// throws out to the caller.
				offset += catalog.Items[index].RawData[offset + 1] + 2;
				// The bound is checked only after advancing, so a chain that runs past RawLength
				// without the tag reports failure.
				if (offset > catalog.Items[index].RawLength)
				{
					first = TooltipText.Unavailable();
					second = TooltipText.Unavailable();
					third = TooltipText.Unavailable();
					Diagnostics2.Log(StringTable.Get(-1287346196), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327560), false);
					result = 1;
					return result;
				}
			}
			// offset now points at the length byte of the matched record, and the check compares
			// payload length plus offset against RawLength.
			offset++;
			if (catalog.Items[index].RawData[offset] + offset > catalog.Items[index].RawLength)
			{
				first = TooltipText.Unavailable();
				second = TooltipText.Unavailable();
				third = TooltipText.Unavailable();
				Diagnostics2.Log(StringTable.Get(-1287346196), StringTable.Get(-1287352632), string.Empty, string.Empty, StringTable.Get(-1287327560), false);
				result = 1;
			}
			else
			{
				// Moves to the first payload byte; the length is read back from offset - 1.
				offset++;
				try
				{
					string text = string.Empty;
					int length = catalog.Items[index].RawData[offset - 1];
					for (int position = offset; position < offset + length; position++)
					{
						// Zero bytes are dropped rather than ending the string. Every other byte
						// becomes the char with the same code value.
						if (catalog.Items[index].RawData[position] != 0)
						{
							text += System.Convert.ToChar(catalog.Items[index].RawData[position]).ToString();
						}
					}
					string[] parts = text.Split(new char[]
					{
						';'
					});
					// Empty text marks all three outputs unavailable, like a missing record.
					if (parts.Length == 0 || text == string.Empty)
					{
						first = TooltipText.Unavailable();
						second = TooltipText.Unavailable();
						third = TooltipText.Unavailable();
						Diagnostics2.Log(StringTable.Get(-1287346196), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327560), false);
						result = 1;
						return result;
					}
					// An empty field becomes unavailable, and fields not present stay
					// string.Empty. "A;;C;D" gives "A", unavailable and "C", and "D" is ignored;
					// "A" leaves second and third empty.
					if (parts.Length >= 1)
					{
						if (!string.IsNullOrEmpty(parts[0]))
						{
							first = parts[0];
						}
						else
						{
							first = TooltipText.Unavailable();
						}
					}
					if (parts.Length >= 2)
					{
						if (!string.IsNullOrEmpty(parts[1]))
						{
							second = parts[1];
						}
						else
						{
							second = TooltipText.Unavailable();
						}
					}
					if (parts.Length >= 3)
					{
						if (!string.IsNullOrEmpty(parts[2]))
						{
							third = parts[2];
						}
						else
						{
							third = TooltipText.Unavailable();
						}
					}
				}
				catch (System.Exception ex)
				{
					// An exception while reading the payload is only logged, and the method still
					// returns 0 with whatever outputs were set before the throw.
					Diagnostics2.Log(ex.ToString(), StringTable.Get(-1287352978), StringTable.Get(-1287327560));
				}
				Diagnostics2.Log(StringTable.Get(-1287355448), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287327560), false);
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Greys out detail fields of the given panel when the current key's access level is 1.
		/// Other levels and other panel types leave the panel unchanged, and nothing here
		/// re-enables controls.
		/// </summary>
		private void ApplyValues(object target)
		{
			try
			{
				// A null target throws at ToString here, and the catch only logs it.
				Diagnostics2.Log(StringTable.Get(-1287352798) + target.ToString(), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287385249), true);
				// Runs only while connected with a non-empty currentKey that is not the excluded
				// table string.
				if (isConnected && currentKey != StringTable.Get(-1287330370) && !string.IsNullOrEmpty(currentKey))
				{
					// The access level comes from currentKey, not from any catalog item's
					// ProductName.
					byte access = GetAccessLevel(TrimTrailingMarker(currentKey));
					if (target is RegisterView)
					{
						RegisterView view = (RegisterView)target;
						// RegisterView and ImageDetailsPanel get the same treatment: three text
						// boxes show unavailable, and a fixed set of boxes and labels is disabled.
						if (access == 1)
						{
							view.HeightBox.Text = view.PathBox.Text = view.ModifiedBox.Text = TooltipText.Unavailable();
							view.SubtitleBox.IsEnabled = view.DescriptionBox.IsEnabled = view.NoteBox.IsEnabled = view.ValueBox.IsEnabled = false;
							view.DescriptionLabel.IsEnabled = view.ValueLabel.IsEnabled = view.TitleLabel.IsEnabled = view.DetailLabel.IsEnabled = false;
							view.HeaderLabel.IsEnabled = view.StatusLabel.IsEnabled = view.NoteLabel.IsEnabled = view.SubtitleLabel.IsEnabled = view.CodeLabel.IsEnabled = false;
						}
					}
					else if (target is ImageDetailsPanel)
					{
						ImageDetailsPanel panel = (ImageDetailsPanel)target;
						if (access == 1)
						{
							panel.HeightBox.Text = panel.PathBox.Text = panel.ModifiedBox.Text = TooltipText.Unavailable();
							panel.SubtitleBox.IsEnabled = panel.DescriptionBox.IsEnabled = panel.NoteBox.IsEnabled = panel.ValueBox.IsEnabled = false;
							panel.DescriptionLabel.IsEnabled = panel.ValueLabel.IsEnabled = panel.TitleLabel.IsEnabled = panel.DetailLabel.IsEnabled = false;
							panel.HeaderLabel.IsEnabled = panel.StatusLabel.IsEnabled = panel.NoteLabel.IsEnabled = panel.SubtitleLabel.IsEnabled = panel.CodeLabel.IsEnabled = false;
						}
					}
					else if (target is CardDetailsPanel)
					{
						CardDetailsPanel card = (CardDetailsPanel)target;
						if (access == 1)
						{
							// For CardDetailsPanel, text is greyed through Foreground before the
							// controls are disabled, and two fields are also given placeholder
							// content.
							card.FirstBox.Foreground = card.SecondBox.Foreground = card.ThirdBox.Foreground = card.FourthBox.Foreground = System.Windows.SystemColors.GrayTextBrush;
							card.InfoLabel4.Foreground = card.InfoLabel6.Foreground = card.InfoLabel2.Foreground = card.InfoLabel9.Foreground = System.Windows.SystemColors.GrayTextBrush;
							card.InfoLabel7.Foreground = card.InfoLabel5.Foreground = card.InfoLabel3.Foreground = card.InfoLabel1.Foreground = System.Windows.SystemColors.GrayTextBrush;
							card.FourthLabel.Foreground = card.FirstLabel.Foreground = card.SecondLabel.Foreground = card.ThirdLabel.Foreground = System.Windows.SystemColors.GrayTextBrush;
							card.FirstBox.Foreground = card.SecondBox.Foreground = card.ThirdBox.Foreground = card.FourthBox.Foreground = System.Windows.SystemColors.GrayTextBrush;
							card.ExtraLabel1.Foreground = card.ExtraLabel2.Foreground = card.ExtraLabel3.Foreground = System.Windows.SystemColors.GrayTextBrush;
							card.FirstBox.Foreground = card.ExtraBox1.Foreground = card.ExtraBox2.Foreground = card.ExtraBox3.Foreground = System.Windows.SystemColors.GrayTextBrush;
							card.InfoLabel2.Content = StringTable.Get(-1287324018);
							card.ExtraBox1.Text = TooltipText.Unavailable();
							card.FirstBox.IsEnabled = card.SecondBox.IsEnabled = card.ThirdBox.IsEnabled = card.FourthBox.IsEnabled = false;
							card.InfoLabel4.IsEnabled = card.InfoLabel6.IsEnabled = card.InfoLabel2.IsEnabled = card.InfoLabel9.IsEnabled = false;
							card.InfoLabel7.IsEnabled = card.InfoLabel5.IsEnabled = card.InfoLabel3.IsEnabled = card.InfoLabel1.IsEnabled = false;
							card.FourthLabel.IsEnabled = card.FirstLabel.IsEnabled = card.SecondLabel.IsEnabled = card.ThirdLabel.IsEnabled = card.InfoLabel8.IsEnabled = false;
							card.FirstBox.IsEnabled = card.SecondBox.IsEnabled = card.ThirdBox.IsEnabled = card.FourthBox.IsEnabled = false;
						}
					}
				}
				Diagnostics2.Log(StringTable.Get(-1287352972), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287385249), false);
			}
			catch (System.Exception ex)
			{
				Diagnostics2.Log(ex.ToString(), StringTable.Get(-1287352978), StringTable.Get(-1287385249));
			}
		}

		/// <summary>
		/// Switches tooltips on the panel shown first in ContentHost. Only the detail panels get
		/// the enabled argument; editors and pages get the helpMode field, and each group is gated
		/// by its own flag and a non-empty currentKey.
		/// </summary>
		private void SetControlsEnabled(bool enabled)
		{
			SettingsPage settingsPage;
			try
			{
				Diagnostics2.Log(StringTable.Get(-1287385247) + enabled.ToString(), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287385330), true);
				// Detail panels are switched only while connected and with a real key, the same
				// guard ApplyValues uses.
				if (isConnected && currentKey != string.Empty && currentKey != StringTable.Get(-1287330370))
				{
					// Only Children[0] is inspected, and an empty ContentHost skips this block.
					if (ContentHost.Children.Count != 0)
					{
						object detailContent = ContentHost.Children[0];
						if (detailContent is RegisterView)
						{
							((RegisterView)detailContent).ShowToolTips(enabled);
						}
						else if (detailContent is ImageDetailsPanel)
						{
							((ImageDetailsPanel)detailContent).ShowToolTips(enabled);
						}
						else if (detailContent is CardDetailsPanel)
						{
							((CardDetailsPanel)detailContent).ShowToolTips(enabled);
						}
						else if (detailContent is KeyboardPanel)
						{
							((KeyboardPanel)detailContent).SetTooltipsVisible(enabled);
						}
						else if (detailContent is ReaderDetailsPanel)
						{
							((ReaderDetailsPanel)detailContent).ShowToolTips(enabled);
						}
					}
				}
				if (ContentHost.Children.Count != 0)
				{
					object inputContent = ContentHost.Children[0];
					// Input editors follow helpMode, not enabled, whenever applyInputs is set.
					if (applyInputs && currentKey != string.Empty)
					{
						if (inputContent is FlagEditor)
						{
							((FlagEditor)inputContent).ShowToolTips(helpMode);
						}
						else if (inputContent is StatusEditor)
						{
							((StatusEditor)inputContent).ShowToolTips(helpMode);
						}
						else if (inputContent is ModeSelectorPanel)
						{
							((ModeSelectorPanel)inputContent).ApplyTooltips(helpMode);
						}
						else if (inputContent is SlotConfigPanel)
						{
							((SlotConfigPanel)inputContent).SetToolTips(helpMode);
						}
						else if (inputContent is LicenseModePage)
						{
							((LicenseModePage)inputContent).ShowToolTips(helpMode);
						}
						else if (inputContent is PriorityEditor)
						{
							((PriorityEditor)inputContent).SetTooltipsVisible(helpMode);
						}
					}
				}
				if (ContentHost.Children.Count != 0)
				{
					object noteContent = ContentHost.Children[0];
					// InstallerPage is switched only when applyNotes is set.
					if (applyNotes && currentKey != string.Empty)
					{
						if (noteContent is InstallerPage)
						{
							((InstallerPage)noteContent).ShowTooltips(helpMode);
						}
					}
				}
				if (ContentHost.Children.Count != 0)
				{
					object keyContent = ContentHost.Children[0];
					// KeyEntryPanel is switched only when applyDetails is set.
					if (applyDetails && currentKey != string.Empty)
					{
						if (keyContent is KeyEntryPanel)
						{
							((KeyEntryPanel)keyContent).ShowToolTips(helpMode);
						}
					}
				}
				// The as-cast yields null for any other child type, so SetToolTips runs only for a
				// SettingsPage.
				if (applyHeader && ContentHost.Children.Count != 0 && (settingsPage = ContentHost.Children[0] as SettingsPage) != null)
				{
					settingsPage.SetToolTips(helpMode);
				}
			}
			catch (System.Exception ex)
			{
				Diagnostics2.Log(ex.ToString(), StringTable.Get(-1287352978), StringTable.Get(-1287385330));
			}
			// This log is outside the try, so it runs after both a normal finish and a caught
			// exception.
			Diagnostics2.Log(StringTable.Get(-1287352972), string.Empty, string.Empty, StringTable.Get(-1287352632), StringTable.Get(-1287385330), false);
		}
	}
}
