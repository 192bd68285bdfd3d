using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using HidGlobal.OK.Readers;
using HidGlobal.OK.Readers.AViatoR;
using HidGlobal.OK.Readers.AViatoR.Components;
using HidGlobal.OK.Readers.Components;
using System.Reflection;

namespace App.Options
{
    /// <summary>
    /// Interaction logic for ContactlessSettingsPage.xaml
    /// </summary>
    public sealed partial class ContactlessSettingsPage : UserControl, IDataContextHost
    {
        public static IContextHandler SharedContext = ContextHandler.Instance;

        readonly string readerName = String.Empty;

        Byte readerIndex = 0;

        readonly DeviceKind deviceKind;

        ContactlessCommonConfig commonConfig;
        Iso14443TypeAConfig typeAConfig;
        ContactlessTypeBSettings typeBConfig;
        Iso15693Config iso15693Config;
        FelicaConfig felicaConfig;
        IClassConfig iClassConfig;

        public bool SupportsSleepMode { get { return deviceKind != DeviceKind.Keyboard; } }

        public ContactlessSettingsPage(ref IntPtr handle, ref ReaderDescriptor reader, byte index, DeviceKind kind)
        {
            this.DataContext = this;

            readerName = reader.readerName;
            deviceKind = kind;

            this.InitializeComponent();

            readerIndex = index;

            LoadSettings();

            ShowSettings();
        }

        private void LoadSettings()
        {
            if (ReaderConnector.IsConnected(readerName))
            {
                commonConfig = LoadCommonConfig();
                typeAConfig = LoadTypeAConfig();
                typeBConfig = LoadTypeBConfig();
                iso15693Config = LoadIso15693Config();
                felicaConfig = LoadFelicaConfig();
                iClassConfig = LoadIClassConfig();
            }
            else
            {
                commonConfig = null;
                typeAConfig = null;
                typeBConfig = null;
                iso15693Config = null;
                felicaConfig = null;
                iClassConfig = null;
            }
        }

        private void ShowSettings()
        {
            if (commonConfig != null)
            {
                sleepModeCardDetectionBox.IsChecked = commonConfig.IsSleepModeCardDetectionEnabled();
                emdSuppressionBox.IsChecked = commonConfig.IsEmdSuppressionEnabled();

                foreach (PollingFrequency frequency in System.Enum.GetValues(typeof(PollingFrequency)))
                {
                    Boolean isCurrent = frequency == commonConfig.GetPollingFrequency(); ;
                    String description = GetDescription(frequency);
                    RadioButton frequencyButton = new RadioButton()
                    {
                        Content = description,
                        IsChecked = isCurrent,
                        Tag = frequency
                    };
                    pollingFrequencyPanel.Children.Add(frequencyButton);
                }

                for (int i = 0; i < commonConfig.PollingSearchOrders().Count; i++)
                {
                    PollingSearchOrder order = commonConfig.PollingSearchOrders().ElementAt(i);
                    if (order != 0)
                    {
                        searchOrderList.Items.Add(GetDescription(order));
                    }
                }

                foreach (PollingSearchOrder order in System.Enum.GetValues(typeof(PollingSearchOrder)))
                {
                    Boolean isInUse = false;
                    for (int i = 0; i < commonConfig.PollingSearchOrders().Count; i++)
                    {
                        if (commonConfig.PollingSearchOrders().ElementAt(i) == order)
                        {
                            isInUse = true;
                        }
                    }

                    if (isInUse == false && GetDescription(order) != Messages.NoneDescription())
                    {
                        availableOrderList.Items.Add(GetDescription(order));
                    }
                }
            }

            if (typeAConfig != null)
            {
                typeAEnableBox.IsChecked = typeAConfig.IsEnabled();
                mifareKeyCacheBox.IsChecked = typeAConfig.IsMifareKeyCacheEnabled();
                mifarePreferredBox.IsChecked = typeAConfig.IsMifarePreferred();
                typeARx212Box.IsChecked = typeAConfig.BaudRate().Rx212;
                typeARx424Box.IsChecked = typeAConfig.BaudRate().Rx424;
                typeARx848Box.IsChecked = typeAConfig.BaudRate().Rx848;
                typeATx212Box.IsChecked = typeAConfig.BaudRate().Tx212;
                typeATx424Box.IsChecked = typeAConfig.BaudRate().Tx424;
                typeATx848Box.IsChecked = typeAConfig.BaudRate().Tx848;
            }

            if (typeBConfig != null)
            {
                typeBEnableBox.IsChecked = typeBConfig.IsEnabled();
                typeBRx212Box.IsChecked = typeBConfig.BaudRate.Rx212;
                typeBRx424Box.IsChecked = typeBConfig.BaudRate.Rx424;
                typeBRx848Box.IsChecked = typeBConfig.BaudRate.Rx848;
                typeBTx212Box.IsChecked = typeBConfig.BaudRate.Tx212;
                typeBTx424Box.IsChecked = typeBConfig.BaudRate.Tx424;
                typeBTx848Box.IsChecked = typeBConfig.BaudRate.Tx848;
            }

            if (iso15693Config != null)
            {
                iso15693EnableBox.IsChecked = iso15693Config.IsEnabled();
            }

            if (felicaConfig != null)
            {
                felicaEnableBox.IsChecked = felicaConfig.IsEnabled();
                felicaRx212Box.IsChecked = felicaConfig.BaudRate().Rx212;
                felicaRx424Box.IsChecked = felicaConfig.BaudRate().Rx424;
            }

            if (iClassConfig != null)
            {
                iClassEnableBox.IsChecked = iClassConfig.IsEnabled();
            }
        }

        private static string GetDescription<T>(T source)
        {
            FieldInfo enumField = source.GetType().GetField(source.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])enumField.GetCustomAttributes(typeof(DescriptionAttribute), false);
            String description = attributes[0].Description;
            return description;
        }

        private ContactlessCommonConfig LoadCommonConfig()
        {
            ISmartCardReader reader = ReaderConnector.Connect(SharedContext, readerName);

            OK5022ContactlessCommon contactlessCommon = new OK5022ContactlessCommon();

            ContactlessCommonConfig config, result;

            config = new ContactlessCommonConfig();

            config.setEmdSuppression(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, contactlessCommon.EmdSuppression.GetApdu));
            config.setSleepModeDetection(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, contactlessCommon.SleepModeCardDetection.GetApdu));
            config.setSleepModePollingFrequency(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, contactlessCommon.SleepModePollingFrequency.GetApdu));
            config.setPollingSearchOrderApdu(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, contactlessCommon.PollingSearchOrder.GetApdu));

            result = config;

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();

            return result;
        }

        private Iso14443TypeAConfig LoadTypeAConfig()
        {
            ISmartCardReader reader = ReaderConnector.Connect(SharedContext, readerName);

            Iso14443TypeAConfig config, result;

            config = new Iso14443TypeAConfig();

            config.EnableMode = reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new Iso14443TypeAEnable().GetApdu);

            config.BaudRateName(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new Iso14443TypeARxTxBaudRate().GetApdu));

            config.MifareKeyCacheMode(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new MifareKeyCache().GetApdu));

            config.MifarePreferredMode(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new MifarePreferred().GetApdu));

            result = config;

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();

            return result;
        }

        private ContactlessTypeBSettings LoadTypeBConfig()
        {
            ISmartCardReader reader = ReaderConnector.Connect(SharedContext, readerName);

            ContactlessTypeBSettings config, result;

            config = new ContactlessTypeBSettings();

            config.EnableMode = reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().Iso14443TypeBConfiguration.Enable.GetApdu);

            config.BaudRateName = reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().Iso14443TypeBConfiguration.RxTxBaudRate.GetApdu);

            result = config;

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();

            return result;
        }

        private Iso15693Config LoadIso15693Config()
        {
            ISmartCardReader reader = ReaderConnector.Connect(SharedContext, readerName);

            Iso15693Config config, result;

            config = new Iso15693Config();

            config.EnableMode = reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().Iso15693Configuration.Enable.GetApdu);

            result = config;

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();

            return result;
        }

        private FelicaConfig LoadFelicaConfig()
        {
            ISmartCardReader reader = ReaderConnector.Connect(SharedContext, readerName);

            FelicaConfig config, result;

            config = new FelicaConfig();

            config.EnableMode = reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().FelicaConfiguration.Enable.GetApdu);

            config.BaudRateName(reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().FelicaConfiguration.RxTxBaudRate.GetApdu));

            result = config;

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();

            return result;
        }

        private IClassConfig LoadIClassConfig()
        {
            ISmartCardReader reader = ReaderConnector.Connect(SharedContext, readerName);

            IClassConfig config, result;

            config = new IClassConfig();

            config.EnableMode = reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().iClassConfiguration.Enable.GetApdu);

            result = config;

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();

            return result;
        }

        private void moveUpButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (searchOrderList.SelectedIndex >= 0 && searchOrderList.SelectedIndex <= 4)
                {

                    Object previousItem, selectedItem;
                    Int32 currentIndex = searchOrderList.SelectedIndex;
                    selectedItem = searchOrderList.SelectedItem;

                    Int32 targetIndex = searchOrderList.SelectedIndex - 1;

                    previousItem = searchOrderList.Items[targetIndex];

                    searchOrderList.Items.Remove(selectedItem);
                    searchOrderList.Items.Remove(previousItem);
                    searchOrderList.Items.Insert(targetIndex, selectedItem);
                    searchOrderList.Items.Insert(currentIndex, previousItem);

                    searchOrderList.SelectedIndex = targetIndex;
                    searchOrderList.Focus();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), "generalSettings_listBox_pollingSearchOrder_selectedIndex_up()", "Item move up in listbox");
            }
        }

        private void moveDownButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (searchOrderList.SelectedIndex >= 0 && searchOrderList.SelectedIndex <= 4)
                {

                    Object nextItem, selectedItem;
                    Int32 currentIndex = searchOrderList.SelectedIndex;
                    selectedItem = searchOrderList.SelectedItem;

                    Int32 targetIndex = searchOrderList.SelectedIndex + 1;

                    nextItem = searchOrderList.Items[targetIndex];

                    searchOrderList.Items.Remove(selectedItem);
                    searchOrderList.Items.Remove(nextItem);
                    searchOrderList.Items.Insert(currentIndex, nextItem);
                    searchOrderList.Items.Insert(targetIndex, selectedItem);

                    searchOrderList.SelectedIndex = targetIndex;
                    searchOrderList.Focus();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), "generalSettings_listBox_pollingSearchOrder_selectedIndex_down()", "Item move down in listbox");
            }
        }

        private void addOrderButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Write("sender : " + sender.ToString(), "RoutedEventArgs : " + e.ToString(), String.Empty, "generalSettings_btn_addPollingSearchOrder_Click", "Item move right in listbox", true);

                Object movedItem;

                Int32 selectedCount = availableOrderList.SelectedItems.Count;
                for (Int32 i = 0; i < selectedCount; i++)
                {
                    movedItem = availableOrderList.SelectedItems[0];

                    availableOrderList.Items.Remove(availableOrderList.SelectedItems[0]);
                    searchOrderList.Items.Add(movedItem);
                }

            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), "generalSettings_btn_addPollingSearchOrder_Click", "Item move right in listbox");
            }

            Logger.Write("Data End.. ", String.Empty, String.Empty, "generalSettings_btn_addPollingSearchOrder_Click", "Item move right in listbox", false);
        }

        private void removeOrderButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Write("sender : " + sender.ToString(), "RoutedEventArgs : " + e.ToString(), String.Empty, "generalSettings_btn_addPollingSearchOrder_Click", "Item move left in listbox", true);


                Object movedItem;
                Int32 selectedCount = searchOrderList.SelectedItems.Count;
                for (Int32 i = 0; i < selectedCount; i++)
                {
                    movedItem = searchOrderList.SelectedItems[0];

                    searchOrderList.Items.Remove(searchOrderList.SelectedItems[0]);
                    availableOrderList.Items.Add(movedItem);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), "generalSettings_btn_addPollingSearchOrder_Click", "Item move left in listbox");
            }

            Logger.Write("Data End.. ", String.Empty, String.Empty, "generalSettings_btn_addPollingSearchOrder_Click", "Item move left in listbox", false);

        }

        private void availableOrderList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Int32 selectedIndex = availableOrderList.SelectedIndex;

                moveUpButton.IsEnabled = false;
                moveDownButton.IsEnabled = false;
                removeOrderButton.IsEnabled = false;

                if ((selectedIndex >= 0 && selectedIndex <= 4))
                {
                    addOrderButton.Background = (Brush)FindResource("isSelected_enable");
                    addOrderButton.IsEnabled = true;
                }
                else
                {
                    addOrderButton.IsEnabled = false;
                }

            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), "generalSettings_btn_addPollingSearchOrderLeft_SelectedIndexChanged", "selected Item change");
            }
        }

        private void searchOrderList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Int32 selectedIndex = searchOrderList.SelectedIndex;
                Int32 itemCount = searchOrderList.Items.Count;

                if (selectedIndex <= 4 && selectedIndex >= 0 && searchOrderList.SelectedItems.Count == 1)
                {
                    if (selectedIndex == 0)
                    {
                        moveUpButton.IsEnabled = false;
                        moveDownButton.IsEnabled = true;
                        moveDownButton.Background = (Brush)FindResource("isSelected_enable");
                        removeOrderButton.Background = (Brush)FindResource("isSelected_enable");
                    }
                    else if (selectedIndex == 4)
                    {
                        moveUpButton.IsEnabled = true;
                        moveDownButton.IsEnabled = false;
                        moveUpButton.Background = (Brush)FindResource("isSelected_enable");
                        removeOrderButton.Background = (Brush)FindResource("isSelected_enable");
                    }
                    else if (selectedIndex == 1)
                    {
                        moveUpButton.IsEnabled = true;
                        moveDownButton.IsEnabled = true;
                        moveUpButton.Background = (Brush)FindResource("isSelected_enable");
                        moveDownButton.Background = (Brush)FindResource("isSelected_enable");
                        removeOrderButton.Background = (Brush)FindResource("isSelected_enable");
                    }

                    if (itemCount == selectedIndex + 1)
                    {
                        if (selectedIndex != 0)
                        {
                            moveUpButton.IsEnabled = true;
                            moveUpButton.Background = (Brush)FindResource("isSelected_enable");
                        }
                        moveDownButton.IsEnabled = false;
                        removeOrderButton.Background = (Brush)FindResource("isSelected_enable");
                    }

                    if (selectedIndex <= 4 && selectedIndex >= 0)
                    {
                        removeOrderButton.IsEnabled = true;
                    }
                    else
                    {
                        removeOrderButton.IsEnabled = false;
                    }

                    if (selectedIndex <= 4 && selectedIndex > 0)
                    {
                        moveUpButton.IsEnabled = true;
                        moveUpButton.Background = (Brush)FindResource("isSelected_enable");
                    }

                    if (selectedIndex < 4 && selectedIndex >= 0 && selectedIndex + 1 < itemCount)
                    {
                        moveDownButton.IsEnabled = true;
                        moveDownButton.Background = (Brush)FindResource("isSelected_enable");
                    }

                    addOrderButton.IsEnabled = false;
                }
                else if (searchOrderList.SelectedItems.Count > 1 && searchOrderList.SelectedItems.Count <= 5)
                {
                    moveUpButton.IsEnabled = false;
                    moveDownButton.IsEnabled = false;
                    addOrderButton.IsEnabled = false;
                    removeOrderButton.IsEnabled = true;
                    removeOrderButton.Background = (Brush)FindResource("isSelected_enable");
                }
                else
                {
                    moveUpButton.IsEnabled = false;
                    moveDownButton.IsEnabled = false;
                    addOrderButton.IsEnabled = false;
                    removeOrderButton.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString(), "generalSettings_listBox_pollingSearchOrder_SelectedIndexChanged", "selected Item change");
            }
        }

        public void SetToolTipsEnabled(Boolean enabled)
        {
            if (enabled == true)
            {
                moveUpButton.ToolTip = TooltipText.MoveUp();
                moveDownButton.ToolTip = TooltipText.MoveDown();
                availableOrderList.ToolTip = TooltipText.AvailableOrders();
                addOrderButton.ToolTip = TooltipText.AddOrder();
                removeOrderButton.ToolTip = TooltipText.RemoveOrder();
                defaultsButton.ToolTip = TooltipText.RestoreDefaults();
                applyAllButton.ToolTip = TooltipText.ApplySettings();
            }
            else
            {
                moveUpButton.ToolTip = null;
                moveDownButton.ToolTip = null;
                addOrderButton.ToolTip = null;
                removeOrderButton.ToolTip = null;
                availableOrderList.ToolTip = null;
                defaultsButton.ToolTip = null;
                applyAllButton.ToolTip = null;

            }


        }

        private void restoreDefaultsButton_Click(object sender, RoutedEventArgs e)
        {
            if (ReaderConnector.IsConnected(readerName) == false)
            {
                return;
            }

            ISmartCardReader reader = ReaderConnector.Connect(SharedContext, readerName);

            reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new ReaderConfigurationControl().RestoreFactoryDefaults.GetApdu);

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();
            LoadSettings();
            pollingFrequencyPanel.Children.Clear();
            searchOrderList.Items.Clear();
            availableOrderList.Items.Clear();
            ShowSettings();
        }

        private void applyAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (ReaderConnector.IsConnected(readerName) == false)
            {
                return;
            }

            if (commonConfig == null)
            {
                LoadSettings();
                ShowSettings();
                return;
            }

            ISmartCardReader reader = ReaderConnector.Connect(SharedContext, readerName);

            if (emdSuppressionBox.IsChecked != commonConfig.IsEmdSuppressionEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().ContactlessCommon.EmdSuppression.SetApdu(emdSuppressionBox.IsChecked ?? false));
            }

            if (SupportsSleepMode == true)
            {
                if (sleepModeCardDetectionBox.IsChecked != commonConfig.IsSleepModeCardDetectionEnabled())
                {
                    reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().ContactlessCommon.SleepModeCardDetection.SetApdu(sleepModeCardDetectionBox.IsChecked ?? false));
                }

                // sleep mode polling frequency
                RadioButton selectedFrequency = pollingFrequencyPanel.Children.OfType<RadioButton>().FirstOrDefault(r => (bool)r.IsChecked);
                if (selectedFrequency.Tag.ToString() != commonConfig.GetPollingFrequency().ToString())
                {
                    reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().ContactlessCommon.SleepModePollingFrequency.SetApdu((PollingFrequency)selectedFrequency.Tag));
                }
            }

            // polling search order
            List<PollingSearchOrder> searchOrders = new List<PollingSearchOrder>();

            foreach (String description in searchOrderList.Items)
            {
                PollingSearchOrder order = GetEnumByDescription<PollingSearchOrder>(description);
                searchOrders.Add(order);
            }

            while (searchOrders.Count < commonConfig.PollingSearchOrders().Count)
            {
                searchOrders.Add(0);
            }

            reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().ContactlessCommon.PollingSearchOrder.SetApdu(searchOrders[0], searchOrders[1], searchOrders[2], searchOrders[3], searchOrders[4]));

            applySettings_toReader(reader);

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();
            LoadSettings();
        }

        public static T GetEnumByDescription<T>(String description)
        {
            Type enumType = typeof(T);
            if (!enumType.IsEnum)
            {
                throw new System.InvalidOperationException();
            }

            foreach (var field in enumType.GetFields())
            {
                DescriptionAttribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null)
                {
                    if (attribute.Description == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }

            throw new ArgumentException(Messages.DescriptionNotFound(), nameof(description));
        }

        private void applyButton_Click(object sender, RoutedEventArgs e)
        {
            if (ReaderConnector.IsConnected(readerName) == false)
            {
                return;
            }

            if (typeAConfig == null)
            {
                LoadSettings();
                ShowSettings();
                return;
            }

            ISmartCardReader reader = ReaderConnector.Connect(SharedContext, readerName);

            if (typeAEnableBox.IsChecked != typeAConfig.IsEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().Iso14443TypeAConfiguration.Enable.SetApdu(typeAEnableBox.IsChecked ?? false));
            }

            if (mifareKeyCacheBox.IsChecked != typeAConfig.IsMifareKeyCacheEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().Iso14443TypeAConfiguration.MifareKeyCache.SetApdu(mifareKeyCacheBox.IsChecked ?? false));
            }

            if (mifarePreferredBox.IsChecked != typeAConfig.IsMifarePreferred())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().Iso14443TypeAConfiguration.MifarePreferred.SetApdu(mifarePreferredBox.IsChecked ?? false));
            }

            if (typeBEnableBox.IsChecked != typeBConfig.IsEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().Iso14443TypeBConfiguration.Enable.SetApdu(typeBEnableBox.IsChecked ?? false));
            }

            if (iso15693EnableBox.IsChecked != iso15693Config.IsEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().Iso15693Configuration.Enable.SetApdu(iso15693EnableBox.IsChecked ?? false));
            }

            if (felicaEnableBox.IsChecked != felicaConfig.IsEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().FelicaConfiguration.Enable.SetApdu(felicaEnableBox.IsChecked ?? false));
            }

            if (iClassEnableBox.IsChecked != iClassConfig.IsEnabled())
            {
                reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().iClassConfiguration.Enable.SetApdu(iClassEnableBox.IsChecked ?? false));
            }

            reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().Iso14443TypeAConfiguration.RxTxBaudRate.SetApdu(BuildTypeABaudRate()));
            reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().Iso14443TypeBConfiguration.RxTxBaudRate.SetApdu(BuildTypeBBaudRate()));
            reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new OK5022ContactlessSlotConfiguration().FelicaConfiguration.RxTxBaudRate.SetApdu(BuildFelicaBaudRate()));

            applySettings_toReader(reader);

            reader.Disconnect(CardDisposition.Unpower);
            reader.Dispose();
            LoadSettings();
        }

        private BaudRate BuildTypeABaudRate()
        {
            BaudRate baudRate = typeAConfig.BaudRate();
            baudRate.Rx212 = (Boolean)typeARx212Box.IsChecked ? true : false;
            baudRate.Rx424 = (Boolean)typeARx424Box.IsChecked ? true : false;
            baudRate.Rx848 = (Boolean)typeARx848Box.IsChecked ? true : false;
            baudRate.Tx212 = (Boolean)typeATx212Box.IsChecked ? true : false;
            baudRate.Tx424 = (Boolean)typeATx424Box.IsChecked ? true : false;
            baudRate.Tx848 = (Boolean)typeATx848Box.IsChecked ? true : false;

            return baudRate;
        }

        private BaudRate BuildTypeBBaudRate()
        {
            BaudRate baudRate = typeBConfig.BaudRate;
            baudRate.Rx212 = (Boolean)typeBRx212Box.IsChecked ? true : false;
            baudRate.Rx424 = (Boolean)typeBRx424Box.IsChecked ? true : false;
            baudRate.Rx848 = (Boolean)typeBRx848Box.IsChecked ? true : false;
            baudRate.Tx212 = (Boolean)typeBTx212Box.IsChecked ? true : false;
            baudRate.Tx424 = (Boolean)typeBTx424Box.IsChecked ? true : false;
            baudRate.Tx848 = (Boolean)typeBTx848Box.IsChecked ? true : false;

            return baudRate;
        }

        private BaudRate BuildFelicaBaudRate()
        {
            BaudRate baudRate = felicaConfig.BaudRate();
            baudRate.Rx106 = false;
            baudRate.Rx212 = (Boolean)felicaRx212Box.IsChecked ? true : false;
            baudRate.Rx424 = (Boolean)felicaRx424Box.IsChecked ? true : false;
            baudRate.Rx848 = false;
            baudRate.Tx106 = false;
            baudRate.Tx212 = (Boolean)felicaRx212Box.IsChecked ? true : false;
            baudRate.Tx424 = (Boolean)felicaRx424Box.IsChecked ? true : false;
            baudRate.Tx848 = false;

            return baudRate;
        }

        private static void applySettings_toReader(ISmartCardReader reader)
        {
            reader.Control(ReaderControlCode.IOCTL_CCID_ESCAPE, new ReaderConfigurationControl().ApplySettings.GetApdu);
        }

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
