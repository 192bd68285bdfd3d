/*
 * Main options window that ties startup setup, extra system-menu items and a polling timer
 * together. The constructor keeps the handle it is given, then runs InitializeSettings, which
 * resets side-menu state and builds the card table, the lookup dictionaries and the 100 ms timer;
 * after that it loads the settings table. If any of this fails, the error is logged and the
 * application is asked to shut down. OnLoaded relies on that earlier setup: it reads panelWidth
 * and aTimer, adds three system-menu items, hooks WindowProc into the window's messages and starts
 * the timer. From then on, each tick runs RefreshCardStatus on the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using KbwToCcidSwitchApi;

namespace App.Options {
	public sealed partial class MainWindow : System.Windows.Window {
		#region Native method

		/// <summary>
		/// GetSystemMenu called with bRevert false returns the window menu handle that OnLoaded
		/// then modifies with InsertMenu.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
		public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		/// <summary>
		/// Inserts one text item into hMenu; wFlags chooses whether Item is read as a position or a
		/// command ID, and wIDNextItem is the command ID the new item sends.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "InsertMenu")]
		public static extern bool InsertMenu(IntPtr hMenu, int Item, int wFlags, int wIDNextItem, string lpNewItem);

		[DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
		static extern int GetActiveWindow();
		#endregion

		#region Global Var.

		/// <summary>
		/// Most state fields are only given their first values here or in InitializeSettings; the
		/// code that uses them further is outside this part of the class.
		/// </summary>
		private byte keyState = 0;

		private bool isLoaded = false;
		private bool isBusy = false;

		private int retryCount = 1;
		private int pageIndex = 1;
		private int columnCount = 1;
		private byte modeFlags = 0;
		private byte colorIndex = 0;

		private int stepCount = 1;
		private uint licenseFlag = 0u;

		/// <summary>
		/// Default Profile instance, created when the window object is constructed, before
		/// InitializeComponent runs.
		/// </summary>
		private Profile catalog = new Profile();

		private bool helpMode = false;

		byte[] buffer = new byte[256];

		private bool isCapturing = false;
		private bool isEnabledFlag = false;
		/// <summary>
		/// Passed to both EditorService calls in InitializeSettings, so it must be set before they
		/// run; it becomes 1 only when IsKioskOperationMode returns true.
		/// </summary>
		private byte decodeKey = 0;
		/// <summary>
		/// Set to 1 in InitializeSettings when the environment text returned by EditorService
		/// contains any of three lookup strings.
		/// </summary>
		private byte filterMode = 0;

		private List<string> messages = new List<string>();
		/// <summary>
		/// The field is declared as SessionInfo but holds a SessionTracker created in active mode.
		/// </summary>
		private SessionInfo keyStateHolder = new SessionTracker(SessionMode.Active);
		private byte failureCount = 0;

		// side menu state
		private bool isLocked,
					isExpanded,
					isCollapsing,
					isConnected,
					applyInputs,
					applyNotes,
					applyHeader,
					isDetailMode,
					applyDetails;

		/// <summary>
		/// Full side-panel width, 240 after InitializeSettings; OnLoaded sets the border 24 less,
		/// so 216.
		/// </summary>
		private double panelWidth;
		private Button selectedButton;

		// data view
		private System.Data.DataTable cardRows;
		private System.Data.DataTable detailTable;

		private InstallerPage deviceProfile;
		private ModeSelectorPanel deviceLink;

		/// <summary>
		/// Handle passed into the constructor; it is separate from the window's own handle that
		/// GetWindowHandle returns.
		/// </summary>
		private IntPtr cardHandle;
		private int selectedIndex;
		private string currentKey;

		private DeviceSession pendingState;

		private CardDetails cardInfo;

		/// <summary>
		/// Allocated with four default entries in InitializeSettings.
		/// </summary>
		private ZendaFen.S_623_REGISTER_SETTINGS[] registerSettings;

		private CardDetails pendingCardInfo;

		// save file dialog
		private Microsoft.Win32.SaveFileDialog saveDialog;

		private string currentStatus;
		private string lastStatus;
		private string currentLayout;
		private string pendingLayout;

		private System.Collections.Generic.Dictionary<string, string> labelMap;
		private System.Collections.Generic.Dictionary<string, string> iconMap;
		private System.Collections.Generic.Dictionary<string, string> platformKeyMap;

		private System.Collections.ArrayList keyLog;
		private System.Collections.ArrayList listLines;

		/// <summary>
		/// 100 ms timer created in InitializeSettings but subscribed and enabled only at the end of
		/// OnLoaded.
		/// </summary>
		private System.Timers.Timer aTimer;
		private System.Collections.ArrayList commandQueue;
		private KeyEntryPanel deviceMonitor;

		private bool isMinimized;

		#endregion

		// MenuKeyboard mapping table
		public IList<KeyboardData> keyboardData;


		/// <summary>
		/// hwnd is passed by ref, but the constructor only copies it into cardHandle and never
		/// writes back to it.
		/// </summary>
		public MainWindow(ref IntPtr hwnd) {

			cardHandle = hwnd;

			InitializeComponent();

			try {

				// Must run before LoadSettingsTable and before OnLoaded, because it creates aTimer
				// and the tables that later code reads.
				InitializeSettings();

				// Start marker of a logging pair: the call after ShowPopUp passes the same final
				// string with false instead of true.
				Diagnostics2.oh(StringTable.qp(-1287335763) + cardHandle.ToString(StringTable.qp(-1287355600)),
					string.Empty,
					string.Empty,
					StringTable.qp(-1287352632),
					StringTable.qp(-1287335756),
					true);

					LoadSettingsTable();

			} catch(System.Exception ex) {

				// When setup fails, the error is logged and shutdown is requested only if a WPF
				// Application exists; the early return skips the popup and the closing log call.
				Diagnostics2.oh(ex.Message.ToString(),
					StringTable.qp(-1287352978),
					StringTable.qp(-1287335756));
				if (System.Windows.Application.Current != null) {
					System.Windows.Application.Current.Shutdown();
				}
				return;
			}

			// The popup is created and auto-run only after setup has succeeded; the IsOpen value
			// is read and discarded.
			ShowPopUp showform = new ShowPopUp();
			showform.AutoRun();
			_ = showform.IsOpen;

			Diagnostics2.oh(
				StringTable.qp(-1287352972),
				string.Empty,
				string.Empty,
				StringTable.qp(-1287352632),
				StringTable.qp(-1287335756),
				false);
		}
		/// <summary>
		/// WindowInteropHelper.Handle stays IntPtr.Zero until WPF has created the native window, so
		/// call this only from Loaded or later, not in the constructor.
		/// </summary>
		public IntPtr GetWindowHandle() {

			IntPtr mainWndHandle = new System.Windows.Interop.WindowInteropHelper(this).Handle;

			return mainWndHandle;
		}

		private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
		{

			try {
				// Logs the sender and the event arguments. Its final string argument matches the
				// closing call at the end of the method, where the flag is false.
				Diagnostics2.oh(
					StringTable.qp(-1287352798) + sender.ToString(),
					StringTable.qp(-1287327926) + e.ToString(),
					string.Empty, 
					StringTable.qp(-1287352632),
					StringTable.qp(-1287327896),
					true);

				// Gets the window's system menu so that items can be added to it directly.
				IntPtr vhMenu = GetSystemMenu(this.GetWindowHandle(), false);
				// Flag 1024 is the Win32 MF_BYPOSITION value, so 7, 8 and 9 are zero-based
				// positions. Each insert shifts later items down, and inserting in rising order
				// places the three items side by side, with command IDs 1003, 1002 and 1001 in
				// menu order.
				InsertMenu(vhMenu, 7, 1024, 1003, StringTable.qp(-1287327884));
				InsertMenu(vhMenu, 8, 1024, 1002, StringTable.qp(-1287327973));
				InsertMenu(vhMenu, 9, 1024, 1001, StringTable.qp(-1287327967));

				// Routes this window's Win32 messages through WindowProc. System-menu commands
				// reach the window only as messages, so this hook is the only path to them.
				System.Windows.Interop.HwndSource hs = System.Windows.Interop.HwndSource.FromHwnd(GetWindowHandle());
				hs.AddHook(WindowProc);

				MenuKeyboard();

				// Uses the panelWidth that InitializeSettings set to 240, giving 216.
				sidebarBorder.Width = panelWidth - 24;

				// Clears the margins on the content, dock, button and footer elements and hides
				// the status indicator after the layout has loaded.
				ContentScroller.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				SidePanelDock.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				ContentDock.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				FirstButton.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				SecondButton.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				ThirdButton.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				FourthButton.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				FifthButton.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				SixthButton.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				SeventhButton.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				FooterBorder.Margin = new System.Windows.Thickness(0, 0, 0, 0);
				StatusIndicator.Visibility = Visibility.Hidden;
			} catch (System.Exception ex) {
				// Logs the error and requests shutdown, then throws the exception again so that
				// the Loaded event still fails. The timer below is never started in this case.
				Diagnostics2.oh(ex.Message.ToString(),
					StringTable.qp(-1287352978),
					StringTable.qp(-1287335756));

				if (System.Windows.Application.Current != null) {
					System.Windows.Application.Current.Shutdown(); 
				}

				throw ex;
			}

			
			// The timer is subscribed and started only after all Loaded setup has succeeded, so
			// RefreshCardStatus never runs on a half-built window.
			aTimer.Elapsed += OnTimerElapsed;
			aTimer.Enabled = true;
			Diagnostics2.oh(
				StringTable.qp(-1287352972),
				string.Empty,
				string.Empty,
				StringTable.qp(-1287352632),
				StringTable.qp(-1287327896),
				false);
		}

		/// <summary>
		/// Resets state and builds the data structures used by the rest of the window. The
		/// constructor calls it inside its try block, so any exception here shuts the application
		/// down.
		/// </summary>
		public void InitializeSettings()
		{

			// Must come before the EditorService calls below, which read decodeKey.
			if (EnvironmentCheck.IsKioskOperationMode()) { decodeKey = (byte)(1); }

			Diagnostics2.oh(string.Empty, 
				string.Empty, 
				string.Empty, 
				StringTable.qp(-1287352632), 
				StringTable.qp(-1287327951), 
				true);
			//
			isLocked = isConnected = applyInputs = applyNotes = false;
			// The side menu starts unlocked and disconnected, with no inputs, notes, header or
			// details applied. Both isCollapsing and isExpanded start true.
			applyDetails = applyHeader = isDetailMode = false;
			isCollapsing = isExpanded = true;
			//
			this.panelWidth = 240;
			// The border starts at the full 240 here; OnLoaded later narrows it by 24.
			sidebarBorder.Width = this.panelWidth;
			//
			menuToggle.ToolTip = TooltipText.CollapseMenu();
			//
			pendingCardInfo = default(CardDetails);
			//
			cardRows = new System.Data.DataTable();
			// The card table has a single string column, named by a lookup string.
			cardRows.Columns.Add(StringTable.qp(-1287327784), typeof(string));
			//
			aTimer = new System.Timers.Timer(100);
			//
			helpMode = false;
			//
			lastStatus = string.Empty;
			//
			pendingLayout = currentLayout = currentKey = string.Empty;
			//
			HelpButton.ToolTip = TooltipText.ShowHelp();
			//
			selectedIndex = 0;
			// These start as default values and are replaced later by other code.
			pendingState = default(DeviceSession);
			cardInfo = default(CardDetails);
			registerSettings = new ZendaFen.S_623_REGISTER_SETTINGS[4];
			//
			commandQueue = new System.Collections.ArrayList();
			//
			listLines = new System.Collections.ArrayList();
			//
			labelMap = new System.Collections.Generic.Dictionary<string, string>()
			{
				{StringTable.qp(-1287327789), StringTable.qp(-1287327754)}, {StringTable.qp(-1287327848), string.Empty},
				{StringTable.qp(-1287327837), StringTable.qp(-1287328186)}, {StringTable.qp(-1287328152), StringTable.qp(-1287328141)},
				{StringTable.qp(-1287328235), StringTable.qp(-1287328200)}, {StringTable.qp(-1287328062), StringTable.qp(-1287328027)},
				{StringTable.qp(-1287328113), StringTable.qp(-1287328110)}, {StringTable.qp(-1287328076), StringTable.qp(-1287328417)},
				{StringTable.qp(-1287328415), string.Empty}, {StringTable.qp(-1287328506), string.Empty},
				{StringTable.qp(-1287328474), string.Empty}, {StringTable.qp(-1287328320), string.Empty},
				{StringTable.qp(-1287328279), string.Empty}, {StringTable.qp(-1287328381), StringTable.qp(-1287328324)},
				{StringTable.qp(-1287328698), StringTable.qp(-1287328663)}, {StringTable.qp(-1287328653), StringTable.qp(-1287328746)},
				{StringTable.qp(-1287328712), StringTable.qp(-1287328545)}, {StringTable.qp(-1287328543), StringTable.qp(-1287328628)},
				{StringTable.qp(-1287328618), StringTable.qp(-1287328628)}, {StringTable.qp(-1287328581), StringTable.qp(-1287328930)},
				{StringTable.qp(-1287328928), StringTable.qp(-1287329018)}, {StringTable.qp(-1287354201), StringTable.qp(-1287328984)},
				{StringTable.qp(-1287354537), StringTable.qp(-1287328984)}, {StringTable.qp(-1287354617), StringTable.qp(-1287328984)},
				{StringTable.qp(-1287354570), StringTable.qp(-1287328974)}, {StringTable.qp(-1287354395), StringTable.qp(-1287328974)},
				{StringTable.qp(-1287354474), string.Empty}, {StringTable.qp(-1287354811), string.Empty},
				{StringTable.qp(-1287354762), string.Empty}, {StringTable.qp(-1287354863), string.Empty},
				{StringTable.qp(-1287328812), string.Empty}, {StringTable.qp(-1287328769), string.Empty},
				{StringTable.qp(-1287328867), string.Empty}, {StringTable.qp(-1287353888), string.Empty},
				{StringTable.qp(-1287328842), StringTable.qp(-1287329191)}, {StringTable.qp(-1287329181), StringTable.qp(-1287329279)},
				{StringTable.qp(-1287345314), StringTable.qp(-1287329237)}, {StringTable.qp(-1287329075), StringTable.qp(-1287329237)},
				{StringTable.qp(-1287329065), StringTable.qp(-1287329027)}, {StringTable.qp(-1287329145), StringTable.qp(-1287329106)},
				{StringTable.qp(-1287329104), StringTable.qp(-1287329441)}, {StringTable.qp(-1287329439), StringTable.qp(-1287329441)},
				{StringTable.qp(-1287329525), StringTable.qp(-1287328141)}, {StringTable.qp(-1287329514), StringTable.qp(-1287328141)},
				{StringTable.qp(-1287329476), StringTable.qp(-1287328141)}, {StringTable.qp(-1287329333), StringTable.qp(-1287329299)},
				{StringTable.qp(-1287353889), StringTable.qp(-1287329299)}, {StringTable.qp(-1287329289), StringTable.qp(-1287329388)},
				{StringTable.qp(-1287345307), StringTable.qp(-1287329346)}, {StringTable.qp(-1287329727), StringTable.qp(-1287329681)},
				{StringTable.qp(-1287329679), StringTable.qp(-1287329027)}, {StringTable.qp(-1287329772), StringTable.qp(-1287329027)},
				{StringTable.qp(-1287329729), StringTable.qp(-1287329572)}, {StringTable.qp(-1287329562), StringTable.qp(-1287329572)},
				{StringTable.qp(-1287329656), StringTable.qp(-1287329632)}, {StringTable.qp(-1287329974), StringTable.qp(-1287329632)},
				{StringTable.qp(-1287329950), StringTable.qp(-1287329632)}, {StringTable.qp(-1287330027), StringTable.qp(-1287329632)},
				{StringTable.qp(-1287354121), StringTable.qp(-1287327754)}, {StringTable.qp(-1287354169), StringTable.qp(-1287328141)}
			};
			// Has the same keys in the same order as labelMap, but some values differ. In both
			// initializers a repeated key throws ArgumentException, which the constructor's catch
			// turns into a shutdown.
			iconMap = new System.Collections.Generic.Dictionary<string, string>()
			{
				{StringTable.qp(-1287327789), StringTable.qp(-1287328746)}, {StringTable.qp(-1287327848), string.Empty},
				{StringTable.qp(-1287327837), StringTable.qp(-1287328186)}, {StringTable.qp(-1287328152), StringTable.qp(-1287328141)},
				{StringTable.qp(-1287328235), StringTable.qp(-1287328200)}, {StringTable.qp(-1287328062), StringTable.qp(-1287328027)},
				{StringTable.qp(-1287328113), StringTable.qp(-1287328110)}, {StringTable.qp(-1287328076), StringTable.qp(-1287328417)},
				{StringTable.qp(-1287328415), string.Empty}, {StringTable.qp(-1287328506), string.Empty},
				{StringTable.qp(-1287328474), string.Empty}, {StringTable.qp(-1287328320), string.Empty},
				{StringTable.qp(-1287328279), string.Empty}, {StringTable.qp(-1287328381), StringTable.qp(-1287328324)},
				{StringTable.qp(-1287328698), StringTable.qp(-1287328663)}, {StringTable.qp(-1287328653), StringTable.qp(-1287328746)},
				{StringTable.qp(-1287328712), StringTable.qp(-1287328545)}, {StringTable.qp(-1287328543), StringTable.qp(-1287328628)},
				{StringTable.qp(-1287328618), StringTable.qp(-1287328628)}, {StringTable.qp(-1287328581), StringTable.qp(-1287329848)},
				{StringTable.qp(-1287328928), StringTable.qp(-1287329848)}, {StringTable.qp(-1287354201), StringTable.qp(-1287329838)},
				{StringTable.qp(-1287354537), StringTable.qp(-1287329838)}, {StringTable.qp(-1287354617), StringTable.qp(-1287329838)},
				{StringTable.qp(-1287354570), StringTable.qp(-1287329804)}, {StringTable.qp(-1287354395), StringTable.qp(-1287329804)},
				{StringTable.qp(-1287354474), string.Empty}, {StringTable.qp(-1287354811), string.Empty},
				{StringTable.qp(-1287354762), string.Empty}, {StringTable.qp(-1287354863), string.Empty},
				{StringTable.qp(-1287328812), string.Empty}, {StringTable.qp(-1287328769), string.Empty},
				{StringTable.qp(-1287328867), string.Empty}, {StringTable.qp(-1287353888), string.Empty},
				{StringTable.qp(-1287328842), StringTable.qp(-1287329191)}, {StringTable.qp(-1287329181), StringTable.qp(-1287329027)},
				{StringTable.qp(-1287345314), StringTable.qp(-1287329890)}, {StringTable.qp(-1287329075), StringTable.qp(-1287329890)},
				{StringTable.qp(-1287329065), StringTable.qp(-1287329027)}, {StringTable.qp(-1287329145), StringTable.qp(-1287329106)},
				{StringTable.qp(-1287329104), StringTable.qp(-1287329441)}, {StringTable.qp(-1287329439), StringTable.qp(-1287329441)},
				{StringTable.qp(-1287329525), StringTable.qp(-1287328141)}, {StringTable.qp(-1287329514), StringTable.qp(-1287328141)},
				{StringTable.qp(-1287329476), StringTable.qp(-1287328141)}, {StringTable.qp(-1287329333), StringTable.qp(-1287329299)},
				{StringTable.qp(-1287353889), StringTable.qp(-1287329299)}, {StringTable.qp(-1287329289), StringTable.qp(-1287329888)},
				{StringTable.qp(-1287345307), StringTable.qp(-1287330230)}, {StringTable.qp(-1287329727), StringTable.qp(-1287329681)},
				{StringTable.qp(-1287329679), StringTable.qp(-1287329027)}, {StringTable.qp(-1287329772), StringTable.qp(-1287329027)},
				{StringTable.qp(-1287329729), StringTable.qp(-1287330195)}, {StringTable.qp(-1287329562), StringTable.qp(-1287330195)},
				{StringTable.qp(-1287329656), StringTable.qp(-1287330185)}, {StringTable.qp(-1287329974), StringTable.qp(-1287330185)},
				{StringTable.qp(-1287329950), StringTable.qp(-1287330185)}, {StringTable.qp(-1287330027), StringTable.qp(-1287330185)},
				{StringTable.qp(-1287354121), StringTable.qp(-1287328746)}, {StringTable.qp(-1287354169), StringTable.qp(-1287328141)}
			};

			// A 4-byte IntPtr means a 32-bit process and 8 bytes means 64-bit. The two maps differ
			// only in the value of their first key. For any other size, platformKeyMap stays null.
			if(System.IntPtr.Size == 4) {
				platformKeyMap = new Dictionary<string, string> {
					{StringTable.qp(-1287330279), StringTable.qp(-1287330265)},
					{StringTable.qp(-1287330254), StringTable.qp(-1287330112)},
					{StringTable.qp(-1287330068), StringTable.qp(-1287330079)},
					{StringTable.qp(-1287330164), StringTable.qp(-1287330147)}
				};
			} else if(System.IntPtr.Size == 8) {
				platformKeyMap = new Dictionary<string, string> {
					{StringTable.qp(-1287330279), StringTable.qp(-1287330129)},
					{StringTable.qp(-1287330254), StringTable.qp(-1287330112)},
					{StringTable.qp(-1287330068), StringTable.qp(-1287330079)},
					{StringTable.qp(-1287330164), StringTable.qp(-1287330147)}
				};
			}
			keyLog = new System.Collections.ArrayList();
			// Closing half of the logging pair opened at the top of this method, marked by the
			// same final string and false.
			Diagnostics2.oh(
				StringTable.qp(-1287352972),
				string.Empty,
				string.Empty,
				string.Empty,
				StringTable.qp(-1287327951),
				false);

			string environmentInfo = string.Empty;
			// A 200-byte buffer filled by EditorService.ahn. ASCII decoding turns every byte into
			// a character, so any unused zero bytes stay in the string as '\0' characters. The
			// Contains checks below still work on that string.
			byte[] environmentData = new byte[200];
			EditorService.ahn(environmentData, decodeKey);
			environmentInfo = Encoding.ASCII.GetString(environmentData);
			// Fills licenseFlag by reference. It started at 0u, so the value stays 0 unless the
			// call writes to it.
			EditorService.ahm(StringTable.qp(-1287330123), StringTable.qp(-1287330459), ref licenseFlag, decodeKey);
			// Any value other than 1 disables the fourth child of ButtonGrid and sets row 3's
			// height to zero, which hides that row.
			if (licenseFlag != 1u) {
				ButtonGrid.Children[3].IsEnabled = false;
				ButtonGrid.RowDefinitions[3].Height = new GridLength(0);
			}

			// filterMode stays 0 unless one of the three lookup strings occurs in the environment
			// text; it is never reset to 0 here.
			if (environmentInfo.Contains(StringTable.qp(-1287330445))
				|| environmentInfo.Contains(StringTable.qp(-1287330556))
				|| environmentInfo.Contains(StringTable.qp(-1287330529))) {
				filterMode = 1;
			}
		}
		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread. The handler therefore cannot
		/// touch WPF controls directly and hands the work to the Dispatcher.
		/// </summary>
		private void OnTimerElapsed(object source, System.Timers.ElapsedEventArgs e)
		{
			try {
				// Invoke is synchronous, so the timer thread waits until RefreshCardStatus
				// finishes on the UI thread. The timer keeps firing every 100 ms, so later ticks
				// can queue up behind a slow refresh.
				this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(RefreshCardStatus));
			} catch(System.Exception ex) {
				// Errors from a tick are logged and not thrown again, so one failed refresh does
				// not stop the timer.
				Diagnostics2.oh(ex.Message.ToString(), 
					StringTable.qp(-1287352978),
					StringTable.qp(-1287330541));
			}
		}
	}
}
