/*
 * Reads a reader description out of a device's raw data and updates or disables the reader panel
 * currently hosted in ContentHost. ParseEntry walks the byte blocks of one deviceState item to
 * pull out a semicolon-separated part number, version and protocol. FormatValue turns a numeric
 * firmware value and a hardware string into display text. When a reader is flagged busy or
 * unsupported, ShowRecordDetails clears and greys the panel passed in, then calls
 * EnablePanelControls and ResetPanelState, which greys further fields for reader category 1.
 * PropagateFlag forwards either its flag or helpCursorActive to whichever control is first in
 * ContentHost, and every method reads the shared devicePath and mode flags and logs entry, exit
 * and caught exceptions through Logger.DeviceDebugging.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZendaFen
{
	public partial class Window1 : System.Windows.Window
	{

		/// <summary>
		/// Returns 0 when a block with id 181 is found and read, and 1 when the scan runs past
		/// RawLength or the block text is empty. The raw data is a run of blocks, each laid out as
		/// an id byte, a length byte, then that many content bytes. Example: RawData
		/// 16,2,x,x,181,3,'A',';','B' skips the first block (e = 0+2+2 = 4), finds 181 at index 4,
		/// reads length 3 at index 5 and decodes bytes 6..8 to "A;B", giving part number A and
		/// version B.
		/// </summary>
		private int ParseEntry( int readerType, out string sensorPartNo, out string readerVersion, out string readerProtocol )
		{
			// e is the running index into RawData; while the loop runs it always points at a
			// block's id byte.
			int e = 0;
			// The outputs start as string.Empty, so a field the token list does not reach keeps
			// this value rather than MessageText.emptyString().
			sensorPartNo = string.Empty;
			readerVersion = string.Empty;
			readerProtocol = string.Empty;

			Logger.DeviceDebugging( "Start buildDataDictionary " + readerType.ToString(), string.Empty, string.Empty,
			 Resources.GetString( 591265909 ), "Window1.buildDataDictionary", true );

			while ( deviceState.Items[readerType].RawData[e] != 181 )
			{
				// Jumps over the id byte, the length byte and the content, landing on the next
				// block's id.
				e = e + deviceState.Items[readerType].RawData[e + 1] + 2; // skip to next block
				// Running past RawLength means no block with id 181 was found, so all three
				// outputs get the placeholder text and 1 is returned.
				if ( e > deviceState.Items[readerType].RawLength )
				{
					sensorPartNo = MessageText.emptyString();
					readerVersion = MessageText.emptyString();
					readerProtocol = MessageText.emptyString();
					Logger.DeviceDebugging( Resources.GetString( 591289304 ), string.Empty, string.Empty,
						Resources.GetString( 591265909 ), "Window1.buildDataDictionary", false );
					return 1;

				}
			}

			e++;// skip its block content ID
			// e now indexes the length byte; the block is rejected if its declared content would
			// end past RawLength.
			if ( deviceState.Items[readerType].RawData[e] + e > deviceState.Items[readerType].RawLength )
			{
				sensorPartNo = MessageText.emptyString();
				readerVersion = MessageText.emptyString();
				readerProtocol = MessageText.emptyString();
				Logger.DeviceDebugging( Resources.GetString( 591289304 ), Resources.GetString( 591265909 ),
					string.Empty, string.Empty, "Window1.buildDataDictionary", false );
				return 1;
			}


			// Steps onto the first content byte, so RawData[e - 1] is the length byte read below.
			e++;
			try
			{
				string full = String.Empty;
				int blockLen = ( int )deviceState.Items[readerType].RawData[e - 1];
				for ( int loop = e; loop < blockLen + e; loop++ )
				{
					// Zero bytes are dropped rather than ending the string, so padding anywhere
					// inside the block is ignored.
					if ( deviceState.Items[readerType].RawData[loop] != 0 )
						full = full + Convert.ToChar( deviceState.Items[readerType].RawData[loop] );
				}
				// Tokens beyond the third are ignored, and an empty token maps to the placeholder
				// text.
				string[] tokens = full.Split( ';' );
				// A zero-length or all-zero block leaves full empty, which yields placeholders and
				// a return of 1.
				if ( tokens.Length == 0 || full == string.Empty )
				{
					sensorPartNo = MessageText.emptyString();
					readerVersion = MessageText.emptyString();
					readerProtocol = MessageText.emptyString();
					Logger.DeviceDebugging( Resources.GetString( 591289304 ), string.Empty, string.Empty,
						Resources.GetString( 591265909 ), "Window1.buildDataDictionary", false );
					return 1;
				}
				else
				{

					// Each output is filled only if the split produced that many tokens; "A" alone
					// sets the part number and leaves version and protocol as string.Empty.
					if ( tokens.Length >= 1 )
					{
						if ( tokens[0] != String.Empty && tokens[0] != null )
							sensorPartNo = tokens[0];
						else
							sensorPartNo = MessageText.emptyString();
					}

					if ( tokens.Length >= 2 )
					{
						if ( tokens[1] != String.Empty && tokens[1] != null )
							readerVersion = tokens[1];
						else
							readerVersion = MessageText.emptyString();
					}

					if ( tokens.Length >= 3 )
					{
						if ( tokens[2] != String.Empty && tokens[2] != null )
							readerProtocol = tokens[2];
						else
							readerProtocol = MessageText.emptyString();
					}

				}
			}
			catch ( Exception err )
			{
				// A failure while decoding is only logged; execution continues to the end log and
				// returns 0 with whatever outputs were set before the failure.
				Logger.DeviceDebugging( err.ToString(), "Error: ", "Window1.buildDataDictionary" );
			}

			Logger.DeviceDebugging( "End buildDataDictionary ", string.Empty, string.Empty,
				Resources.GetString( 591265909 ), "Window1.buildDataDictionary", false );
			return 0;
		}

		/// <summary>
		/// Greys out and clears fields on a reader panel, but only in isPlainMode with a devicePath
		/// that differs from the excluded resource value, and only when GetReaderCategory reports
		/// category 1 for the trimmed path. The runtime type of e chooses which fields are touched,
		/// and any other type is left unchanged. ShowRecordDetails calls this last, after
		/// EnablePanelControls, so these changes are applied on top of that general disable.
		/// </summary>
		void ResetPanelState( object e )
		{
			try
			{
				Logger.DeviceDebugging( Resources.GetString( 591265887 ) + e.ToString()
					, String.Empty, String.Empty,
				 Resources.GetString( 591265909 ), "Window1.disableItem", true );
				if ( isPlainMode && devicePath != Resources.GetString( 591283779 ) )
				{
					// The category is computed once from devicePath after TrimTrailingMarker and
					// is then used by whichever panel branch matches.
					byte readerCategory = GetReaderCategory( TrimTrailingMarker( devicePath ) );

					if ( e is OMNIKEYCardMan5x21_CLContent )
					{
						OMNIKEYCardMan5x21_CLContent eInstance = ( OMNIKEYCardMan5x21_CLContent )e;
						if ( readerCategory == 1 )
						{
							eInstance.AccessBox3.Text = eInstance.DetailBox2.Text = eInstance.DetailBox3.Text = MessageText.emptyString();
							eInstance.SettingLabel1.IsEnabled = eInstance.SettingLabel2.IsEnabled = eInstance.SettingLabel3.IsEnabled = eInstance.SettingLabel4.IsEnabled = false;
							eInstance.SettingLabel5.IsEnabled = eInstance.SettingLabel6.IsEnabled = eInstance.SettingLabel7.IsEnabled = eInstance.SettingLabel8.IsEnabled = false;
							eInstance.SettingLabel9.IsEnabled = eInstance.SettingLabel10.IsEnabled = eInstance.SettingLabel11.IsEnabled = eInstance.SettingLabel12.IsEnabled = eInstance.SettingLabel13.IsEnabled = false;
						}
					}
					else if ( e is CLreaderContent )
					{
						CLreaderContent eInstance = ( CLreaderContent )e;
						if ( readerCategory == 1 )
						{
							eInstance.AccessBox3.Text = eInstance.DetailBox2.Text = eInstance.DetailBox3.Text = MessageText.emptyString();
							eInstance.SettingLabel1.IsEnabled = eInstance.SettingLabel2.IsEnabled = eInstance.SettingLabel3.IsEnabled = eInstance.SettingLabel4.IsEnabled = false;
							eInstance.SettingLabel5.IsEnabled = eInstance.SettingLabel6.IsEnabled = eInstance.SettingLabel7.IsEnabled = eInstance.SettingLabel8.IsEnabled = false;
							eInstance.SettingLabel9.IsEnabled = eInstance.SettingLabel10.IsEnabled = eInstance.SettingLabel11.IsEnabled = eInstance.OptionLabel7.IsEnabled = eInstance.OptionLabel6.IsEnabled = false;
						}
					}
					else if ( e is ReaderContentControl )
					{
						ReaderContentControl eInstance = ( ReaderContentControl )e;
						if ( readerCategory == 1 )
						{
							// The same controls get both the grey foreground and IsEnabled = false
							// below.
							Brush gray = SystemColors.GrayTextBrush;
							eInstance.abv.Foreground = eInstance.abx.Foreground = eInstance.aca.Foreground = eInstance.acc.Foreground = gray;
							eInstance.acg.Foreground = eInstance.aci.Foreground = eInstance.ace.Foreground = eInstance.acl.Foreground = gray;
							eInstance.acj.Foreground = eInstance.ach.Foreground = eInstance.acf.Foreground = eInstance.acd.Foreground = gray;
							eInstance.acb.Foreground = eInstance.abu.Foreground = eInstance.abw.Foreground = eInstance.abz.Foreground = gray;
							eInstance.acu.Foreground = eInstance.acw.Foreground = eInstance.acy.Foreground = gray;
							eInstance.acv.Foreground = eInstance.acx.Foreground = eInstance.acz.Foreground = gray;
							// ace is given resource text as its content before it is disabled.
							eInstance.ace.Content = Resources.GetString( 591285341 );
							eInstance.acv.Text = MessageText.emptyString();
							eInstance.abv.IsEnabled = eInstance.abx.IsEnabled = eInstance.aca.IsEnabled = eInstance.acc.IsEnabled = false;
							eInstance.acg.IsEnabled = eInstance.aci.IsEnabled = eInstance.ace.IsEnabled = eInstance.acl.IsEnabled = false;
							eInstance.acj.IsEnabled = eInstance.ach.IsEnabled = eInstance.acf.IsEnabled = eInstance.acd.IsEnabled = false;
							eInstance.acb.IsEnabled = eInstance.abu.IsEnabled = eInstance.abw.IsEnabled = eInstance.abz.IsEnabled = eInstance.ack.IsEnabled = false;
						}
					}
				}
				Logger.DeviceDebugging( Resources.GetString( 591266729 ), String.Empty, String.Empty,
					Resources.GetString( 591265909 ), "Window1.disableItem", false );
			}
			catch ( Exception err )
			{
				// An exception skips the end log above and is logged here instead; nothing is
				// rethrown.
				Logger.DeviceDebugging( err.ToString(), "Error: ", "Window1.disableItem" );
			}
		}



		/// <summary>
		/// Passes a setting state to the control shown first in ContentHost, choosing the call by
		/// that control's runtime type. In isPlainMode with a non-empty devicePath the reader
		/// panels receive e; in image, firmware, debug and report modes the matching controls
		/// receive helpCursorActive instead. The mode blocks are evaluated independently, so more
		/// than one can run in a single call. Only Children[0] is ever inspected.
		/// </summary>
		void PropagateFlag( bool e )
		{
			try
			{
				Logger.DeviceDebugging( "Start disableSetting " + e.ToString()
						, String.Empty, String.Empty,
					 Resources.GetString( 591265909 ), "Window1.disableSetting", true );

				bool isEmptyList;
				// Plain mode also requires devicePath to differ from the excluded resource value,
				// the same exclusion that ResetPanelState uses.
				if ( isPlainMode && devicePath != String.Empty && devicePath != Resources.GetString( 591283779 ) )
				{
					isEmptyList = ( ContentHost.Children.Count == 0 ) ? true : false;
					if ( !isEmptyList )
					{
						var uiItem = ContentHost.Children[0];

						if ( uiItem is OMNIKEYCardMan5x21_CLContent )
						{
							OMNIKEYCardMan5x21_CLContent oInstance = ( OMNIKEYCardMan5x21_CLContent )uiItem;
							oInstance.HF_EnableSetting( e );
						}
						else if ( uiItem is CLreaderContent )
						{
							CLreaderContent oInstance = ( CLreaderContent )uiItem;
							oInstance.HF_EnableSetting( e );
						}
						else if ( uiItem is ReaderContentControl )
						{
							ReaderContentControl oInstance = ( ReaderContentControl )uiItem;
							oInstance.HF_EnableSetting( e );
						}
						else if ( uiItem is ReaderControl_HID_5127_CK_CL )
						{
							ReaderControl_HID_5127_CK_CL oInstance = ( ReaderControl_HID_5127_CK_CL )uiItem;
							oInstance.HF_EnableSetting( e );
						}

					}
				}

				isEmptyList = ( ContentHost.Children.Count == 0 ) ? true : false;
				if ( !isEmptyList )
				{
					var uiItemRFID = ContentHost.Children[0];

					// Here helpCursorActive is passed on: the RFID-type controls take it through
					// HF_EnableSettingS, and the settings control takes it through UpdateToolTips.
					if ( isImageMode && devicePath != String.Empty )
					{
						if ( uiItemRFID is RFIDSettingControl )
						{
							RFIDSettingControl orfidInstance = ( RFIDSettingControl )uiItemRFID;
							orfidInstance.HF_EnableSettingS( helpCursorActive );
						}
						else if ( uiItemRFID is ProxCardSettingContent )
						{
							ProxCardSettingContent oPRFIDInstance = ( ProxCardSettingContent )uiItemRFID;
							oPRFIDInstance.HF_EnableSettingS( helpCursorActive );
						}
						else if ( uiItemRFID is DFRReaderSettingControl )
						{
							DFRReaderSettingControl oProxOnlyInstance = ( DFRReaderSettingControl )uiItemRFID;
							oProxOnlyInstance.HF_EnableSetting( helpCursorActive );
						}
						else if ( uiItemRFID is ContactSettingControl )
						{
							ContactSettingControl oContactOnlyInstance = ( ContactSettingControl )uiItemRFID;
							oContactOnlyInstance.HF_EnableSetting( helpCursorActive );
						}
						else if ( uiItemRFID is ReaderSettingsControl )
						{
							ReaderSettingsControl o5025Instance = ( ReaderSettingsControl )uiItemRFID;
							o5025Instance.UpdateToolTips( helpCursorActive );
						}
					}
				}

				isEmptyList = ( ContentHost.Children.Count == 0 ) ? true : false;
				if ( !isEmptyList )
				{
					var uiItemFirmware = ContentHost.Children[0];

					// The firmware control receives helpCursorActive through HF_DisableUI.
					if ( firmwareEnabled && devicePath != String.Empty && uiItemFirmware is Firmware )
					{
						Firmware ofirmwareInstance = ( Firmware )uiItemFirmware;
						ofirmwareInstance.HF_DisableUI( helpCursorActive );
					}
				}

				isEmptyList = ( ContentHost.Children.Count == 0 ) ? true : false;
				if ( !isEmptyList )
				{
					var uiItemDebug = ContentHost.Children[0];

					if ( debugEnabled && devicePath != String.Empty && uiItemDebug is DebugControl )
					{
						DebugControl odebugInstance = ( DebugControl )uiItemDebug;
						odebugInstance.HF_EnableSetting( helpCursorActive );
					}
				}

				if ( isReportMode )
				{
					var uiItemTest = ContentHost.Children[0];

					if ( uiItemTest is OSSetting )
					{
						OSSetting oTestInstance = ( OSSetting )uiItemTest;
						oTestInstance.HF_EnableSetting( helpCursorActive );
					}
				}
			}
			catch ( Exception err )
			{
				Logger.DeviceDebugging( err.ToString(), "Error: ", "Window1.disableSetting" );
			}

			// This end log sits after the catch, so it is written whether or not an exception
			// occurred.
			Logger.DeviceDebugging( Resources.GetString( 591266729 )
					, String.Empty, String.Empty,
				 Resources.GetString( 591265909 ), "Window1.disableSetting", false );
		}

		/// <summary>
		/// Builds firmware version display text from ver and hardware. The hardware string tests
		/// come first and win over the number, and ver is formatted only if none of them match.
		/// Values above 1000000 split as ver / 1000000 and (ver % 1000000) / 10000, so 2030000
		/// gives 2 and 3. Smaller non-zero values split as ver / 100 and ver % 100, so 125 gives 1
		/// and 25, and each pair is joined with resource separator and suffix strings. A null
		/// hardware throws inside the try, is logged, and String.Empty is returned.
		/// </summary>
		public string FormatValue( uint ver, string hardware )
		{
			string strRetVal = String.Empty;

			try
			{
				Logger.DeviceDebugging( Resources.GetString( 591289249 ) + ver.ToString(),
					Resources.GetString( 591284864 ) + hardware, String.Empty, Resources.GetString( 591265909 ),
					"Window1.updateFirmwareVersion", true );

				// For this hardware, only ver 64 selects the first resource string; every other
				// value, including 0, selects the alternative.
				if ( hardware.Contains( "H101" ) )
				{
					if ( ver == 64 )
						strRetVal = Resources.GetString( 591289165 );
					else
						strRetVal = Resources.GetString( 591289178 );
				}
				else if ( hardware.Contains( "ACR122" ) || hardware.Contains( "ACR128" ) )
				{
					strRetVal = Resources.GetString( 591285341 );
				}
				else if ( hardware.Contains( Resources.GetString( 591286934 ) ) )
				{
					strRetVal = Resources.GetString( 591289194 );
				}
				else if ( ver > 1000000 )
				{
					// The test is strictly greater, so ver = 1000000 falls through to the last
					// branch and yields 10000 and 0.
					strRetVal = ( ver / 1000000 ).ToString() + Resources.GetString( 591285333 )
						+ ( ( ver % 1000000 ) / 10000 ).ToString() + Resources.GetString( 591289208 );
				}
				else if ( ver == 0 )
				{
					// Zero is tested after the large-value case, so it never reaches the
					// divide-by-100 formatting.
					strRetVal = MessageText.emptyString();
				}
				else
					strRetVal = ( ver / 100 ).ToString() + Resources.GetString( 591285333 )
						+ ( ver % 100 ).ToString() + Resources.GetString( 591289091 );

				Logger.DeviceDebugging( Resources.GetString( 591289249 ) + strRetVal,
					String.Empty, String.Empty, Resources.GetString( 591265909 ),
					"Window1.updateFirmwareVersion", false );
			}
			catch ( Exception err )
			{
				Logger.DeviceDebugging( err.ToString(), "Error: ", "Window1.updateFirmwareVersion" );
			}

			// strRetVal stays String.Empty if an exception occurred before any branch assigned it.
			return strRetVal;
		}


		/// <summary>
		/// Clears and disables reader panel e when readerState has bit 0x0010 or 0x0200 set, or
		/// when equipmentSupport is 0; otherwise only entry and exit are logged. devicePath must
		/// map through FindFileIndex to an index 0..19, which also addresses deviceState.Items.
		/// Resource substrings of devicePath choose the branch and the cast type, and status text,
		/// emptied fields, grey labels and EnablePanelControls(false) follow. Bit 0x0200 wins the
		/// status text: readerState 0x0210 shows the in-use text, while 0x0010 alone or
		/// equipmentSupport 0 shows not-ready.
		/// </summary>
		void ShowRecordDetails( object e, uint readerState, uint equipmentSupport )
		{
			try
			{
				Logger.DeviceDebugging( Resources.GetString( 591265887 ) + e.ToString(),
					Resources.GetString( 591289102 ) + readerState.ToString(),
					Resources.GetString( 591289124 ) + equipmentSupport.ToString(),
					Resources.GetString( 591265909 ), "Window1.disableAccessControl", true );
				int readerType;
				if ( ( readerState & ( uint )0x0010 ) == ( uint )0x0010 || ( readerState & ( uint )0x0200 ) == ( uint )0x0200 || equipmentSupport == 0 )
				{
					// lastCompareText is cleared whenever the condition holds, even if the index
					// check below fails.
					lastCompareText = String.Empty;
					readerType = FindFileIndex( devicePath );
					// An index outside 0..19, including a negative result from FindFileIndex,
					// skips all panel changes.
					if ( readerType >= 0 && readerType <= 19 )
					{
						ResetTagBuffers( readerType );

						// Each test looks up a resource string by id and checks whether devicePath
						// contains it.
						Func<int, bool> pathContains = id => devicePath.Contains( Resources.GetString( id ) );
						Brush gray = SystemColors.GrayTextBrush;

						// The outer test needs one of six path matches, e of one of three panel
						// types, and the absence of one excluded path string; ReaderContentControl
						// panels skip it and go to the else-if further down.
						if ( ( pathContains( 591283728 ) || pathContains( 591283394 ) || pathContains( 591283321 )
								|| pathContains( 591283340 ) || pathContains( 591283367 ) || pathContains( 591272928 ) )
							&& ( e is OMNIKEYCardMan5x21_CLContent || e is CLreaderContent || e is ReaderControl_HID_5127_CK_CL )
							&& !pathContains( 591283737 ) )
						{
							// Inside the outer branch, the path strings rather than the type test
							// decide which type e is cast to; if the two disagree, the cast throws
							// and the catch logs it.
							if ( pathContains( 591283119 ) || pathContains( 591282946 ) || pathContains( 591267613 )
								|| pathContains( 591282714 ) || pathContains( 591282794 ) || pathContains( 591283420 )
								|| pathContains( 591283708 ) || pathContains( 591283625 ) || pathContains( 591283747 )
								|| pathContains( 591267588 ) )
							{
								OMNIKEYCardMan5x21_CLContent eInstance = ( OMNIKEYCardMan5x21_CLContent )e;
								if ( ( readerState & ( uint )0x0200 ) == ( uint )0x0200 )
									eInstance.StatusBox.Text = MessageText.inUseString();
								else if ( ( readerState & ( uint )0x0010 ) == ( uint )0x0010 || equipmentSupport == 0 )
									eInstance.StatusBox.Text = MessageText.notReadyString();

								eInstance.OptionCheckBox.IsEnabled = false;
								eInstance.OptionLabel1.Foreground = eInstance.OptionLabel2.Foreground = eInstance.OptionLabel3.Foreground = eInstance.OptionLabel4.Foreground
									= eInstance.OptionLabel5.Foreground = eInstance.OptionLabel6.Foreground = eInstance.OptionLabel7.Foreground = gray;
								eInstance.OptionLabel1.IsEnabled = eInstance.OptionLabel2.IsEnabled = eInstance.OptionLabel3.IsEnabled = eInstance.OptionLabel4.IsEnabled
									= eInstance.OptionLabel5.IsEnabled = eInstance.OptionLabel6.IsEnabled = eInstance.OptionLabel7.IsEnabled = false;
								eInstance.AccessBox1.Text = string.Empty;
								eInstance.AccessBox2.Text = string.Empty;
								eInstance.AccessBox4.Text = MessageText.emptyString();
								eInstance.AccessBox3.Text = string.Empty;
								eInstance.InfoBox.Text = eInstance.DetailBox1.Text = MessageText.emptyString();
								eInstance.DetailBox2.Text = eInstance.DetailBox3.Text = MessageText.emptyString();
								// HF_EnableSetting receives helpCursorActive first, then
								// EnablePanelControls disables the panel, and ResetPanelState
								// applies the category-1 changes last.
								eInstance.HF_EnableSetting( helpCursorActive );
								EnablePanelControls( eInstance, false );
								ResetPanelState( eInstance );
							}
							else if ( pathContains( 591283394 ) || pathContains( 591283321 )
								|| pathContains( 591283340 ) || pathContains( 591283367 ) )
							{
								ReaderControl_HID_5127_CK_CL eInstance = ( ReaderControl_HID_5127_CK_CL )e;
								eInstance.AccessBox1.Text = string.Empty;
								eInstance.AccessBox2.Text = string.Empty;
								eInstance.AccessBox4.Text = MessageText.emptyString();
								eInstance.AccessBox3.Text = string.Empty;
								eInstance.InfoBox.Text = eInstance.DetailBox1.Text = MessageText.emptyString();
								eInstance.DetailBox2.Text = eInstance.DetailBox3.Text = MessageText.emptyString();
								// The option boxes and caption are cleared for only two of the
								// four path matches that reach this branch.
								if ( pathContains( 591283394 ) || pathContains( 591283321 ) )
								{
									eInstance.OptionBox1.Text = eInstance.OptionBox2.Text = eInstance.OptionBox3.Text = MessageText.emptyString();
									eInstance.OptionBox4.Text = eInstance.OptionBox5.Text = eInstance.OptionBox6.Text = MessageText.emptyString();
									eInstance.OptionCaption.Content = MessageText.emptyString();
								}
								// This branch calls neither HF_EnableSetting nor ResetPanelState.
								EnablePanelControls( eInstance, false );

								// When the item's first MemoryDump byte is 11 or its Model is 1,
								// the rfid host is cleared and given a new RFIDAntenna, so
								// repeated calls keep a single antenna child.
								if ( deviceState.Items[readerType].Metadata.MemoryDump[0] == 11 || deviceState.Items[readerType].Metadata.Model == 1 )
								{
									RFIDAntenna antenna = new RFIDAntenna();
									eInstance.rfid.Children.Clear();
									eInstance.rfid.Children.Add( antenna );
									antenna.st_RFIDInfo.Text = MessageText.antennaString();
								}
							}
							else if ( pathContains( 591282942 ) || pathContains( 591272928 ) )
							{
								// In this branch the detail boxes are hidden rather than cleared.
								CLreaderContent eInstance = ( CLreaderContent )e;
								if ( ( readerState & ( uint )0x0200 ) == ( uint )0x0200 )
									eInstance.StatusBox.Text = MessageText.inUseString();
								else if ( ( readerState & ( uint )0x0010 ) == ( uint )0x0010 || equipmentSupport == 0 )
									eInstance.StatusBox.Text = MessageText.notReadyString();

								eInstance.OptionCheckBox.IsEnabled = false;
								eInstance.OptionLabel1.Foreground = eInstance.OptionLabel2.Foreground = eInstance.OptionLabel3.Foreground
									= eInstance.OptionLabel4.Foreground = eInstance.OptionLabel5.Foreground = eInstance.ExtraOptionLabel.Foreground = gray;
								eInstance.OptionLabel1.IsEnabled = eInstance.OptionLabel2.IsEnabled = eInstance.OptionLabel3.IsEnabled = eInstance.OptionLabel4.IsEnabled
									= eInstance.OptionLabel5.IsEnabled = eInstance.OptionLabel6.IsEnabled = eInstance.OptionLabel7.IsEnabled = false;
								eInstance.AccessBox1.Text = string.Empty;
								eInstance.AccessBox2.Text = string.Empty;
								eInstance.AccessBox3.Text = string.Empty;
								eInstance.AccessBox4.Text = MessageText.emptyString();
								eInstance.InfoBox.Text = MessageText.emptyString();
								// Hidden keeps the boxes' layout space, and the final else branch
								// sets them back to Visible.
								eInstance.DetailBox1.Visibility = eInstance.DetailBox2.Visibility = eInstance.DetailBox3.Visibility = Visibility.Hidden;
								eInstance.HF_EnableSetting( helpCursorActive );
								EnablePanelControls( eInstance, false );
								ResetPanelState( eInstance );
							}
							else
							{
								// This is the fallback for outer-branch paths that match none of
								// the sub-branches above.
								CLreaderContent eInstance = ( CLreaderContent )e;
								if ( ( readerState & ( uint )0x0200 ) == ( uint )0x0200 )
									eInstance.StatusBox.Text = MessageText.inUseString();
								else if ( ( readerState & ( uint )0x0010 ) == ( uint )0x0010 || equipmentSupport == 0 )
									eInstance.StatusBox.Text = MessageText.notReadyString();

								// Substring drops the last two characters of devicePath before
								// NeedsNoClProcessing, and a path shorter than two characters
								// throws into the catch. The result chooses between the
								// placeholder text and an empty box.
								if ( NeedsNoClProcessing( devicePath.Substring( 0, devicePath.Length - 2 ) ) )
									eInstance.AccessBox2.Text = MessageText.emptyString();
								else
									eInstance.AccessBox2.Text = string.Empty;
								eInstance.AccessBox1.Text = string.Empty;
								eInstance.AccessBox4.Text = MessageText.emptyString();
								eInstance.DetailBox1.Visibility = eInstance.DetailBox2.Visibility = eInstance.DetailBox3.Visibility = Visibility.Visible;
								eInstance.OptionCheckBox.IsEnabled = false;
								eInstance.OptionLabel1.Foreground = eInstance.OptionLabel2.Foreground = eInstance.OptionLabel3.Foreground = eInstance.OptionLabel4.Foreground
									= eInstance.OptionLabel5.Foreground = eInstance.OptionLabel6.Foreground = eInstance.OptionLabel7.Foreground = gray;
								eInstance.OptionLabel1.IsEnabled = eInstance.OptionLabel2.IsEnabled = eInstance.OptionLabel3.IsEnabled = eInstance.OptionLabel4.IsEnabled
									= eInstance.OptionLabel5.IsEnabled = eInstance.OptionLabel6.IsEnabled = eInstance.OptionLabel7.IsEnabled = false;
								eInstance.InfoBox.Text = MessageText.emptyString();
								eInstance.DetailBox1.Text = MessageText.emptyString();
								eInstance.DetailBox2.Text = eInstance.DetailBox3.Text = MessageText.emptyString();
								eInstance.HF_EnableSetting( helpCursorActive );
								EnablePanelControls( eInstance, false );
								ResetPanelState( eInstance );
							}
						}
						else if ( e is ReaderContentControl )
						{
							// Follows the same sequence as the panel branches above, using this
							// control's own fields.
							ReaderContentControl eInstance = ( ReaderContentControl )e;
							if ( ( readerState & ( uint )0x0200 ) == ( uint )0x0200 )
								eInstance.abt.Text = MessageText.inUseString();
							else if ( ( readerState & ( uint )0x0010 ) == ( uint )0x0010 || equipmentSupport == 0 )
								eInstance.abt.Text = MessageText.notReadyString();

							eInstance.acx.Text = MessageText.emptyString();
							eInstance.acv.Text = MessageText.emptyString();
							eInstance.acz.Text = MessageText.emptyString();
							if ( NeedsNoClProcessing( devicePath.Substring( 0, devicePath.Length - 2 ) ) )
								eInstance.aco.Text = MessageText.emptyString();
							else
								eInstance.aco.Text = string.Empty;
							eInstance.acm.IsEnabled = false;
							eInstance.acn.Foreground = eInstance.acp.Foreground = eInstance.acr.Foreground
								= eInstance.acu.Foreground = eInstance.acy.Foreground = eInstance.acw.Foreground = gray;
							eInstance.acn.IsEnabled = eInstance.acp.IsEnabled = eInstance.acr.IsEnabled
								= eInstance.acu.IsEnabled = eInstance.acw.IsEnabled = eInstance.acy.IsEnabled = false;
							eInstance.acq.Text = string.Empty;
							eInstance.act.Text = MessageText.emptyString();
							eInstance.HF_EnableSetting( helpCursorActive );
							EnablePanelControls( eInstance, false );
							ResetPanelState( eInstance );
						}
					}
				}
			}
			catch ( Exception err )
			{
				// An exception from a cast, an index or Substring ends the work here, while the
				// end log below still runs.
				Logger.DeviceDebugging( err.ToString(), "Error: ", "Window1.disableAccessControl" );
			}

			Logger.DeviceDebugging( Resources.GetString( 591266729 ), String.Empty, String.Empty,
				Resources.GetString( 591265909 ), "Window1.disableAccessControl", false );
		}

	}
}
