/*
 * This partial MainWindow runs the window's sidebar and its left-hand navigation. The hover,
 * collapse and expand handlers animate sidebarBorder's width between a 24-pixel strip and
 * panelWidth, and shift the content margins to match; isExpanded, isCollapsing and
 * StatusIndicator.ThemeApplied decide which transition may run. The navigation handlers highlight
 * one of seven buttons, clear the hint grid, fill ButtonStack from catalog.Items and set the mode
 * flags applyInputs, applyNotes and applyDetails. OnItemClick reads those flags to decide what a
 * clicked list item shows in ContentHost. Every method logs through Logger.oh and catches
 * exceptions, logging their message instead of rethrowing.
 */
namespace App.Options
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;

    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Zeroes every numeric Metadata field and both Metadata arrays of catalog.Items[index]. An
        /// index outside the list throws inside the try, so nothing is reset and only the message
        /// is logged; the exit log after the catch still runs.
        /// </summary>
        void ResetItemCounters(int index)
        {
            try
            {
                // The start log carries the index; the matching call with false at the end of the
                // method closes it.
                Logger.oh(StringTable.qp(-1287331055) + index, string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331019), true);
                catalog.Items[index].Metadata.DescriptorLength = 0;
                catalog.Items[index].Metadata.Version = 0;
                catalog.Items[index].Metadata.Port = 0;
                catalog.Items[index].Metadata.Port = 0;
                catalog.Items[index].Metadata.Model = 0;
                catalog.Items[index].Metadata.ScanMode = 0;
                catalog.Items[index].Metadata.Protocol = 0;
                // Both loops use the arrays' current lengths, so an array of any size is
                // zero-filled in place rather than replaced.
                for (int j = 0; j < catalog.Items[index].Metadata.Descriptor.Length; j++)
                {
                    catalog.Items[index].Metadata.Descriptor[j] = 0;
                }
                for (int z = 0; z < catalog.Items[index].Metadata.Info.Length; z++)
                {
                    catalog.Items[index].Metadata.Info[z] = 0;
                }
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331019));
            }
            // This call sits outside the try, so it runs after both success and a caught
            // exception.
            Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331019), false);
        }
        /// <summary>
        /// Clears isCollapsing, which lets both hover handlers animate again because each requires
        /// it to be false. It also clears StatusIndicator.ThemeApplied, so the next mouse leave
        /// takes the shrinking branch instead of pinning the width. The width itself is not changed
        /// here; it shrinks on the next qualifying mouse leave.
        /// </summary>
        void CollapseSidebar(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330879) + e.ToString(), string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287330842), true);
                // Rotates VersionLabel by 108 degrees about the point (13, 9); ExpandSidebar
                // applies its own rotation.
                VersionLabel.RenderTransform = new RotateTransform(108, 13, 9);
                isCollapsing = false;
                menuToggle.ToolTip = Messages.ExpandMenu();
                menuToggle.Background = Brushes.Transparent;
                StatusIndicator.ThemeApplied = false;
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287330842), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287330842));
            }
        }
        /// <summary>
        /// Sets isCollapsing to true, which blocks both hover handlers from animating the sidebar
        /// until CollapseSidebar clears it. It also hides StatusIndicator, removes the 24-pixel
        /// left margins that the hover handlers add, and plays a short width animation.
        /// </summary>
        void ExpandSidebar(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330879) + e.ToString(), string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287330931), true);
                VersionLabel.RenderTransform = new RotateTransform(16, 29, 0);
                isCollapsing = true;
                menuToggle.ToolTip = Messages.CollapseMenu();
                menuToggle.Background = Brushes.Transparent;
                StatusIndicator.Visibility = Visibility.Hidden;
                // With the indicator hidden, every content element returns to a zero margin,
                // undoing the 24-pixel offset set in OnSidebarMouseEnter and OnSidebarMouseLeave.
                if (StatusIndicator.Visibility == System.Windows.Visibility.Hidden)
                {
                    ContentScroller.Margin = new Thickness(0, 0, 0, 0);
                    SidePanelDock.Margin = new Thickness(0, 0, 0, 0);
                    ContentDock.Margin = new Thickness(0, 0, 0, 0);
                    FirstButton.Margin = new Thickness(0, 0, 0, 0);
                    SecondButton.Margin = new Thickness(0, 0, 0, 0);
                    ThirdButton.Margin = new Thickness(0, 0, 0, 0);
                    FourthButton.Margin = new Thickness(0, 0, 0, 0);
                    FifthButton.Margin = new Thickness(0, 0, 0, 0);
                    SixthButton.Margin = new Thickness(0, 0, 0, 0);
                    SeventhButton.Margin = new Thickness(0, 0, 0, 0); ;
                    FooterBorder.Margin = new Thickness(0, 0, 0, 0);
                }
                // Registers the border under its own name in the window's name scope; the hover
                // handlers repeat this before their name-targeted storyboards.
                RegisterName(sidebarBorder.Name, sidebarBorder);
                DoubleAnimation animation = new DoubleAnimation();
                // Animates the width down by 24 over 50 ms. For example, with panelWidth 240 the
                // width goes from 240 to 216.
                animation.From = panelWidth;
                animation.To = panelWidth - 24.0;
                animation.Duration = new Duration(TimeSpan.FromSeconds(0.050));
                // FillBehavior.Stop releases the animated value when the animation ends, so the
                // local Width of 216 set below is what remains.
                animation.FillBehavior = FillBehavior.Stop;
                sidebarBorder.BeginAnimation(FrameworkElement.WidthProperty, animation);
                sidebarBorder.Width = 216;
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287330931), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287330931));
            }
        }
        /// <summary>
        /// Expands the sidebar only when five conditions hold: it is not expanded, it is not
        /// collapsing, its width is exactly 24, the pointer is over the StatusIndicator button, and
        /// GetActiveWindow returns nonzero. Any width between 24 and panelWidth, such as one
        /// reached mid-animation, fails the exact test, so no expansion starts.
        /// </summary>
        void OnSidebarMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330922) + e.ToString(), string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287330885), true);
                // A zero from GetActiveWindow blocks expansion here and collapse in
                // OnSidebarMouseLeave.
                int basePid = GetActiveWindow();
                if (isExpanded == false && isCollapsing == false && sidebarBorder.Width == 24)
                {
                    if (StatusIndicator.IsPointerOverButton == true && basePid != 0)
                    {
                        RegisterName(sidebarBorder.Name, sidebarBorder);
                        DoubleAnimation animation = new DoubleAnimation();
                        animation.From = 24;
                        animation.To = panelWidth;
                        // A 0.3-second storyboard widens the border from 24 to panelWidth. It uses
                        // the name registered above and the default HoldEnd fill behavior, so the
                        // width stays at panelWidth once the storyboard ends.
                        animation.Duration = new Duration(TimeSpan.FromSeconds(0.30));
                        Storyboard.SetTargetName(animation, sidebarBorder.Name);
                        Storyboard.SetTargetProperty(animation, new PropertyPath(Window.WidthProperty));
                        // Create a storyboard to apply the animation.
                        Storyboard sbOpen = new Storyboard();
                        sbOpen.Children.Add(animation);
                        // Begin the animation.
                        sbOpen.Begin(sidebarBorder);
                        // Shows the status, content, scroller, button grid and footer together
                        // with the widening.
                        StatusIndicator.Visibility = Visibility.Visible;
                        ContentBorder.Visibility = Visibility.Visible;
                        ContentScroller.Visibility = Visibility.Visible;
                        ButtonGrid.Visibility = Visibility.Visible;
                        FooterBorder.Visibility = Visibility.Visible;
                        // Setting isExpanded to true makes later mouse enters do nothing until a
                        // mouse leave collapses the sidebar.
                        isExpanded = true;
                        menuToggle.ToolTip = Messages.ExpandMenu();
                        // Every content element is shifted 24 pixels right to clear the collapsed
                        // strip.
                        ContentScroller.Margin = new Thickness(24, 0, 0, 0);
                        SidePanelDock.Margin = new Thickness(24, 0, 0, 0);
                        ContentDock.Margin = new Thickness(24, 0, 0, 0);
                        FirstButton.Margin = new Thickness(24, 0, 0, 0);
                        SecondButton.Margin = new Thickness(24, 0, 0, 0);
                        ThirdButton.Margin = new Thickness(24, 0, 0, 0);
                        FourthButton.Margin = new Thickness(24, 0, 0, 0);
                        FifthButton.Margin = new Thickness(24, 0, 0, 0);
                        SixthButton.Margin = new Thickness(24, 0, 0, 0);
                        SeventhButton.Margin = new Thickness(24, 0, 0, 0); ;
                        FooterBorder.Margin = new Thickness(24, 0, 0, 0);
                        // Highlights the trigger button and frame with the same resource brush the
                        // navigation buttons use for their selected state.
                        StatusIndicator.TriggerButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287355799));
                        StatusIndicator.TriggerButton.Foreground = Brushes.Black;
                        StatusIndicator.FrameBorder.BorderBrush = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287355799));
                    }
                }
                // isCapturing is cleared on every mouse enter, whether or not the sidebar
                // expanded; OnSidebarMouseLeave sets it back to true.
                isCapturing = false;
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287330885), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287330885));
            }
        }
        /// <summary>
        /// Has two independent branches. The first shrinks the sidebar back to 24 when it is
        /// expanded, not collapsing, has no theme applied, is at least 30 wide, the pointer is off
        /// the button and GetActiveWindow is nonzero. The second, when a theme is applied and the
        /// width is at least 216, stops any width animation and pins the width to panelWidth. The
        /// first branch sets isExpanded to false, so the two branches never both run in one call.
        /// </summary>
        void OnSidebarMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330922) + e.ToString(), string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331235), true);
                int basePid = GetActiveWindow();
                if (isExpanded == true && isCollapsing == false && StatusIndicator.ThemeApplied == false && sidebarBorder.Width >= 30 && StatusIndicator.IsPointerOverButton == false && basePid != 0)
                {
                    // The local width drops to MinWidth straight away; while the storyboard runs,
                    // and afterwards through HoldEnd, the animated value takes precedence.
                    sidebarBorder.Width = sidebarBorder.MinWidth;
                    isExpanded = false;
                    // Reverses the highlight that OnSidebarMouseEnter applied to the trigger
                    // button and frame.
                    StatusIndicator.TriggerButton.Background = Brushes.Transparent;
                    StatusIndicator.FrameBorder.BorderBrush = Brushes.Transparent;
                    StatusIndicator.TriggerButton.Foreground = Brushes.White;
                    RegisterName(sidebarBorder.Name, sidebarBorder);
                    DoubleAnimation animation = new DoubleAnimation();
                    animation.From = panelWidth;
                    animation.To = 24;
                    // The collapse uses the same 0.3-second duration as the expand, going from
                    // panelWidth to 24.
                    animation.Duration = new Duration(TimeSpan.FromSeconds(0.30));
                    Storyboard.SetTargetName(animation, sidebarBorder.Name);
                    Storyboard.SetTargetProperty(animation, new PropertyPath(Window.WidthProperty));
                    // Create a storyboard to apply the animation.
                    Storyboard sbOpen = new Storyboard();
                    sbOpen.Children.Add(animation);
                    // Begin the animation.
                    sbOpen.Begin(sidebarBorder);
                    StatusIndicator.Visibility = Visibility.Visible;
                    // The 24-pixel margins stay in place after collapse so the content keeps clear
                    // of the remaining strip.
                    ContentScroller.Margin = new Thickness(24, 0, 0, 0);
                    SidePanelDock.Margin = new Thickness(24, 0, 0, 0);
                    ContentDock.Margin = new Thickness(24, 0, 0, 0);
                    FirstButton.Margin = new Thickness(24, 0, 0, 0);
                    SecondButton.Margin = new Thickness(24, 0, 0, 0);
                    ThirdButton.Margin = new Thickness(24, 0, 0, 0);
                    FourthButton.Margin = new Thickness(24, 0, 0, 0);
                    FifthButton.Margin = new Thickness(24, 0, 0, 0);
                    SixthButton.Margin = new Thickness(24, 0, 0, 0);
                    SeventhButton.Margin = new Thickness(24, 0, 0, 0); ;
                    FooterBorder.Margin = new Thickness(24, 0, 0, 0);
                }
                if (isExpanded == true && isCollapsing == false && StatusIndicator.ThemeApplied == true && sidebarBorder.Width >= 216)
                {
                    // Passing null to BeginAnimation removes the animations on Width, including a
                    // held storyboard value, so the local value set next becomes visible.
                    sidebarBorder.BeginAnimation(FrameworkElement.WidthProperty, null);
                    sidebarBorder.Width = panelWidth;
                }
                // Set on every mouse leave, even when neither branch ran.
                isCapturing = true;
                Logger.oh(StringTable.qp(-1287352972) + sender.ToString(), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331235), false);
            } 
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331235));
            }
        }
        /// <summary>
        /// Reloads the page unless an update is in progress; in that case it returns at once, with
        /// no logging and no MarkActive call.
        /// </summary>
        void GoBack(object sender, RoutedEventArgs e)
        {
            try
            {
                bool returnType = IsUpdateInProgress();
                if (returnType)
                {
                    return;
                }

                // keyStateHolder is marked active only after the update check passes, and before
                // keyState is reset and LoadPage runs.
                keyStateHolder.MarkActive();
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330879) + e.ToString(), string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331225), true);
                keyState = 0;
                LoadPage();
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331225), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331225));
            }
        }
        /// <summary>
        /// Opens the edit view. It highlights the second button, creates an InstallerPage in
        /// ContentHost and lists the editable items in ButtonStack. It then sets applyNotes to true
        /// and the other modes to false, so that OnItemClick fills the installer page for the
        /// clicked item.
        /// </summary>
        void ShowEditView(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330879) + e.ToString(), string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331315), true);
                keyState = 0;
                string obserr = string.Empty;
                ButtonStack.Children.Clear();
                FirstButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                SecondButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287355799));
                ThirdButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                FourthButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                FifthButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                SixthButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                SeventhButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                DescriptionText.Text = StringTable.qp(-1287331273);
                ClearContentHost();
               
                // cardHandle and obserr are passed by ref, so the constructor can assign to both.
                deviceProfile = new InstallerPage(ref cardHandle, ref obserr);
                ContentHost.Children.Clear();
                ContentHost.Children.Add(deviceProfile);
                // PopulateEditList enables the page when an item matches currentKey. The check
                // below runs afterwards and can disable the page again.
                PopulateEditList(ButtonStack, deviceProfile);
                // The page stays usable only when currentKey contains one of the two markers;
                // otherwise the whole page is disabled.
                if (!(currentKey.Contains(StringTable.qp(-1287338428)) || currentKey.Contains(StringTable.qp(-1287331129))))
                {
                    deviceProfile.IsEnabled = false;
                }
                // Chained assignment: isConnected and applyInputs both become false.
                isConnected = applyInputs = false;
                applyDetails = applyHeader = isDetailMode = false;
                applyNotes = true;
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331315), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331315));
            }
        }
        /// <summary>
        /// Highlights the sixth button, sets its description and clears the hint grid. When the
        /// configured setting matches, it calls the keyboard-disable API. It then simulates a click
        /// on FirstButton so that button's handlers run.
        /// </summary>
        void ResetToHome(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330879) + e.ToString(), string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331120), true);
                keyState = 0;
                ButtonStack.Children.Clear();
                FirstButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                SecondButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                ThirdButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                FourthButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                FifthButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                SixthButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287355799));
                SeventhButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                DescriptionText.Text = StringTable.qp(-1287331083);
                ClearContentHost();
                // The keyboard call is made only when ConfigReader.SettingEquals returns true for
                // this setting and value pair.
                bool checkAlpha = ConfigReader.SettingEquals(StringTable.qp(-1287331200), StringTable.qp(-1287333697));
                if (checkAlpha)
                {
                    KbwToCcidSwitchApi.KBWCCIDEnabler.DisableApolloKeyboards();
                }
                // RaiseEvent invokes FirstButton's Click handlers synchronously, before this
                // method's exit log.
                FirstButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331120), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331120));
            }
        }
        /// <summary>
        /// Highlights the third button and lists the devices in ButtonStack. It then sets
        /// applyInputs to true and the other modes to false, so that OnItemClick routes a click to
        /// ShowSettingsFor.
        /// </summary>
        void ShowDeviceView(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330879) + e.ToString(), string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331465), true);
                keyState = 0;
                ClearContentHost();
                ButtonStack.Children.Clear();
                FirstButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                SecondButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                ThirdButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287355799));
                FourthButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                FifthButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                SixthButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                SeventhButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287331305));
                DescriptionText.Text = StringTable.qp(-1287331562);
                // ButtonStack is cleared a second time, just before it is refilled.
                ButtonStack.Children.Clear();
                PopulateDeviceList(ButtonStack);
                // Only an empty currentKey matches this test; a null currentKey does not.
                // PopulateDeviceList has already shown LogoView when nothing was selected.
                if (currentKey == string.Empty)
                {
                    ContentHost.Children.Clear();
                    LogoView ObjStatus = new LogoView();
                    ContentHost.Children.Add(ObjStatus);
                }
                applyInputs = true;
                isConnected = false;
                applyNotes = false;
                applyDetails = applyHeader = isDetailMode = false;
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331465), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331465));
            }
        }
        /// <summary>
        /// Builds one DeviceItem per eligible entry of catalog.Items and adds it to Result. An
        /// entry qualifies when its index is below 20, its trimmed name has access level 0 or its
        /// name contains the first marker, it is a known model, and its name contains neither of
        /// two other markers. When the item matching currentKey appears, it is highlighted and its
        /// settings are shown straight away. If no item matched, LogoView fills ContentHost.
        /// </summary>
        void PopulateDeviceList(StackPanel Result)
        {
            string tl_list = string.Empty;
            string tl_listoption = string.Empty;
            try
            {
                bool fl_ck_default = true;
                bool chck_service = false;
                for (int j = 0; j < catalog.Items.Count; j++)
                {
                    // tl_list collects every product name for the log, including entries that are
                    // skipped or lie beyond index 19.
                    tl_list += catalog.Items[j].ProductName;
                    // Only indexes 0 to 19 can produce buttons. For example, with 25 items the
                    // last 5 are logged but never listed.
                    if (j < 20)
                    {
                        // The access level is looked up on the name after TrimTrailingMarker, but
                        // the marker test uses the full name.
                        if (GetAccessLevel(TrimTrailingMarker(catalog.Items[j].ProductName)) == 0 || catalog.Items[j].ProductName.Contains(StringTable.qp(-1287338428)))
                        {
                            if (IsKnownModel(catalog.Items[j].ProductName) && !(catalog.Items[j].ProductName.Contains(StringTable.qp(-1287331523)) || catalog.Items[j].ProductName.Contains(StringTable.qp(-1287331129))))
                            {
                                // Create Button
                                DeviceItem deviceItem = new DeviceItem();
                                // The icon key is the name minus its last two characters: "ABC12"
                                // looks up "ABC". A name shorter than two characters makes
                                // Substring throw; the catch then logs the exception and the
                                // remaining items are not listed.
                                string sertyp = LookupIcon(catalog.Items[j].ProductName.Substring(0, catalog.Items[j].ProductName.Length - 2), 0);
                                // When the lookup gives null or blank, the item is still added,
                                // just without an icon.
                                if (!string.IsNullOrWhiteSpace(sertyp))
                                {
                                    deviceItem.IconImage.Source = new BitmapImage(new Uri(ResolveAppPath(sertyp), UriKind.RelativeOrAbsolute));
                                }
                                deviceItem.NameText.Text = catalog.Items[j].ProductName;
                                // Every list item shares OnItemClick, which finds the clicked name
                                // from the button's content.
                                deviceItem.ItemButton.Click += OnItemClick;
                                // Add service to panel
                                fl_ck_default = false;
                                Result.Children.Add(deviceItem);

                                // The selection is restored only on an exact, case-sensitive name
                                // match with currentKey.
                                if (catalog.Items[j].ProductName == currentKey)
                                {
                                    deviceItem.ItemButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287355799));
                                    selectedButton = deviceItem.ItemButton;
                                    // ShowSettingsFor runs during list building, as soon as the
                                    // match is found; items later in the list are still added
                                    // afterwards.
                                    ShowSettingsFor(currentKey);

                                    chck_service = true;
                                }

                                tl_listoption += catalog.Items[j].ProductName;
                            }
                        }
                    }
                }
                Logger.oh(StringTable.qp(-1287331536) + tl_list, StringTable.qp(-1287331364) + tl_listoption, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331356), true);

                // LogoView replaces the content whenever no listed item matched currentKey,
                // including the case where nothing was listed at all.
                if (fl_ck_default || !chck_service)
                {
                    ClearContentHost();
                    LogoView ObjStatus = new LogoView();
                    ContentHost.Children.Clear();
                    ContentHost.Children.Add(ObjStatus);
                }

            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331356));
            }
            // The exit log sits outside the try, so it is written even after a caught exception.
            Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331356), false);
        }
        /// <summary>
        /// Lists the first 20 catalog items whose names contain any of three markers, each with the
        /// same icon lookup as PopulateDeviceList. The item matching currentKey is highlighted and
        /// primes installerPage: its title is set, browse is enabled, start is disabled, the path
        /// is cleared and the status text is reset. There is no fallback view when nothing matches.
        /// </summary>
        void PopulateEditList(StackPanel Result, InstallerPage installerPage)
        {
            string tl_list = string.Empty;
            string tl_listoption = string.Empty;
            try
            {
                for (int j = 0; j < catalog.Items.Count; j++)
                {
                    tl_list += catalog.Items[j].ProductName;
                    if (j < 20)
                    {
                        if (catalog.Items[j].ProductName.Contains(StringTable.qp(-1287338484)) || catalog.Items[j].ProductName.Contains(StringTable.qp(-1287329679)) || catalog.Items[j].ProductName.Contains(StringTable.qp(-1287329772)))
                        {
                            // Create Button
                            DeviceItem deviceItem = new DeviceItem();
                            // Uses the same trimming of the last two characters as
                            // PopulateDeviceList, with the same exception on names shorter than
                            // two characters.
                            string sertyp = LookupIcon(catalog.Items[j].ProductName.Substring(0, catalog.Items[j].ProductName.Length - 2), 0);
                            if (!string.IsNullOrWhiteSpace(sertyp))
                            {
                                deviceItem.IconImage.Source = new BitmapImage(new Uri(ResolveAppPath(sertyp), UriKind.RelativeOrAbsolute));
                            }
                            deviceItem.NameText.Text = catalog.Items[j].ProductName;
                            deviceItem.ItemButton.Click += OnItemClick;

                            if (catalog.Items[j].ProductName == currentKey)
                            {
                                deviceItem.ItemButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287355799));
                                selectedButton = deviceItem.ItemButton;
                                // This mirrors the applyNotes branch of OnItemClick, except that
                                // the log box and the progress bar are left as they are.
                                installerPage.titleLabel.Content = currentKey;
                                installerPage.IsEnabled = true;
                                installerPage.browseButton.IsEnabled = true;
                                installerPage.startButton.IsEnabled = false;
                                installerPage.pathBox.Text = string.Empty;
                                installerPage.statusLabel.Content = StringTable.qp(-1287331446);

                            }
                            // Add service to panel
                            Result.Children.Add(deviceItem);
                            tl_listoption += catalog.Items[j].ProductName;
                        }
                    }
                }
                Logger.oh(StringTable.qp(-1287331536) + tl_list, StringTable.qp(-1287331364) + tl_listoption, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331356), true);

                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331426), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331426));
            }
        }
        /// <summary>
        /// Handles a click on any list item unless an update is in progress. It moves the highlight
        /// to the clicked button and takes its name as currentKey. It then dispatches on the mode
        /// flags in this priority: applyInputs, then applyNotes, then applyDetails, then the
        /// default branch, which shows either a detail panel or the current device.
        /// </summary>
        void OnItemClick(object sender, RoutedEventArgs e)
        {
            try
            {
                bool returnType = IsUpdateInProgress();
                if (returnType)
                {
                    return;
                }

                keyStateHolder.MarkActive();
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287327926) + e.ToString(), string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287337744), true);
                DockPanel dpl = new DockPanel();
                TextBlock SerTyp = new TextBlock();
                if (selectedButton != null)
                {
                    // The previously selected button returns to plain white before the new one is
                    // highlighted.
                    selectedButton.Background = (System.Windows.Media.Brush)Brushes.White; // Restore last selection
                }
                else
                {
                    selectedButton = (Button)sender;
                }
                selectedButton = (Button)sender;
                selectedButton.Background = (System.Windows.Media.Brush)FindResource(StringTable.qp(-1287355799));// Find a new color to use as highlight 
                // The button's Content must be a DockPanel whose second child is the name
                // TextBlock; any other shape throws a cast or index exception, which the catch
                // logs.
                dpl = (DockPanel)selectedButton.Content; // Find the DockPanel in the button
                SerTyp = (TextBlock)dpl.Children[1];
                string GetText = SerTyp.Text;
                // currentKey is updated before dispatch, so every branch below, and later list
                // rebuilds, see the new selection.
                currentKey = GetText;
                if (applyInputs == true)
                {
                    ShowSettingsFor(GetText);
                }
                else if (applyNotes == true)
                {
                    // Resets the installer page for the newly chosen item, clearing its log and
                    // progress. Start stays disabled, so the next line lets its tooltip still
                    // appear.
                    deviceProfile.titleLabel.Content = currentKey;
                    deviceProfile.IsEnabled = true;
                    deviceProfile.browseButton.IsEnabled = true;
                    deviceProfile.startButton.IsEnabled = false;
                    deviceProfile.pathBox.Text = string.Empty;
                    deviceProfile.logBox.Document.Blocks.Clear();
                    deviceProfile.progressBar.Value = 0;
                    deviceProfile.statusLabel.Content = StringTable.qp(-1287331446);
                    System.Windows.Controls.ToolTipService.SetShowOnDisabled(deviceProfile.startButton, true);
                }
                else if (applyDetails == true)
                {
                    // A fresh KeyEntryPanel is created on every click, built from cardHandle and
                    // the new key.
                    ContentHost.Children.Clear();
                    deviceMonitor = new KeyEntryPanel(cardHandle, currentKey);
                    ContentHost.Children.Add(deviceMonitor);
                }
                else
                {
                    // Only the one item whose name equals this string opens the detail panel;
                    // every other name goes to ShowCurrentDevice.
                    if (GetText == StringTable.qp(-1287330370))
                    {
                        ClearContentHost();
                        DetailPanel detailPanel = new DetailPanel();
                        detailPanel.Tabs.SelectionChanged += OnTabChanged;
                        currentStatus = string.Empty;

                        // ByteCodec.ahm is called with buffer and decodeKey before buffer is read
                        // as text below.
                        ByteCodec.ahm(buffer, decodeKey);

                        // Reads elements up to the first zero or the end of buffer, one character
                        // per element. For example, 79, 75, 0 gives "OK".
                        for (int i = 0; i < buffer.Length && buffer[i] != 0; i++)
                        {
                            currentStatus += Convert.ToChar(buffer[i]).ToString();
                        }
                        // The status text is compared with four Messages texts, each of which
                        // picks a different image. Every branch sets the same label and component
                        // binding, and text that matches none of the four gets the last image.
                        if (currentStatus == Messages.DeviceConnected())
                        {
                            detailPanel.StatusLabel.Content = currentStatus;
                            detailPanel.ComponentGrid.DataContext = detailTable;
                            detailPanel.StatusImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287331393), UriKind.RelativeOrAbsolute));
                        }
                        else if (currentStatus == Messages.NoDeviceConnected())
                        {
                            detailPanel.StatusLabel.Content = currentStatus;
                            detailPanel.ComponentGrid.DataContext = detailTable;
                            detailPanel.StatusImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287330765), UriKind.RelativeOrAbsolute));
                        }
                        else if (currentStatus == Messages.DeviceInUseByOtherApplication())
                        {
                            detailPanel.StatusLabel.Content = currentStatus;
                            detailPanel.ComponentGrid.DataContext = detailTable;
                            detailPanel.StatusImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287330571), UriKind.RelativeOrAbsolute));
                        }
                        else if (currentStatus == Messages.DriverNotInstalled())
                        {
                            detailPanel.StatusLabel.Content = currentStatus;
                            detailPanel.ComponentGrid.DataContext = detailTable;
                            detailPanel.StatusImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287330655), UriKind.RelativeOrAbsolute));
                        }
                        else
                        {
                            detailPanel.StatusLabel.Content = currentStatus;
                            detailPanel.ComponentGrid.DataContext = detailTable;
                            detailPanel.StatusImage.Source = new BitmapImage(new Uri(StringTable.qp(-1287330967), UriKind.RelativeOrAbsolute));
                        }
                        // The device grid is refreshed and then bound to cardRows.
                        detailPanel.DeviceGrid.Items.Refresh();
                        detailPanel.DeviceGrid.DataContext = cardRows;

                        // The panel goes through AddResultTab before it is placed into
                        // ContentHost.
                        AddResultTab(detailPanel);
                        ContentHost.Children.Add(detailPanel);
                    }
                    else
                    {
                        ShowCurrentDevice();
                    }
                }
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287337744), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287337744));
            }
        }
        /// <summary>
        /// Flips helpMode. When it turns on, the cursor becomes Help; when it turns off, the cursor
        /// goes back to Arrow. SetControlsEnabled is then called with the new value.
        /// </summary>
        void ToggleHelpCursor(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.oh(StringTable.qp(-1287352798) + sender.ToString(), StringTable.qp(-1287330879) + e.ToString(), string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331743), true);
                // Help is set first and then overwritten with Arrow in the branch that turns help
                // mode off.
                Cursor = System.Windows.Input.Cursors.Help;
                if (helpMode == false)
                {
                    helpMode = true;
                }
                else
                {
                    helpMode = false;
                    Cursor = System.Windows.Input.Cursors.Arrow;
                }

                SetControlsEnabled(helpMode);
                Logger.oh(StringTable.qp(-1287352972), string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331743), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331743));
            }
        }
        // Clear Grid method 
        void ClearContentHost()
        {
            try
            {
                Logger.oh(string.Empty, string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331825), true);
                // Clears the Grid inside HintBorder, not ContentHost; callers clear ContentHost
                // separately. If HintBorder's child is missing or not a Grid, the cast or the
                // Clear call throws and the exception is logged.
                Grid contentGrid = (Grid)HintBorder.Child;
                contentGrid.Children.Clear();
                Logger.oh(string.Empty, string.Empty, string.Empty, string.Empty, StringTable.qp(-1287331825), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331825));
            }
        }
        /// <summary>
        /// Returns the labelMap entry for key, or null when the key is absent or the lookup throws.
        /// pos is only written to the log.
        /// </summary>
        string LookupLabel(string key, int pos)
        {
            string result2 = null;
            try
            {
                Logger.oh(StringTable.qp(-1287331818) + key, StringTable.qp(-1287331783) + pos, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331645), true);
                // TryGetValue leaves result2 null when key is absent, so callers must handle a
                // null result.
                labelMap.TryGetValue(key, out result2);
                Logger.oh(StringTable.qp(-1287331616) + result2, string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331645), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331645));
            }
            return result2;
        }
        /// <summary>
        /// Returns the iconMap entry for key, or null when it is absent or the lookup throws; pos
        /// only appears in the log. Both list builders call this with the product name minus its
        /// last two characters and skip the icon when the result is blank.
        /// </summary>
        string LookupIcon(string key, int pos)
        {
            string result2 = null;
            try
            {
                Logger.oh(StringTable.qp(-1287331818) + key, StringTable.qp(-1287331783) + pos, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331593), true);
                iconMap.TryGetValue(key, out result2);
                Logger.oh(StringTable.qp(-1287331696) + result2, string.Empty, string.Empty, StringTable.qp(-1287352632), StringTable.qp(-1287331645), false);
            }
            catch (Exception Exc)
            {
                Logger.oh(Exc.Message.ToString(), StringTable.qp(-1287352978), StringTable.qp(-1287331593));
            }
            return result2;
        }
    }
}
