/*
 * Presents a smart card reader's contactless configuration as check boxes and radio buttons and
 * writes changes back to the device. On construction it reads the device's settings into four
 * cached objects, then builds the controls from them. Each read, write, restore or commit opens
 * its own connection through the shared context handler, sends escape or transmit commands,
 * unpowers and disposes the reader. The save handlers send a write only where a control differs
 * from the cached value, then send a commit command and re-read the device so the cache matches
 * what was stored.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using HidGlobal.OK.Readers;
using HidGlobal.OK.Readers.AViatoR;
using HidGlobal.OK.Readers.AViatoR.Components;
using HidGlobal.OK.Readers.Components;

namespace App.Options
{
    /// <summary>
    /// Interaction logic for ReaderSettingsPage.xaml
    /// </summary>
    public sealed partial class ReaderSettingsPage : UserControl, IDataContextHost
    {
        /// <summary>
        /// Name of the selected reader.
        /// </summary>
        private readonly string _readerName = string.Empty;

        /// <summary>
        /// Shared by every instance of the page, so all connections made here go through the same
        /// context handler object.
        /// </summary>
        public static IContextHandler contextHandler = ContextHandler.Instance;

        /// <summary>
        /// Common contactless configuration read from the device.
        /// </summary>
        private ContactlessSettings _contactlessSettings;

        /// <summary>
        /// ISO 14443 Type A configuration read from the device.
        /// </summary>
        private Iso14443TypeAProperties _typeAProperties;

        /// <summary>
        /// ISO 14443 Type B configuration read from the device.
        /// </summary>
        private TypeBSettings _typeBSettings;

        /// <summary>
        /// iClass configuration read from the device.
        /// </summary>
        private IClassConfig _iClassConfig;

        /// <summary>
        /// Reads the reader configuration and shows it on the form.
        /// </summary>
        public ReaderSettingsPage(ref IntPtr hControl, ref EditorState editorState, byte sharedTicks)
        {
            // Must be set before the configuration is read, because every connection and
            // connectivity check below uses this name.
            _readerName = editorState.ReaderName;

            // Creates the named controls that UpdateUi fills, so it has to run before UpdateUi.
            InitializeComponent();

            // Save initial reader configuration.
            RetrieveConfiguration();

            // Update UI based on the previously saved data.
            UpdateUi();
        }

        /// <summary>
        /// Refreshes all four cached configuration objects together: all are read when the reader
        /// is connected, and all are set to null otherwise. Later code relies on this pairing, for
        /// example treating a null Type A cache as meaning nothing was read.
        /// </summary>
        private void RetrieveConfiguration()
        {
            if (ReaderConnector.IsConnected(_readerName))
            {
                // Each of these four calls opens and closes its own connection, so a full refresh
                // connects to the reader four times.
                _contactlessSettings = RetrieveContactlessConfiguration();
                _typeAProperties = RetrieveIso14443TypeAConfiguration();
                _typeBSettings = RetrieveIso14443TypeBConfiguration();
                _iClassConfig = RetrieveIClassConfiguration();
            }
            else
            {
                _contactlessSettings = null;
                _typeAProperties = null;
                _typeBSettings = null;
                _iClassConfig = null;
            }
        }

        /// <summary>
        /// Sets controls' states based on the configuration read from the device.
        /// </summary>
        private void UpdateUi()
        {
            // Each block fills its controls only when its cache was read, so with no reader the
            // controls keep their XAML defaults.
            if (_contactlessSettings != null)
            {
                SleepCardDetectionCheck.IsChecked = _contactlessSettings.GetSleepModeCardDetectionEnabled();
                EmdSuppressionCheck.IsChecked = _contactlessSettings.GetEmdSuppressionEnabled();

                // One radio button per PollingFrequency value is appended to the panel, and the
                // one matching the device's setting is checked. The panel is not cleared here, so
                // callers that run this again must clear it first or the buttons would appear
                // twice.
                foreach (PollingFrequency frequency in Enum.GetValues(typeof(PollingFrequency)))
                {
                    var radioButton = new RadioButton
                    {
                        Content = GetEnumDescription(frequency),
                        IsChecked = frequency == _contactlessSettings.GetPollingFrequency(),
                        Tag = frequency
                    };
                    PollingPanel.Children.Add(radioButton);
                }
            }

            if (_typeAProperties != null)
            {
                TypeAEnableCheck.IsChecked = _typeAProperties.IsEnabled();
                TypeAKeyCacheCheck.IsChecked = _typeAProperties.GetMifareKeyCache();
                TypeAPreferredCheck.IsChecked = _typeAProperties.GetMifarePreferred();
                TypeARx212Check.IsChecked = _typeAProperties.GetRxTxBaudRate().Rx212;
                TypeARx424Check.IsChecked = _typeAProperties.GetRxTxBaudRate().Rx424;
                TypeARx848Check.IsChecked = _typeAProperties.GetRxTxBaudRate().Rx848;
                TypeATx212Check.IsChecked = _typeAProperties.GetRxTxBaudRate().Tx212;
                TypeATx424Check.IsChecked = _typeAProperties.GetRxTxBaudRate().Tx424;
                TypeATx848Check.IsChecked = _typeAProperties.GetRxTxBaudRate().Tx848;
            }

            if (_typeBSettings != null)
            {
                TypeBEnableCheck.IsChecked = _typeBSettings.IsEnabled();
                TypeBRx212Check.IsChecked = _typeBSettings.GetRxTxBaudRate().Rx212;
                TypeBRx424Check.IsChecked = _typeBSettings.GetRxTxBaudRate().Rx424;
                TypeBRx848Check.IsChecked = _typeBSettings.GetRxTxBaudRate().Rx848;
                TypeBTx212Check.IsChecked = _typeBSettings.GetRxTxBaudRate().Tx212;
                TypeBTx424Check.IsChecked = _typeBSettings.GetRxTxBaudRate().Tx424;
                TypeBTx848Check.IsChecked = _typeBSettings.GetRxTxBaudRate().Tx848;
            }

            if (_iClassConfig != null)
            {
                IClassEnableCheck.IsChecked = _iClassConfig.IsEnabled();
            }
        }

        /// <summary>
        /// Returns the description attribute of an enum value.
        /// </summary>
        private static string GetEnumDescription<T>(T value)
        {
            // Looks up the enum member whose name matches the value and returns its
            // DescriptionAttribute text. The code reads element zero of both arrays unchecked, so
            // every value passed in must be a named member that carries a DescriptionAttribute.
            MemberInfo[] members = typeof(T).GetMember(value.ToString());
            object[] attributes = members[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
            return ((DescriptionAttribute) attributes[0]).Description;
        }

        private ContactlessSettings RetrieveContactlessConfiguration()
        {
            // Opens a fresh connection and builds the settings object from three raw device
            // responses, one per setting.
            ISmartCardReader reader = ReaderConnector.Connect(contextHandler, _readerName);

            var settings = new ContactlessSettings();
            // The EMD suppression query goes through Transmit unless the reader was opened in
            // direct sharing mode, in which case it is sent as a CCID escape control. The two
            // sleep mode queries are always sent as escape controls.
            settings.SetEmdSuppression(reader.ConnectionMode != ReaderSharingMode.Direct
                ? reader.Transmit(new EmdSuppresionEnable().GetApdu)
                : reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new EmdSuppresionEnable().GetApdu));
            settings.SetSleepModeCardDetection(
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new SleepModeCardDetectionEnable().GetApdu));
            settings.SetSleepModePollingFrequency(
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new SleepModePollingFrequency().GetApdu));

            // Unpowers and disposes right away so the next retrieve method can open its own
            // connection.
            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();

            return settings;
        }

        /// <summary>
        /// Builds the Type A properties from four escape responses: enable state, receive and
        /// transmit baud rates, key cache and preferred flag.
        /// </summary>
        private Iso14443TypeAProperties RetrieveIso14443TypeAConfiguration()
        {
            ISmartCardReader reader = ReaderConnector.Connect(contextHandler, _readerName);

            var properties = new Iso14443TypeAProperties();
            properties.SetEnableText(
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new Iso14443TypeAEnable().GetApdu));
            properties.SetRxTxBaudRateText(
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new Iso14443TypeARxTxBaudRate().GetApdu));
            properties.SetMifareKeyCacheText(
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new MifareKeyCache().GetApdu));
            properties.SetMifarePreferredText(
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new MifarePreferred().GetApdu));

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();

            return properties;
        }

        /// <summary>
        /// Reads only the enable state and the baud rates for Type B, through the slot
        /// configuration's Type B command objects.
        /// </summary>
        private TypeBSettings RetrieveIso14443TypeBConfiguration()
        {
            ISmartCardReader reader = ReaderConnector.Connect(contextHandler, _readerName);

            var settings = new TypeBSettings();
            settings.SetEnableText(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                new OK5022ContactlessSlotConfiguration().Iso14443TypeBConfiguration.Enable.GetApdu));
            settings.SetRxTxBaudRateText(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                new OK5422ContactlessSlotConfiguration().Iso14443TypeBConfiguration.RxTxBaudRate.GetApdu));

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();

            return settings;
        }

        /// <summary>
        /// Reads only the iClass enable state.
        /// </summary>
        private IClassConfig RetrieveIClassConfiguration()
        {
            ISmartCardReader reader = ReaderConnector.Connect(contextHandler, _readerName);

            var config = new IClassConfig();
            config.SetEnableText(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                new OK5422ContactlessSlotConfiguration().iClassConfiguration.Enable.GetApdu));

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();

            return config;
        }

        /// <summary>
        /// Shows or hides the buttons' tooltips depending on whether a card is loaded.
        /// </summary>
        public void UpdateToolTips(bool IscardLoaded)
        {
            // When a card is loaded, both buttons get tooltips from TooltipText; otherwise the
            // tooltips are removed.
            var cardIsOn = IscardLoaded;
            if (cardIsOn)
            {
                RestoreButton.ToolTip = TooltipText.RestoreDisabled();
                SaveButton.ToolTip = TooltipText.SaveDisabled();
            }
            else
            {
                RestoreButton.ToolTip = null;
                SaveButton.ToolTip = null;
            }
        }

        /// <summary>
        /// Restores the reader's factory defaults.
        /// </summary>
        private void RestoreFactoryDefaults_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when the reader is not connected, so clicking with no reader attached
            // changes neither the device nor the form.
            if (ReaderConnector.IsConnected(_readerName) == false)
            {
                return;
            }

            var reader = ReaderConnector.Connect(contextHandler, _readerName);

            // Sends the factory reset as one escape command. No separate commit command is sent
            // here, unlike the save handlers.
            reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                new ReaderConfigurationControl().RestoreFactoryDefaults.GetApdu);

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();
            // Re-reads the device so the cache reflects the defaults. The panel is cleared before
            // UpdateUi because UpdateUi appends radio buttons rather than replacing them.
            RetrieveConfiguration();
            PollingPanel.Children.Clear();
            UpdateUi();
        }

        /// <summary>
        /// Writes the changed common contactless settings to the reader.
        /// </summary>
        private void SaveCommonSettings_Click(object sender, RoutedEventArgs e)
        {
            if (ReaderConnector.IsConnected(_readerName) == false)
            {
                return;
            }

            // If nothing was cached, for example because the reader was attached after the page
            // opened, this only loads and shows the configuration and writes nothing. A second
            // click then saves.
            if (_contactlessSettings == null)
            {
                RetrieveConfiguration();
                UpdateUi();
                return;
            }

            var reader = ReaderConnector.Connect(contextHandler, _readerName);

            // IsChecked is a nullable bool, so a null box compares unequal to both true and false.
            // Example: a null box against a stored false still sends SetApdu(false), because null
            // becomes false through the ?? operator.
            if (SleepCardDetectionCheck.IsChecked != _contactlessSettings.GetSleepModeCardDetectionEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                    new OK5422ContactlessSlotConfiguration().ContactlessCommon.SleepModeCardDetection.SetApdu(SleepCardDetectionCheck.IsChecked ?? false));
            }

            if (EmdSuppressionCheck.IsChecked != _contactlessSettings.GetEmdSuppressionEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                    new OK5422ContactlessSlotConfiguration().ContactlessCommon.EmdSuppression.SetApdu(EmdSuppressionCheck.IsChecked ?? false));
            }

            // Takes the first checked radio button in the panel. Its Tag and the stored frequency
            // are compared through ToString, which gives the enum member names, so a command is
            // sent only when a different member is selected.
            RadioButton selected = PollingPanel.Children.OfType<RadioButton>().FirstOrDefault(x => x.IsChecked == true);
            if (selected.Tag.ToString() != _contactlessSettings.GetPollingFrequency().ToString())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                    new OK5422ContactlessSlotConfiguration().ContactlessCommon.SleepModePollingFrequency.SetApdu((PollingFrequency) selected.Tag));
            }

            // Commit reader's configuration.
            ApplySettings(reader);
            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();
            // Refreshes the cache so the next save compares against the values just written. The
            // controls already show those values, so UpdateUi is not called.
            RetrieveConfiguration();
        }

        /// <summary>
        /// Maps text back to an enum member. A field that has a DescriptionAttribute matches only
        /// on its description, and a field without one matches on its name. The first field that
        /// matches wins.
        /// </summary>
        public static T ParseEnumByDescription<T>(string value)
        {
            System.Type type = typeof(T);
            if (!type.IsEnum)
            {
                // Rejects any T that is not an enum before reflecting over its fields.
                throw new System.InvalidOperationException();
            }

            foreach (System.Reflection.FieldInfo field in type.GetFields())
            {
                if (System.Attribute.GetCustomAttribute(field,
                            typeof(System.ComponentModel.DescriptionAttribute)) is System.ComponentModel.DescriptionAttribute
                        attribute)
                {
                    if (attribute.Description == value)
                    {
                        return (T) field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == value)
                    {
                        return (T) field.GetValue(null);
                    }
                }
            }

            // Reached only when no field matched by description or by name.
            throw new System.ArgumentException(StringTable.Get(-1287337269), StringTable.Get(-1287337306));
        }

        /// <summary>
        /// Writes the changed protocol settings to the reader.
        /// </summary>
        private void ApplyProtocolSettings_Click(object sender, RoutedEventArgs e)
        {
            if (ReaderConnector.IsConnected(_readerName) == false)
            {
                return;
            }

            // Checking only the Type A cache is enough because RetrieveConfiguration assigns all
            // four caches together, so Type B and iClass are read on the same condition. If the
            // cache is empty, this only loads and shows the configuration.
            if (_typeAProperties == null)
            {
                RetrieveConfiguration();
                UpdateUi();
                return;
            }

            var reader = ReaderConnector.Connect(contextHandler, _readerName);

            // Enable flags and the two MIFARE options are written only when they differ from the
            // cache, using the same nullable comparison as the common settings.
            if (TypeAEnableCheck.IsChecked != _typeAProperties.IsEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                    new OK5422ContactlessSlotConfiguration().Iso14443TypeAConfiguration.Enable.SetApdu(TypeAEnableCheck.IsChecked ?? false));
            }

            if (TypeAKeyCacheCheck.IsChecked != _typeAProperties.GetMifareKeyCache())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                    new OK5422ContactlessSlotConfiguration().Iso14443TypeAConfiguration.MifareKeyCache.SetApdu(
                        TypeAKeyCacheCheck.IsChecked ?? false));
            }

            if (TypeAPreferredCheck.IsChecked != _typeAProperties.GetMifarePreferred())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                    new OK5422ContactlessSlotConfiguration().Iso14443TypeAConfiguration.MifarePreferred.SetApdu(
                        TypeAPreferredCheck.IsChecked ?? false));
            }

            if (TypeBEnableCheck.IsChecked != _typeBSettings.IsEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                    new OK5422ContactlessSlotConfiguration().Iso14443TypeBConfiguration.Enable.SetApdu(TypeBEnableCheck.IsChecked ?? false));
            }

            if (IClassEnableCheck.IsChecked != _iClassConfig.IsEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE,
                    new OK5422ContactlessSlotConfiguration().iClassConfiguration.Enable.SetApdu(IClassEnableCheck.IsChecked ?? false));
            }

            // Both baud rate sets are written every time, changed or not, and are built from the
            // cached value with the form's six boxes applied on top.
            reader.Control(
                ReaderControlCode.IOCTL_CCID_ESCAPE,
                new OK5422ContactlessSlotConfiguration().Iso14443TypeAConfiguration.RxTxBaudRate.SetApdu(RetrieveIso14443TypeARxTxBaudRateConfiguration())
            );

            reader.Control(
                ReaderControlCode.IOCTL_CCID_ESCAPE,
                new OK5422ContactlessSlotConfiguration().Iso14443TypeBConfiguration.RxTxBaudRate.SetApdu(RetrieveIso14443TypeBRxTxBaudRateConfiguration())
            );

            // Commit reader's configuration.
            ApplySettings(reader);
            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();
            // The form already shows the saved state, so only the cache is refreshed here.
            RetrieveConfiguration();
        }

        /// <summary>
        /// Retrieves baud rate configuration from the form.
        /// </summary>
        private BaudRate RetrieveIso14443TypeARxTxBaudRateConfiguration()
        {
            // Starts from the device's Type A baud rate value and overwrites all six receive and
            // transmit flags from the check boxes. IsChecked.Value requires each box to hold true
            // or false, not null.
            BaudRate baudRate = _typeAProperties.GetRxTxBaudRate();

            baudRate.Rx212 = TypeARx212Check.IsChecked.Value;
            baudRate.Rx424 = TypeARx424Check.IsChecked.Value;
            baudRate.Rx848 = TypeARx848Check.IsChecked.Value;

            baudRate.Tx212 = TypeATx212Check.IsChecked.Value;
            baudRate.Tx424 = TypeATx424Check.IsChecked.Value;
            baudRate.Tx848 = TypeATx848Check.IsChecked.Value;

            return baudRate;
        }

        /// <summary>
        /// Retrieves baud rate configuration from the form.
        /// </summary>
        private BaudRate RetrieveIso14443TypeBRxTxBaudRateConfiguration()
        {
            // Same as the Type A version, but for the Type B cache and the Type B check boxes.
            BaudRate baudRate = _typeBSettings.GetRxTxBaudRate();

            baudRate.Rx212 = TypeBRx212Check.IsChecked.Value;
            baudRate.Rx424 = TypeBRx424Check.IsChecked.Value;
            baudRate.Rx848 = TypeBRx848Check.IsChecked.Value;

            baudRate.Tx212 = TypeBTx212Check.IsChecked.Value;
            baudRate.Tx424 = TypeBTx424Check.IsChecked.Value;
            baudRate.Tx848 = TypeBTx848Check.IsChecked.Value;

            return baudRate;
        }

        /// <summary>
        /// Commits the configuration.
        /// </summary>
        private static void ApplySettings(ISmartCardReader reader)
        {
            // Sends the commit command on the caller's open connection. The caller stays
            // responsible for disconnecting and disposing the reader afterwards.
            reader.Control(
                ReaderControlCode.IOCTL_CCID_ESCAPE,
                new ReaderConfigurationControl().ApplySettings.GetApdu
            );
        }

        /// <summary>
        /// Explicit interface members that pass straight through to the UserControl's own
        /// DataContext and PointToScreen, so code holding an IDataContextHost reaches this
        /// control's data context and screen mapping.
        /// </summary>
        object IDataContextHost.DataContext
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        Point IDataContextHost.PointToScreen(Point point)
        {
            return this.PointToScreen(point);
        }
    }
}
