using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Options
{
    /// <summary>
    /// Lógica de interacción para PriorityEditor.xaml
    /// </summary>
    public sealed partial class PriorityEditor : UserControl, IDataContextHost
    {
        public PriorityEditor(ref IntPtr ReaderHandle, ref EditorState ConfigurationData, byte ConfigurationType)
        {
            InitializeComponent();
            this.RadioEncryptionOptionSelected = 0;
            this.ModeBleSuiteConfigurationType = 0;
            this.BleSuiteConfigurationType = ConfigurationType;
            this.ReaderName = ConfigurationData.ReaderName;
            this.ReaderHandle = ReaderHandle;

            bool IdOSDP =
                (EditorService.ReadConfiguration(ref ReaderHandle, ref ConfigurationData, ConfigurationType) == 1);
            if (IdOSDP == true)
            {
                primaryGroup.IsEnabled = true;
                secondaryGroup.IsEnabled = true;
                tertiaryGroup.IsEnabled = true;
                applyButton.IsEnabled = true;
                restoreButton.IsEnabled = true;
                confirmButton.IsEnabled = true;
                hintText.Visibility = Visibility.Hidden;
            }
            else
            {
                primaryGroup.IsEnabled = false;
                secondaryGroup.IsEnabled = false;
                tertiaryGroup.IsEnabled = false;
                applyButton.IsEnabled = false;
                restoreButton.IsEnabled = false;
                confirmButton.IsEnabled = false;
                hintText.Visibility = Visibility.Visible;
            }

            bool IsKiosk = EnvironmentCheck.IsKioskOperationMode();
            if (IsKiosk == true)
            {
                this.BleSuiteConfigurationType = 1;
            }

            SetConfigurationTypeInForm(ConfigurationData);

        }

        private void SetConfigurationTypeInForm(EditorState ConfigurationData)
        {
            SetOperationModeInForm(ConfigurationData.OperationMode);
            SetConfigurationInForm(ConfigurationData.EncryptionConfig);
            SetMatchFormatInForm(ConfigurationData.AuthenticationType);
        }

        private void SetOperationModeInForm(byte type)
        {
            if (type == 0)
                firstModeRadio.IsChecked = true;
            else if (type == 1)
                secondModeRadio.IsChecked = true;
        }

        private void SetConfigurationInForm(byte type)
        {
            if (type == 1)
                levelOneRadio.IsChecked = true;
            else if (type == 2)
                levelTwoRadio.IsChecked = true;
            else if (type == 4)
                levelFourRadio.IsChecked = true;
        }

        private void SetMatchFormatInForm(byte type)
        {
            bool ChkPinOnlyId = false;
            bool ChkCardOnlyId = false;
            bool ChkCardPinBothId = false;
            if (type == 0)
            {
                resetRadio.IsChecked = true;
                activeList.Items.Clear();
                activeList.IsEnabled = false;
                availableList.IsEnabled = false;
            }
            else
            {
                activeList.Items.Clear();
                enableRadio.IsChecked = true;
                activeList.IsEnabled = true;
                availableList.IsEnabled = true;



                string Authenticationtype = System.Convert.ToString(type, 2).PadLeft(8, '0'); // We will need to use this to display what the configuration is and to update it.
                int Index = 7;
                while (Index > 2)
                {

                    if ((Authenticationtype[Index] == '1') && (Authenticationtype[Index - 1] == '1'))
                    {
                        activeList.Items.Add(StringTable.qp(-1287355228));
                        ChkPinOnlyId = true;

                    }
                    else if ((Authenticationtype[Index] == '1') && (Authenticationtype[Index - 1] == '0'))
                    {
                        activeList.Items.Add(StringTable.qp(-1287355234));
                        ChkCardOnlyId = true;
                    }
                    else if ((Authenticationtype[Index] == '0') && (Authenticationtype[Index - 1] == '1'))
                    {
                        activeList.Items.Add(StringTable.qp(-1287355247));
                        ChkCardPinBothId = true;
                    }
                    Index--;
                    Index--;

                }
                availableList.Items.Clear();
                if (ChkCardOnlyId != true)
                    availableList.Items.Add(StringTable.qp(-1287355234));
                if (ChkCardPinBothId != true)
                    availableList.Items.Add(StringTable.qp(-1287355247));
                if (ChkPinOnlyId != true)
                    availableList.Items.Add(StringTable.qp(-1287355228));
            }

        }

        private void CBOSdpOspAuthBTNUp(object source, RoutedEventArgs e)
        {
            try
            {
                int CurrentIndex = activeList.SelectedIndex;
                if ((CurrentIndex >= 0) && (CurrentIndex <= 2))
                {
                    object Moving = activeList.SelectedItem;
                    int CurrentValue = activeList.SelectedIndex;
                    int NextValue = activeList.SelectedIndex - 1;
                    object ToMove = activeList.Items[NextValue];
                    activeList.Items.Remove(Moving);
                    activeList.Items.Remove(ToMove);
                    activeList.Items.Insert(NextValue, Moving);
                    activeList.Items.Insert(CurrentValue, ToMove);
                    activeList.SelectedIndex = NextValue;
                    activeList.Focus();
                }
            }
            catch (Exception E)
            {
                Diagnostics2.Log(E.ToString(), StringTable.qp(-1287355201), StringTable.qp(-1287355459));
            }
        }

        private void CBOSdpOspAuthBTNDown(object source, RoutedEventArgs e)
        {
            try
            {
                int CurrentIndex = activeList.SelectedIndex;
                if ((CurrentIndex >= 0) && (CurrentIndex <= 2))
                {
                    object Moving = activeList.SelectedItem;
                    int FirstValue = activeList.SelectedIndex;
                    int NextValue = activeList.SelectedIndex + 1;
                    object ToMove = activeList.Items[NextValue];
                    activeList.Items.Remove(Moving);
                    activeList.Items.Remove(ToMove);
                    activeList.Items.Insert(FirstValue, ToMove);
                    activeList.Items.Insert(NextValue, Moving);
                    activeList.SelectedIndex = NextValue;
                    activeList.Focus();
                }
            }
            catch (Exception E)
            {
                Diagnostics2.Log(E.ToString(), StringTable.qp(-1287355201), StringTable.qp(-1287355834));
            }
        }

        private void LBOSDPEncrSelctionChanged(object source, SelectionChangedEventArgs e)
        {
            try
            {
                int CurrentIndex = activeList.SelectedIndex;
                int MaxIndex = activeList.Items.Count;
                if ((CurrentIndex <= 2) && (CurrentIndex >= 0) && (activeList.SelectedItems.Count == 1))
                {
                    //the selected index can be is the first item 
                    bool IsChangeable = (CurrentIndex == 0);
                    if (IsChangeable)
                    {
                        moveUpButton.IsEnabled = false;
                        moveDownButton.IsEnabled = true;
                        moveDownButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                        removeButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                    }
                    else
                    {
                        bool IsChangeable2 = (CurrentIndex == 2);
                        if (IsChangeable2)
                        {
                            moveUpButton.IsEnabled = true;
                            moveDownButton.IsEnabled = false;
                            moveUpButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                            removeButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                        }
                        else
                        {
                            bool IsChangeable3 = (CurrentIndex == 1);
                            if (IsChangeable3)
                            {
                                moveUpButton.IsEnabled = true;
                                moveDownButton.IsEnabled = true;
                                moveUpButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                                moveDownButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                                removeButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                            }

                        }

                    }
                    bool IsMaxItemValue = (MaxIndex == (CurrentIndex + 1)); // in this case the index is the previous one and to falid that we add +1
                    if (IsMaxItemValue)
                    {

                        bool IsItemEmpty = (CurrentIndex != 0);
                        if (IsItemEmpty)
                        {
                            moveUpButton.IsEnabled = true;
                            moveUpButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                        }

                        moveDownButton.IsEnabled = false;
                        removeButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                    }

                    bool IsItemRemovable = ((CurrentIndex <= 2) && (CurrentIndex >= 0));
                    if (IsItemRemovable)
                    {
                        removeButton.IsEnabled = true;
                    }
                    else
                    {
                        removeButton.IsEnabled = false;
                    }
                    addButton.IsEnabled = false;


                }
                else
                {
                    bool IsRemoveable = (activeList.SelectedItems.Count > 1) && (activeList.SelectedItems.Count <= (3));
                    if (IsRemoveable)
                    {
                        moveUpButton.IsEnabled = false;
                        moveDownButton.IsEnabled = false;
                        addButton.IsEnabled = false;
                        removeButton.IsEnabled = true;
                        removeButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                    }
                    else
                    {
                        moveUpButton.IsEnabled = false;
                        moveDownButton.IsEnabled = false;
                        addButton.IsEnabled = false;
                        removeButton.IsEnabled = false;
                    }

                }
            }
            catch (Exception E)
            {
                Diagnostics2.Log(E.ToString(), StringTable.qp(-1287355201), StringTable.qp(-1287355901));
            }
        }

        private void MatchOffSelection(object source, RoutedEventArgs e)
        {
            try
            {
                activeList.IsEnabled = false;
                availableList.IsEnabled = false;
                moveUpButton.IsEnabled = false;
                moveDownButton.IsEnabled = false;
                addButton.IsEnabled = false;
                removeButton.IsEnabled = false;
            }
            catch (Exception E)
            {
                Diagnostics2.Log(E.ToString(), StringTable.qp(-1287355201), StringTable.qp(-1287355855));
            }
        }

        private void MatchOnSelection(object source, RoutedEventArgs e)
        {
            try
            {
                activeList.IsEnabled = true;
                availableList.IsEnabled = true;
            }
            catch (Exception E)
            {
                Diagnostics2.Log(E.ToString(), StringTable.qp(-1287355201), StringTable.qp(-1287355685));
            }
        }

        private void CBOSdpOspAuthBTNAdd(object source, RoutedEventArgs e)
        {
            try
            {
                Diagnostics2.Log(StringTable.qp(-1287356117) + source.ToString(), StringTable.qp(-1287356112) + e.ToString(), string.Empty, StringTable.qp(-1287355947), StringTable.qp(-1287355914), true);

                int SelectedCount = availableList.SelectedItems.Count;
                int MovedCount = 0;
                while (MovedCount < SelectedCount)
                {
                    object Moving = availableList.SelectedItems[0];
                    availableList.Items.Remove(availableList.SelectedItems[0]);
                    activeList.Items.Add(Moving);
                    MovedCount++;
                }
            }
            catch (Exception E)
            {
                Diagnostics2.Log(E.ToString(), StringTable.qp(-1287355947), StringTable.qp(-1287355914));
            }
            Diagnostics2.Log(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287355947), StringTable.qp(-1287355914), false);
        }
        private void CBOSdpOspAuthBTNRemove(object source, RoutedEventArgs e)
        {

            try
            {
                Diagnostics2.Log(StringTable.qp(-1287356117) + source.ToString(), StringTable.qp(-1287356112) + e.ToString(), string.Empty, StringTable.qp(-1287355947), StringTable.qp(-1287356008), true);

                int SelectedCount = activeList.SelectedItems.Count;
                int MovedCount = 0;
                while (MovedCount < SelectedCount)
                {
                    object Moving = activeList.SelectedItems[0];
                    activeList.Items.Remove(activeList.SelectedItems[0]);
                    availableList.Items.Add(Moving);
                    MovedCount++;
                }

            }
            catch (Exception E)
            {
                Diagnostics2.Log(E.ToString(), StringTable.qp(-1287355947), StringTable.qp(-1287356008));
            }
            Diagnostics2.Log(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287355947), StringTable.qp(-1287356008), false);
        }

        private void LBSdpFormatSelctionChanged(object source, SelectionChangedEventArgs e)
        {
            try
            {
                int CurrentIndex = availableList.SelectedIndex;
                moveUpButton.IsEnabled = false;
                moveDownButton.IsEnabled = false;
                removeButton.IsEnabled = false;
                bool IsChangeable = (CurrentIndex <= 2) && (CurrentIndex >= 0);
                if (IsChangeable)
                {
                    addButton.Background = (Brush)FindResource(StringTable.qp(-1287355799));
                    addButton.IsEnabled = true;
                }
                else
                {
                    addButton.IsEnabled = false;
                }
            }
            catch (Exception E)
            {
                Diagnostics2.Log(E.ToString(), StringTable.qp(-1287355201), StringTable.qp(-1287355997));
            }
        }

        private void BTNOSdpOspAuthResetOrder(object source, RoutedEventArgs e)
        {
            activeList.Items.Clear();
            availableList.Items.Clear();
            availableList.Items.Add(StringTable.qp(-1287355234));
            availableList.Items.Add(StringTable.qp(-1287355247));
            availableList.Items.Add(StringTable.qp(-1287355228));
        }

        public void SetTooltipsVisible(bool boolshow)
        {
            bool IsShow = boolshow;
            if (IsShow)
            {
                enableRadio.ToolTip = TooltipText.MatchOnTooltip();
                moveUpButton.ToolTip = TooltipText.MoveUpTooltip();
                moveDownButton.ToolTip = TooltipText.MoveDownTooltip();
                defaultsButton.ToolTip = TooltipText.DefaultOrderTooltip();
                availableList.ToolTip = TooltipText.AvailableFormatsTooltip();
                addButton.ToolTip = TooltipText.AddFormatTooltip();
                removeButton.ToolTip = TooltipText.RemoveFormatTooltip();
                firstModeRadio.ToolTip = TooltipText.FirstModeTooltip();
                secondModeRadio.ToolTip = TooltipText.SecondModeTooltip();
                levelOneRadio.ToolTip = TooltipText.LevelOneTooltip();
                levelTwoRadio.ToolTip = TooltipText.LevelTwoTooltip();
                levelFourRadio.ToolTip = TooltipText.LevelFourTooltip();
                applyButton.ToolTip = TooltipText.ApplyTooltip();
                restoreButton.ToolTip = TooltipText.RestoreTooltip();
                confirmButton.ToolTip = TooltipText.ConfirmTooltip();
                resetRadio.ToolTip = TooltipText.MatchOffTooltip();
            }
            else
            {
                enableRadio.ToolTip = null;
                moveUpButton.ToolTip = null;
                moveDownButton.ToolTip = null;
                defaultsButton.ToolTip = null;
                addButton.ToolTip = null;
                removeButton.ToolTip = null;
                availableList.ToolTip = null;
                firstModeRadio.ToolTip = null;
                secondModeRadio.ToolTip = null;
                levelOneRadio.ToolTip = null;
                levelTwoRadio.ToolTip = null;
                levelFourRadio.ToolTip = null;
                applyButton.ToolTip = null;
                restoreButton.ToolTip = null;
                confirmButton.ToolTip = null;
                resetRadio.ToolTip = null;
            }
        }

        private void ResetDefaultOrder(object source, RoutedEventArgs e)
        {
            bool IsDefaultable = (activeList.Items.Count <= 3);
            if (IsDefaultable)
            {
                activeList.Items.Clear();
                activeList.Items.Add(StringTable.qp(-1287355228));
                activeList.Items.Add(StringTable.qp(-1287355247));
                activeList.Items.Add(StringTable.qp(-1287355234));
                enableRadio.IsChecked = false;
                resetRadio.IsChecked = false;
                activeList.IsEnabled = false;
                availableList.IsEnabled = false;
            }
            availableList.Items.Clear();
        }

        private void BTN_OSDPreadconfig_Click(object sender, RoutedEventArgs e)
        {
            bool Setting = (EditorService.IsReaderReady(BleSuiteConfigurationType) == 1);
            if (Setting)
            {
                EditorState AuthenticateData;
                AuthenticateData = default(EditorState);
                AuthenticateData.ReaderName = ReaderName;
                EditorService.ReadConfiguration(ref ReaderHandle, ref AuthenticateData, BleSuiteConfigurationType);
                SetConfigurationTypeInForm(AuthenticateData);
            }
            else
            {
                MessageBox.Show(TooltipText.MessageBoxReaderNotConnected(), TooltipText.MessageBoxTitleIDReaderError(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void BTN_OSDPwriteconfig_Click(object sender, RoutedEventArgs e)
        {
            bool Setting = (EditorService.IsReaderReady(BleSuiteConfigurationType) == 1);
            if (Setting)
            {
                EditorState AuthenticateData;
                AuthenticateData = default(EditorState);
                AuthenticateData.ReaderName = ReaderName;
                AuthenticateData.OperationMode = ModeBleSuiteConfigurationType;
                AuthenticateData.EncryptionConfig = RadioEncryptionOptionSelected;
                AuthenticateData.AuthenticationType = EncodeMatchSettingsFromForm();
                EditorService.WriteConfiguration(ref ReaderHandle, ref AuthenticateData, BleSuiteConfigurationType);
            }
            else
            {
                MessageBox.Show(TooltipText.MessageBoxReaderNotConnected(), TooltipText.MessageBoxTitleIDReaderError(), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void RestoreDefaults(object source, RoutedEventArgs e)
        {
            SetOperationModeInForm(0);
            SetConfigurationInForm(2);
            SetMatchFormatInForm(27);
        }

        private byte EncodeMatchSettingsFromForm()
        {
            string Authenticationtype = StringTable.qp(-1287337388);

            byte ReturnType;
            int Index = activeList.Items.Count - 1;
            while (Index >= 0)
            {
                string MatchProperty = activeList.Items[Index].ToString();
                bool IsPinOnly = MatchProperty.Contains(StringTable.qp(-1287355677));
                if (IsPinOnly)
                {
                    Authenticationtype += OSDPPinOnly;
                }
                else
                {
                    bool IsCardandPin = MatchProperty.Contains(StringTable.qp(-1287355659));
                    if (IsCardandPin)
                    {
                        Authenticationtype += OSDPCardAndPin;
                    }
                    else
                    {
                        bool IsCardOnly = MatchProperty.Contains(StringTable.qp(-1287355761));
                        if (IsCardOnly)
                        {
                            Authenticationtype += OSDPCardOnly;
                        }
                    }
                }

                Index--;
            }
            ReturnType = System.Convert.ToByte(Authenticationtype, 2);
            return ReturnType;
        }

        private void MatchOffSelectedOsdpConfiguration(object source, RoutedEventArgs e)
        {
            primaryGroup.IsEnabled = true;
            tertiaryGroup.IsEnabled = true;
            ModeBleSuiteConfigurationType = 0;
        }

        private void ModeRestrictedChecked(object source, RoutedEventArgs e)
        {
            ModeBleSuiteConfigurationType = 1;
            primaryGroup.IsEnabled = false;
            tertiaryGroup.IsEnabled = false;
            SetMatchFormatInForm(3);
            levelTwoRadio.IsChecked = true;
        }

        private void ModeEncrypt(object source, RoutedEventArgs e)
        {
            RadioEncryptionOptionSelected = 1;
        }

        private void ModeOnline(object source, RoutedEventArgs e)
        {
            RadioEncryptionOptionSelected = 2;
        }

        private void ModeReadOnlyChanged(object source, RoutedEventArgs e)
        {
            RadioEncryptionOptionSelected = 4;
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

        private IntPtr ReaderHandle;
        private byte RadioEncryptionOptionSelected;
        private byte ModeBleSuiteConfigurationType;
        private byte ExtraOption;
        private string OSDPPinOnly = StringTable.qp(-1287337009);
        private string OSDPCardAndPin = StringTable.qp(-1287337024);
        private string OSDPCardOnly = StringTable.qp(-1287336999);
        private string ReaderName = string.Empty;
        private byte BleSuiteConfigurationType = 0;




    }
}
